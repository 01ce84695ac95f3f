// Stand-in for the host CAD's command-line input. The prompts read the user's typed lines: numbers,
// "x,y[,z]" points ("@dx,dy[,dz]" from the last point), angles in degrees, keywords (by name, by
// their capital letters or by a unique beginning, "_" for a global name), entity handles in
// hexadecimal; an empty line is Enter and "^C" cancels, as does the end of input; "'NAME" runs a
// Transparent command and asks again. The input-context notifications (prompt started and ended,
// objects added to a selection) reach the reactors registered for them, and each point the user
// gives passes the point filters and monitors.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;

internal enum HostPromptKind
{
    Point,
    Corner,
    Angle,
    Distance,
    Double,
    Integer,
    String,
    Keyword,
    Entity,
    NestedEntity,
    Selection,
    Drag,
    FileName
}

/// <summary>
/// One prompt as the notifications report it: what was asked, under which initget flags and
/// keywords, and what was answered.
/// </summary>
internal sealed class HostPrompt
{
    public HostPrompt(HostPromptKind kind, HostDocument document, string message, int flags, string keywords)
    {
        Kind = kind;
        Document = document;
        Message = message;
        Flags = flags;
        Keywords = keywords;
        Entity = ObjectId.Null;
        Transform = Matrix3d.Identity;
        Containers = new ObjectId[0];
        SelectionMode = "";
        SelectionPoints = new Point3d[0];
        Selected = new List<ObjectId>();
    }

    public HostPromptKind Kind;
    public HostDocument Document;
    public string Message;
    public int Flags;
    public string Keywords;
    public bool HasBasePoint;
    public Point3d BasePoint;
    public bool AllowSpaces;
    public bool Cancelled;

    public int Status;
    public Point3d Point;
    public double Real;
    public int Integer;
    public string Text;
    public ObjectId Entity;
    public Point3d PickedPoint;
    public Matrix3d Transform;
    public ObjectId[] Containers;
    public Vector3d Offset;

    public string SelectionMode;
    public Point3d[] SelectionPoints;
    public TypedValue[] Filter;
    public List<ObjectId> Selected;
    public string MessageForRemoval;
    public List<HostSelected> Entries = new List<HostSelected>();
}

internal static partial class HostEditor
{
    public const int RTNORM = 5100;
    public const int RTNONE = 5000;
    public const int RTERROR = -5001;
    public const int RTCAN = -5002;
    public const int RTKWORD = -5005;

    /// <summary>
    /// The initget flags: what the next prompt refuses, and how it shows its rubber band.
    /// </summary>
    public const int NoNull = 1;
    public const int NoZero = 2;
    public const int NoNegative = 4;
    public const int NoLimits = 8;
    public const int DashedLine = 32;
    public const int Only2d = 64;
    public const int ArbitraryInput = 128;

    private const int FromKeyboard = 0x80000;

    private static int s_initFlags;
    private static string s_initKeywords = "";

    /// <summary>
    /// The keyword or arbitrary text the last prompt returned, as zcedGetInput reads it.
    /// </summary>
    public static string LastInput = "";
    public static Point3d LastPoint;
    public static bool LastPromptCancelled;
    public static int CommandVersion = 1;
    public static int Regens;
    public static int LayerTableUpdates;

    public static readonly List<CustomObjectSnapMode> CustomObjectSnapModes = new List<CustomObjectSnapMode>();
    public static readonly List<HostPointFilter> PointFilters = new List<HostPointFilter>();
    public static readonly List<HostPointMonitor> PointMonitors = new List<HostPointMonitor>();

    public static event Action<HostPrompt> PromptStarting;
    public static event Action<HostPrompt> PromptEnded;
    public static event Action<HostPrompt, HostSelectionService> SelectionAdded;
    public static event Action<HostPrompt, HostSelectionService> SelectionRemoved;

    /// <summary>
    /// A command line a command handed to the host to run asynchronously, and the callback that
    /// resumes it.
    /// </summary>
    public sealed class CommandCall
    {
        public string[] Tokens;
        public Func<int> Callback;
    }

    private static readonly Queue<CommandCall> s_commandCalls = new Queue<CommandCall>();

    /// <summary>
    /// The values become the typed tokens: text as it is, numbers in the invariant culture,
    /// points as "x,y[,z]", object ids as their entities' handles.
    /// </summary>
    public static void QueueCommandCall(TypedValue[] values, Func<int> callback)
    {
        string[] tokens = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            object value = values[i].Value;
            if (value is Point3d)
            {
                Point3d p = (Point3d)value;
                tokens[i] = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.X, p.Y, p.Z);
            }
            else if (value is Point2d)
            {
                Point2d p = (Point2d)value;
                tokens[i] = string.Format(CultureInfo.InvariantCulture, "{0},{1}", p.X, p.Y);
            }
            else if (value is ObjectId)
            {
                Entity entity = HostEntities.FromId((ObjectId)value);
                tokens[i] = entity == null ? "" : entity.Handle.Value.ToString("X", CultureInfo.InvariantCulture);
            }
            else
            {
                tokens[i] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
        CommandCall call = new CommandCall();
        call.Tokens = tokens;
        call.Callback = callback;
        s_commandCalls.Enqueue(call);
    }

    public static CommandCall TakeCommandCall()
    {
        return s_commandCalls.Count > 0 ? s_commandCalls.Dequeue() : null;
    }

    public static HostDocument Current
    {
        get { return HostDocumentManager.Instance.Active; }
    }

    /// <summary>
    /// Governs the next prompt only.
    /// </summary>
    public static void InitGet(int flags, string keywords)
    {
        s_initFlags = flags;
        s_initKeywords = keywords ?? "";
    }

    /// <summary>
    /// A prompt in the current document, taking the pending initget.
    /// </summary>
    public static HostPrompt Begin(HostPromptKind kind, string message)
    {
        HostPrompt prompt = new HostPrompt(kind, Current, message ?? "", s_initFlags, s_initKeywords);
        s_initFlags = 0;
        s_initKeywords = "";
        return prompt;
    }

    public static void Start(HostPrompt prompt)
    {
        PromptStarting?.Invoke(prompt);
    }

    public static int End(HostPrompt prompt, int status)
    {
        prompt.Status = status;
        LastPromptCancelled = status == RTCAN;
        PromptEnded?.Invoke(prompt);
        return status;
    }

    /// <summary>
    /// Prints the prompt and reads the next typed line, which the command line echoes; null at the
    /// end of input.
    /// </summary>
    public static string ReadLine(string prompt)
    {
        HostCommandLine.Write(prompt ?? "");
        Func<string> read = HostCommandLine.ReadLine;
        return read == null ? null : read();
    }

    /// <summary>
    /// Asks until the answer is valid. An empty line gives RTNONE unless the initget flags refuse
    /// it; a keyword gives RTKWORD with its global name in Text. Other answers go to parse, which
    /// returns null when it took the answer, "" when it refused it silently, or the message to
    /// show; with the arbitrary-input flag a refused answer is returned as RTKWORD instead. A parse
    /// that sets Cancelled cancels the prompt. "'NAME" runs a Transparent command, then asks again.
    /// </summary>
    public static int Ask(HostPrompt prompt, Func<string, string> parse)
    {
        while (true)
        {
            string line = ReadLine(prompt.Message);
            if (line == null)
            {
                return RTCAN;
            }
            string text = line.Trim();
            if (text == "^C")
            {
                HostCommandLine.Write("*Cancel*\n");
                return RTCAN;
            }
            if (text.Length == 0)
            {
                if ((prompt.Flags & NoNull) == 0)
                {
                    return RTNONE;
                }
                continue;
            }
            if (HostCommandTable.Instance.RunTransparent(text))
            {
                continue;
            }
            string keyword = MatchKeyword(prompt.Keywords, text);
            if (keyword != null)
            {
                prompt.Text = keyword;
                LastInput = keyword;
                return RTKWORD;
            }
            string error = parse(text);
            if (prompt.Cancelled)
            {
                return RTCAN;
            }
            if (error == null)
            {
                return RTNORM;
            }
            if (error.Length == 0)
            {
                continue;
            }
            if ((prompt.Flags & ArbitraryInput) != 0)
            {
                prompt.Text = text;
                LastInput = text;
                return RTKWORD;
            }
            HostCommandLine.Write(error);
        }
    }

    #region keywords
    /// <summary>
    /// The local names of a native keyword list: the words before "_".
    /// </summary>
    private static string[] LocalNames(string list, out string[] globals)
    {
        string[] words = (list ?? "").Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        int separator = Array.IndexOf(words, "_");
        int count = separator < 0 ? words.Length : separator;
        string[] locals = new string[count];
        globals = new string[count];
        for (int i = 0; i < count; i++)
        {
            locals[i] = words[i];
            globals[i] = separator >= 0 && separator + 1 + i < words.Length ? words[separator + 1 + i] : words[i];
        }
        return locals;
    }

    public static string MatchKeyword(string list, string text)
    {
        string[] globals;
        LocalNames(list, out globals);
        int index = MatchKeywordIndex(list, text);
        return index < 0 ? null : globals[index];
    }

    /// <summary>
    /// The position of the keyword the text names, or -1: "_" and a global name, a local name, the
    /// capital letters of a local name ("X" for "eXit"), or the beginning of exactly one local name.
    /// </summary>
    public static int MatchKeywordIndex(string list, string text)
    {
        string[] globals;
        string[] locals = LocalNames(list, out globals);
        if (text.StartsWith("_", StringComparison.Ordinal))
        {
            return Array.FindIndex(globals, g => string.Equals(g, text.Substring(1), StringComparison.OrdinalIgnoreCase));
        }
        int index = Array.FindIndex(locals, l => string.Equals(l, text, StringComparison.OrdinalIgnoreCase));
        if (index >= 0)
        {
            return index;
        }
        index = Array.FindIndex(locals, l => Capitals(l).Length > 0 && Capitals(l).Length < l.Length && string.Equals(Capitals(l), text, StringComparison.OrdinalIgnoreCase));
        if (index >= 0)
        {
            return index;
        }
        int found = -1;
        for (int i = 0; i < locals.Length; i++)
        {
            if (locals[i].StartsWith(text, StringComparison.OrdinalIgnoreCase))
            {
                if (found >= 0)
                {
                    return -1;
                }
                found = i;
            }
        }
        return found;
    }

    private static string Capitals(string name)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in name)
        {
            if (char.IsUpper(c))
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
    #endregion

    #region parsing
    public static bool TryParseReal(string text, out double value)
    {
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && !double.IsNaN(value) && !double.IsInfinity(value);
    }

    /// <summary>
    /// "x,y" or "x,y,z"; a leading "@" makes the point relative to the last point.
    /// </summary>
    public static bool TryParsePoint(string text, out Point3d point)
    {
        point = new Point3d();
        bool relative = text.StartsWith("@", StringComparison.Ordinal);
        string[] parts = (relative ? text.Substring(1) : text).Split(',');
        if (parts.Length < 2 || parts.Length > 3)
        {
            return false;
        }
        double[] xyz = new double[3];
        for (int i = 0; i < parts.Length; i++)
        {
            if (!TryParseReal(parts[i].Trim(), out xyz[i]))
            {
                return false;
            }
        }
        point = relative ? new Point3d(LastPoint.X + xyz[0], LastPoint.Y + xyz[1], LastPoint.Z + xyz[2]) : new Point3d(xyz[0], xyz[1], xyz[2]);
        return true;
    }

    /// <summary>
    /// An angle typed in degrees, in radians from 0 to 2 pi.
    /// </summary>
    public static bool TryParseAngle(string text, out double radians)
    {
        double degrees;
        bool parsed = TryParseReal(text.StartsWith("<", StringComparison.Ordinal) ? text.Substring(1) : text, out degrees);
        radians = parsed ? Module1.Reduce(degrees * Math.PI / 180.0) : 0.0;
        return parsed;
    }

    /// <summary>
    /// The direction from one point to another in the XY plane, from 0 to 2 pi counterclockwise.
    /// </summary>
    public static double AngleFrom(Point3d from, Point3d to)
    {
        return Module1.Reduce(Math.Atan2(to.Y - from.Y, to.X - from.X));
    }

    private static string CheckNumber(HostPrompt prompt, double value)
    {
        if (value == 0.0 && (prompt.Flags & NoZero) != 0)
        {
            return "\nValue must be nonzero.\n";
        }
        if (value < 0.0 && (prompt.Flags & NoNegative) != 0)
        {
            return "\nValue must be positive.\n";
        }
        return null;
    }

    /// <summary>
    /// Reads the second point of a two-point answer; a cancel cancels the prompt.
    /// </summary>
    private static bool ReadSecondPoint(HostPrompt prompt, out Point3d point)
    {
        point = new Point3d();
        while (true)
        {
            string line = ReadLine("Specify second point: ");
            if (line == null || line.Trim() == "^C")
            {
                prompt.Cancelled = true;
                return false;
            }
            if (TryParsePoint(line.Trim(), out point) && FilterPoint(prompt, ref point))
            {
                return true;
            }
            HostCommandLine.Write("\nInvalid point.\n");
        }
    }
    #endregion

    #region prompts
    /// <summary>
    /// A point, or a corner of the rectangle whose first corner is the base point.
    /// </summary>
    public static int GetPoint(HostPromptKind kind, bool hasBasePoint, Point3d basePoint, string message, out Point3d result)
    {
        HostPrompt prompt = Begin(kind, message);
        prompt.HasBasePoint = hasBasePoint;
        prompt.BasePoint = basePoint;
        Start(prompt);
        Point3d value = new Point3d();
        int status = Ask(prompt, text =>
        {
            Point3d point;
            if (!TryParsePoint(text, out point))
            {
                return "\nPoint or option keyword required.\n";
            }
            if (!FilterPoint(prompt, ref point))
            {
                return "";
            }
            value = point;
            return null;
        });
        if (status == RTNORM)
        {
            prompt.Point = value;
            LastPoint = value;
        }
        result = value;
        return End(prompt, status);
    }

    /// <summary>
    /// The two points a typed point gives: the base point and it, or it and a second point asked
    /// for; false when a point is filtered out or no second point is given.
    /// </summary>
    private static bool PointPair(HostPrompt prompt, bool hasBasePoint, Point3d basePoint, ref Point3d point, out Point3d from)
    {
        from = basePoint;
        if (!FilterPoint(prompt, ref point))
        {
            return false;
        }
        if (!hasBasePoint)
        {
            from = point;
            return ReadSecondPoint(prompt, out point);
        }
        return true;
    }

    /// <summary>
    /// A number, or a point: its distance from the base point, or from a second point asked for.
    /// </summary>
    public static int GetDistance(bool hasBasePoint, Point3d basePoint, string message, out double result)
    {
        HostPrompt prompt = Begin(HostPromptKind.Distance, message);
        prompt.HasBasePoint = hasBasePoint;
        prompt.BasePoint = basePoint;
        Start(prompt);
        double value = 0.0;
        int status = Ask(prompt, text =>
        {
            Point3d point;
            Point3d from;
            if (TryParsePoint(text, out point))
            {
                if (!PointPair(prompt, hasBasePoint, basePoint, ref point, out from))
                {
                    return "";
                }
                value = (prompt.Flags & Only2d) != 0 ? Math.Sqrt((point.X - from.X) * (point.X - from.X) + (point.Y - from.Y) * (point.Y - from.Y)) : from.DistanceTo(point);
                return CheckNumber(prompt, value);
            }
            if (TryParseReal(text, out value))
            {
                return CheckNumber(prompt, value);
            }
            return "\nRequires numeric distance or two points.\n";
        });
        prompt.Real = value;
        result = value;
        return End(prompt, status);
    }

    /// <summary>
    /// Degrees, or a point: the direction from the base point to it, or from it to a second point.
    /// </summary>
    public static int GetAngle(bool hasBasePoint, Point3d basePoint, string message, out double result)
    {
        HostPrompt prompt = Begin(HostPromptKind.Angle, message);
        prompt.HasBasePoint = hasBasePoint;
        prompt.BasePoint = basePoint;
        Start(prompt);
        double value = 0.0;
        int status = Ask(prompt, text =>
        {
            Point3d point;
            Point3d from;
            if (TryParsePoint(text, out point))
            {
                if (!PointPair(prompt, hasBasePoint, basePoint, ref point, out from))
                {
                    return "";
                }
                value = AngleFrom(from, point);
                return CheckNumber(prompt, value);
            }
            if (TryParseAngle(text, out value))
            {
                return CheckNumber(prompt, value);
            }
            return "\nRequires valid numeric angle or second point.\n";
        });
        prompt.Real = value;
        result = value;
        return End(prompt, status);
    }

    public static int GetReal(string message, out double result)
    {
        HostPrompt prompt = Begin(HostPromptKind.Double, message);
        Start(prompt);
        double value = 0.0;
        int status = Ask(prompt, text => TryParseReal(text, out value) ? CheckNumber(prompt, value) : "\nRequires numeric value.\n");
        prompt.Real = value;
        result = value;
        return End(prompt, status);
    }

    public static int GetInteger(string message, out int result)
    {
        HostPrompt prompt = Begin(HostPromptKind.Integer, message);
        Start(prompt);
        int value = 0;
        int status = Ask(prompt, text => int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? CheckNumber(prompt, value) : "\nRequires an integer value.\n");
        prompt.Integer = value;
        result = value;
        return End(prompt, status);
    }

    /// <summary>
    /// The text as typed; without spaces allowed, only the text up to the first blank. Keywords and
    /// initget flags do not apply.
    /// </summary>
    public static int GetString(bool allowSpaces, string message, out string result)
    {
        HostPrompt prompt = Begin(HostPromptKind.String, message);
        prompt.AllowSpaces = allowSpaces;
        Start(prompt);
        string line = ReadLine(prompt.Message);
        int status;
        if (line == null || line.Trim() == "^C")
        {
            status = RTCAN;
        }
        else
        {
            string text = line.TrimEnd('\r', '\n');
            if (!allowSpaces)
            {
                text = text.Trim();
                int blank = text.IndexOfAny(new char[] { ' ', '\t' });
                if (blank >= 0)
                {
                    text = text.Substring(0, blank);
                }
            }
            prompt.Text = text;
            status = RTNORM;
        }
        result = prompt.Text;
        return End(prompt, status);
    }

    /// <summary>
    /// Only keywords are answers; the result is the keyword's global name, or the text typed with
    /// the arbitrary-input flag.
    /// </summary>
    public static int GetKeyword(string message, out string result)
    {
        HostPrompt prompt = Begin(HostPromptKind.Keyword, message);
        Start(prompt);
        int status = Ask(prompt, text => "\nInvalid option keyword.\n");
        if (status == RTKWORD)
        {
            status = RTNORM;
        }
        result = prompt.Text;
        return End(prompt, status);
    }

    /// <summary>
    /// Drags the set. Each typed point moves the cursor there: it passes the point filters, and the
    /// sampler answers with the transform the set is shown with; a sampler that cancels cancels the
    /// drag. An empty line then picks the point under the cursor; before any point it is Enter.
    /// Offset is how far the last transform moves the origin.
    /// </summary>
    public static int Drag(long selectionSet, string message, DragCallback sampler, out Point3d result)
    {
        HostPrompt prompt = Begin(HostPromptKind.Drag, message);
        List<ObjectId> set = HostSelectionSets.Get(selectionSet);
        if (set == null || sampler == null)
        {
            result = new Point3d();
            return RTERROR;
        }
        prompt.Selected.AddRange(set);
        Start(prompt);
        bool moved = false;
        Point3d cursor = new Point3d();
        Matrix3d transform = Matrix3d.Identity;
        int status;
        while (true)
        {
            string text = ReadDragInput(prompt.Message, prompt.Keywords, out status);
            if (text == null)
            {
                break;
            }
            if (text.Length == 0)
            {
                if (moved || (prompt.Flags & NoNull) == 0)
                {
                    status = moved ? RTNORM : RTNONE;
                    break;
                }
                continue;
            }
            Point3d point;
            if (!TryParsePoint(text, out point))
            {
                HostCommandLine.Write("\nPoint or option keyword required.\n");
                continue;
            }
            if (!FilterPoint(prompt, ref point))
            {
                continue;
            }
            if (sampler(point, ref transform) == SamplerStatus.Cancel)
            {
                status = RTCAN;
                break;
            }
            cursor = point;
            moved = true;
        }
        if (status == RTKWORD)
        {
            prompt.Text = LastInput;
        }
        if (status == RTNORM)
        {
            prompt.Point = cursor;
            prompt.Offset = (transform * Point3d.Origin) - Point3d.Origin;
            LastPoint = cursor;
        }
        result = cursor;
        return End(prompt, status);
    }

    /// <summary>
    /// The next input of a drag, trimmed; null when it ends the drag at once, with status RTCAN for
    /// ^C or the end of input and RTKWORD for a keyword, whose global name LastInput then holds.
    /// </summary>
    public static string ReadDragInput(string message, string keywords, out int status)
    {
        status = RTNORM;
        string line = ReadLine(message);
        string text = line == null ? null : line.Trim();
        if (text == null || text == "^C")
        {
            if (text != null)
            {
                HostCommandLine.Write("*Cancel*\n");
            }
            status = RTCAN;
            return null;
        }
        string keyword = text.Length == 0 ? null : MatchKeyword(keywords, text);
        if (keyword != null)
        {
            LastInput = keyword;
            status = RTKWORD;
            return null;
        }
        return text;
    }

    /// <summary>
    /// The file dialog on the command line: Enter takes the default name. Unless flag 1 (a file to
    /// be written) is set, the file must exist; unless flag 0x100 (no search path) is set too, a
    /// relative name not found from the current folder is looked for in the drawing's folder.
    /// </summary>
    public static int GetFileName(string title, string defaultName, int flags, out string result)
    {
        HostPrompt prompt = Begin(HostPromptKind.FileName, title);
        Start(prompt);
        string text = (title ?? "").TrimEnd(' ', ':');
        if (!string.IsNullOrEmpty(defaultName))
        {
            text += " <" + defaultName + ">";
        }
        text += ": ";
        int status;
        result = null;
        while (true)
        {
            string line = ReadLine(text);
            if (line == null || line.Trim() == "^C")
            {
                status = RTCAN;
                break;
            }
            string name = line.Trim().Trim('"');
            if (name.Length == 0)
            {
                if (string.IsNullOrEmpty(defaultName))
                {
                    status = RTNONE;
                    break;
                }
                name = defaultName;
            }
            if ((flags & 1) == 0 && !File.Exists(name) && (flags & 0x100) == 0 && !Path.IsPathRooted(name) && prompt.Document != null && prompt.Document.IsNamed)
            {
                string found = Path.Combine(Path.GetDirectoryName(prompt.Document.FileName), name);
                name = File.Exists(found) ? found : name;
            }
            if ((flags & 1) == 0 && !File.Exists(name))
            {
                HostCommandLine.Write("\nCan't find file \"" + name + "\".\n");
                continue;
            }
            result = name;
            status = RTNORM;
            break;
        }
        prompt.Text = result;
        return End(prompt, status);
    }
    #endregion

    #region point filters and monitors
    public static bool FilterPoint(HostPrompt prompt, Point3d point)
    {
        return FilterPoint(prompt, ref point);
    }

    /// <summary>
    /// Hands the point to the filters of its document, in the order they were registered, then to
    /// the monitors. A filter may give a new point, which the next filters, the monitors and the
    /// prompt get instead, and set the tooltip, to which the monitors append; the tooltip is shown
    /// on the command line. False when a filter asked for the point to be given again.
    /// </summary>
    public static bool FilterPoint(HostPrompt prompt, ref Point3d point)
    {
        object osmode;
        int snapMask = HostSystemVariables.TryGet("OSMODE", out osmode) && osmode is IConvertible ? Convert.ToInt32(osmode, CultureInfo.InvariantCulture) : 0;
        HostInputPoint input = new HostInputPoint(prompt.Document, point, point, FromKeyboard, snapMask);
        string toolTip = "";
        try
        {
            if (!HostTransients.Input(input))
            {
                return false;
            }
            foreach (HostPointFilter filter in PointFilters.ToArray())
            {
                if (filter.Document != prompt.Document)
                {
                    continue;
                }
                HostInputPointFilterResult result = new HostInputPointFilterResult();
                result.NewPoint = input.ComputedPoint;
                try
                {
                    bool callNext = filter.Filter(input, result);
                    toolTip = result.ToolTipText.Length > 0 ? result.ToolTipText : toolTip;
                    if (result.Retry)
                    {
                        ShowToolTip(toolTip);
                        return false;
                    }
                    if (result.HasNewPoint)
                    {
                        input.ComputedPoint = result.NewPoint;
                    }
                    if (!callNext)
                    {
                        break;
                    }
                }
                finally
                {
                    result.Free();
                }
            }
            foreach (HostPointMonitor monitor in PointMonitors.ToArray())
            {
                if (monitor.Document == prompt.Document)
                {
                    toolTip += monitor.Monitor(input);
                }
            }
            point = input.ComputedPoint;
        }
        finally
        {
            input.Free();
        }
        ShowToolTip(toolTip);
        return true;
    }

    private static void ShowToolTip(string toolTip)
    {
        if (toolTip.Length > 0)
        {
            HostCommandLine.Write(toolTip + "\n");
        }
    }
    #endregion
}
