// Stand-in for the host's drawing database: a paragraph of a text editor, and its alignments.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class TextEditorParagraph
    {
        private TextEditorParagraph()
        {
        }

        public enum AlignmentType
        {
            AlignmentDefault = 0,
            AlignmentLeft = 1,
            AlignmentCenter = 2,
            AlignmentRight = 3,
            AlignmentJustify = 4,
            AlignmentDistribute = 5
        }
    }
}
