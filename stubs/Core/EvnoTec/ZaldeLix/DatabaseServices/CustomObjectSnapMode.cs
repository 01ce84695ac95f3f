// Stand-in for the host's drawing database: an object snap mode that an application adds to the
// host's built-in ones.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class CustomObjectSnapMode
    {
        public CustomObjectSnapMode(string globalModeString, string localModeString, string toolTipString)
        {
            GlobalModeString = globalModeString;
            LocalModeString = localModeString;
            ToolTipString = toolTipString;
        }

        public string GlobalModeString { get; }
        public string LocalModeString { get; }
        public string ToolTipString { get; }

        public override string ToString()
        {
            return GlobalModeString;
        }
    }
}
