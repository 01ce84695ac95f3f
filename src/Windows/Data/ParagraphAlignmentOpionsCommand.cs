/*
 * A command that adds no members; all its behavior comes from IPECommandBase.
 */
namespace EvnoTec.ZaldeLix.Windows.Data;

public class ParagraphAlignmentOpionsCommand : IPECommandBase
{
}
