/// <summary>
/// Holds a static log-writing entry point taking a string and a length.
/// </summary>
internal class ExceptionLogHelp
{
    public static void WriteLogFile(string strLog, int iLen)
    {
    }

    public ExceptionLogHelp() {}
}
