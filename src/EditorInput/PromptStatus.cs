/*
 * Status codes are sparse ints, and default(PromptStatus) is 0, which matches no member.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    public enum PromptStatus
    {
        
        Cancel = -5002,
        Error = -5001,
        Keyword = -5005,
        Modeless = 5027,
        None = 5000,
        OK = 5100,
        Other = 5028
    }
}
