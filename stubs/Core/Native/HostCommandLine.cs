// Stand-in for the host CAD's command line: where the layer's messages and prompts are printed and
// from which the user's typed lines are read.
using System;
using System.IO;

internal static class HostCommandLine
{
    private static TextWriter s_output = Console.Out;

    public static TextWriter Output
    {
        get { return s_output; }
        set { s_output = value; }
    }

    /// <summary>
    /// Supplies the next typed line, or null at the end of input; set by the host program.
    /// </summary>
    public static Func<string> ReadLine { get; set; }

    /// <summary>
    /// Set when a quit message was posted to the host's thread.
    /// </summary>
    public static bool QuitPosted { get; set; }

    /// <summary>
    /// True when the host runs without its user interface.
    /// </summary>
    public static bool BackgroundMode { get; set; }

    /// <summary>
    /// True while a command runs.
    /// </summary>
    public static bool CommandActive { get; set; }

    /// <summary>
    /// How often the layer asked for the display to be updated.
    /// </summary>
    public static int DisplayUpdates { get; set; }

    private static readonly System.Collections.Generic.Queue<string> s_posted = new System.Collections.Generic.Queue<string>();

    /// <summary>
    /// Text posted to the command line, read as input before the next typed line.
    /// </summary>
    public static void Post(string text)
    {
        s_posted.Enqueue(text ?? "");
    }

    /// <summary>
    /// The next posted line, or null when none is waiting.
    /// </summary>
    public static string TakePosted()
    {
        return s_posted.Count > 0 ? s_posted.Dequeue() : null;
    }

    public static void Write(string text)
    {
        s_output.Write(text);
        s_output.Flush();
    }
}
