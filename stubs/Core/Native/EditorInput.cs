// Stand-ins for the native structs of the host's command-line input (prompt status codes, selection
// sets, id and point lists, input points, jigs, live preview, document locks) and for the layer's
// native bridge classes (input-context reactor, point filter and monitor, jigs, live-preview
// reactor), which forward the host's notifications to the layer's Fire*/On* methods and call back
// into the layer's jigs.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Runtime;

namespace Zcad
{
    /// <summary>
    /// The host's prompt status codes; the layer's EditorInput.PromptStatus has the same values.
    /// </summary>
    public enum PromptStatus
    {
        OK = 5100,
        None = 5000,
        Cancel = -5002,
        Error = -5001,
        Rejected = -5003,
        Keyword = -5005,
        Modeless = 5027,
        Other = 5028
    }

    /// <summary>
    /// The host's native error status codes, as far as the layer names them.
    /// </summary>
    public enum ErrorStatus
    {
        eOk = 0,
        eNotImplementedYet = 500
    }
}

public struct ZcGiDrawable { }
public struct ZcDbCamera { }
public struct ZcEdLivePreviewContext { }
public struct ZcEdLivePreviewContextParameter { }
public struct ZcMgdLivePreviewContextReactor { }

/// <summary>
/// The two-word name of a selection set or an entity in the host's command-line functions; a zero
/// first word names nothing.
/// </summary>
public struct ZdsName
{
    public long name1;
    public long name2;

    public static AdsName FromZds(ZdsName name)
    {
        return new AdsName(name.name1, name.name2);
    }
}

/// <summary>
/// A native array of object ids.
/// </summary>
public unsafe struct Cd_ObjectId
{
    private IntPtr m_state;

    private ObjectId[] Ids { get { return (ObjectId[])NativeHeap.State(m_state); } }

    public int length() { return Ids.Length; }
    public ObjectId at(int index) { return Ids[index]; }

    internal static Cd_ObjectId* Create(ObjectId[] ids)
    {
        return (Cd_ObjectId*)NativeHeap.Alloc((ObjectId[])ids.Clone(), (ulong)sizeof(Cd_ObjectId));
    }
}

/// <summary>
/// A native list of points.
/// </summary>
public unsafe struct Point_3d
{
    private IntPtr m_state;

    internal static Point_3d* Create(Point3d[] points)
    {
        return (Point_3d*)NativeHeap.Alloc((Point3d[])points.Clone(), (ulong)sizeof(Point_3d));
    }

    internal static Point3d[] Values(Point_3d* points)
    {
        return points == null ? new Point3d[0] : (Point3d[])((Point3d[])NativeHeap.State(points->m_state)).Clone();
    }
}

/// <summary>
/// A native full subentity path: the containers' ids down to the entity, and the subentity.
/// </summary>
public unsafe struct ZcDbFullSubentPath
{
    private IntPtr m_state;

    internal static ZcDbFullSubentPath* Create(FullSubentityPath path)
    {
        return (ZcDbFullSubentPath*)NativeHeap.Alloc(path, (ulong)sizeof(ZcDbFullSubentPath));
    }

    internal static FullSubentityPath Value(ZcDbFullSubentPath* path)
    {
        return path == null ? new FullSubentityPath(new ObjectId[0], new SubentityId(SubentityType.Null, IntPtr.Zero)) : (FullSubentityPath)NativeHeap.State(path->m_state);
    }
}

/// <summary>
/// A native list of custom object snap modes.
/// </summary>
public unsafe struct ZcDbCustomOsnapModeArray
{
    private IntPtr m_state;

    private CustomObjectSnapMode[] Modes { get { return (CustomObjectSnapMode[])NativeHeap.State(m_state); } }

    public int length() { return Modes.Length; }
    public CustomObjectSnapMode at(int index) { return Modes[index]; }
}

/// <summary>
/// A native 32-bit image: its size and its pixels, four bytes (blue, green, red, alpha) each.
/// </summary>
public unsafe struct ZcGiImageBGRA32
{
    private IntPtr m_state;

    internal sealed class ImageData
    {
        public int Width;
        public int Height;
        public byte[] Pixels;
    }

    internal static ZcGiImageBGRA32* Create(int width, int height, byte[] pixels)
    {
        if (width < 0 || height < 0 || pixels == null || pixels.Length != width * height * 4)
        {
            throw new ArgumentException("pixels");
        }
        ImageData image = new ImageData();
        image.Width = width;
        image.Height = height;
        image.Pixels = (byte[])pixels.Clone();
        return (ZcGiImageBGRA32*)NativeHeap.Alloc(image, (ulong)sizeof(ZcGiImageBGRA32));
    }

    internal static ImageData Data(ZcGiImageBGRA32* image)
    {
        return (ImageData)NativeHeap.State(image->m_state);
    }
}

/// <summary>
/// The state of a native input point: the point the host computed from the user's input, how it
/// came about, and the native objects its accessors hand out, which live as long as it does.
/// </summary>
internal sealed unsafe class HostInputPoint
{
    public HostInputPoint(HostDocument document, Point3d rawPoint, Point3d computedPoint, int history, int objectSnapMask)
    {
        Document = document;
        RawPoint = rawPoint;
        ComputedPoint = computedPoint;
        LastPoint = HostEditor.LastPoint;
        History = history;
        ObjectSnapMask = objectSnapMask;
        PickedEntities = (ZcDbFullSubentPathArray*)NativeHeap.Alloc(new FullSubentityPath[0], (ulong)sizeof(ZcDbFullSubentPathArray));
        KeyPointEntities = (ZcDbFullSubentPathArray*)NativeHeap.Alloc(new FullSubentityPath[0], (ulong)sizeof(ZcDbFullSubentPathArray));
        AlignmentPaths = (ZcGeCurve3dArray*)NativeHeap.Alloc(new Curve3d[0], (ulong)sizeof(ZcGeCurve3dArray));
        ToolTip = Marshal.StringToHGlobalUni("");
        CustomModes = (ZcDbCustomOsnapModeArray*)NativeHeap.Alloc(HostEditor.CustomObjectSnapModes.ToArray(), (ulong)sizeof(ZcDbCustomOsnapModeArray));
        CustomModeOverrides = (ZcDbCustomOsnapModeArray*)NativeHeap.Alloc(new CustomObjectSnapMode[0], (ulong)sizeof(ZcDbCustomOsnapModeArray));
        Native = (ZcEdInputPoint*)NativeHeap.Alloc(this, (ulong)sizeof(ZcEdInputPoint));
    }

    public HostDocument Document;
    public Point3d RawPoint;
    public Point3d ComputedPoint;
    public Point3d LastPoint;
    public int History;
    public int ObjectSnapMask;
    public IntPtr ToolTip;
    public ZcDbCustomOsnapModeArray* CustomModes;
    public ZcDbCustomOsnapModeArray* CustomModeOverrides;
    public ZcDbFullSubentPathArray* PickedEntities;
    public ZcDbFullSubentPathArray* KeyPointEntities;
    public ZcGeCurve3dArray* AlignmentPaths;
    public void* DrawContext;
    public ZcEdInputPoint* Native;

    public void Free()
    {
        if (DrawContext != null)
        {
            NativeHeap.Free(DrawContext);
        }
        NativeHeap.Free(PickedEntities);
        NativeHeap.Free(KeyPointEntities);
        NativeHeap.Free(AlignmentPaths);
        NativeHeap.Free(CustomModes);
        NativeHeap.Free(CustomModeOverrides);
        Marshal.FreeHGlobal(ToolTip);
        NativeHeap.Free(Native);
    }
}

public unsafe struct ZcEdInputPoint
{
    private IntPtr m_state;

    private HostInputPoint Host { get { return (HostInputPoint)NativeHeap.State(m_state); } }

    public ZcDbCustomOsnapModeArray* GetCustomObjectSnapModes() { return Host.CustomModes; }
    public ZcDbCustomOsnapModeArray* GetCustomObjectSnapModeOverrides() { return Host.CustomModeOverrides; }

    /// <summary>
    /// The viewport draw context of the point's viewport, made on first use; its state is the
    /// managed type RXObject.Create wraps it in.
    /// </summary>
    public void* DrawContext()
    {
        if (Host.DrawContext == null)
        {
            Host.DrawContext = NativeHeap.Alloc(typeof(ViewportDraw), 8);
        }
        return Host.DrawContext;
    }

    public int History() { return Host.History; }
    public int ObjectSnapMask() { return Host.ObjectSnapMask; }

    /// <summary>
    /// The host has no object snap override typed for a point read from the command line.
    /// </summary>
    public int ObjectSnapOverrides() { return 0; }

    public bool PointComputed() { return true; }
    public char* ToolTipString() { return (char*)Host.ToolTip.ToPointer(); }
    public Point3d computedPoint() { return Host.ComputedPoint; }
    public Point3d rawPoint() { return Host.RawPoint; }
    public Point3d lastPoint() { return Host.LastPoint; }

    /// <summary>
    /// A point typed on the command line is neither gripped nor snapped: both are the raw point.
    /// </summary>
    public Point3d grippedPoint() { return Host.RawPoint; }
    public Point3d osnappedPoint() { return Host.RawPoint; }
    public ZcApDocument* document() { return Host.Document.Native; }

    /// <summary>
    /// The command line picks no entity under a cursor and tracks no alignment paths, so these
    /// lists are empty.
    /// </summary>
    public ZcDbFullSubentPathArray* pickedEntities() { return Host.PickedEntities; }
    public ZcDbFullSubentPathArray* keyPointEntities() { return Host.KeyPointEntities; }
    public ZcGeCurve3dArray* alignmentPaths() { return Host.AlignmentPaths; }
}

/// <summary>
/// A native list of full subentity paths.
/// </summary>
public unsafe struct ZcDbFullSubentPathArray
{
    private IntPtr m_state;

    private FullSubentityPath[] Paths { get { return (FullSubentityPath[])NativeHeap.State(m_state); } }

    public int length() { return Paths.Length; }
    public FullSubentityPath at(int index) { return Paths[index]; }
}

/// <summary>
/// A native list of curves.
/// </summary>
public unsafe struct ZcGeCurve3dArray
{
    private IntPtr m_state;

    private Curve3d[] Curves { get { return (Curve3d[])NativeHeap.State(m_state); } }

    public int length() { return Curves.Length; }
    public Curve3d at(int index) { return Curves[index]; }
}

/// <summary>
/// The state of a native point filter result: what the filters answered for one input point.
/// </summary>
internal sealed unsafe class HostInputPointFilterResult
{
    public HostInputPointFilterResult()
    {
        DisplayObjectSnapGlyph = true;
        ToolTip = Marshal.StringToHGlobalUni("");
        Native = (ZcEdInputPointFilterResult*)NativeHeap.Alloc(this, (ulong)sizeof(ZcEdInputPointFilterResult));
    }

    public bool DisplayObjectSnapGlyph;
    public bool Retry;
    public bool HasNewPoint;
    public Point3d NewPoint;
    public IntPtr ToolTip;
    public ZcEdInputPointFilterResult* Native;

    public string ToolTipText
    {
        get { return Marshal.PtrToStringUni(ToolTip); }
        set
        {
            Marshal.FreeHGlobal(ToolTip);
            ToolTip = Marshal.StringToHGlobalUni(value ?? "");
        }
    }

    public void Free()
    {
        Marshal.FreeHGlobal(ToolTip);
        NativeHeap.Free(Native);
    }
}

public unsafe struct ZcEdInputPointFilterResult
{
    private IntPtr m_state;

    private HostInputPointFilterResult Host { get { return (HostInputPointFilterResult)NativeHeap.State(m_state); } }

    public bool DisplayObjectSnapGlyph() { return Host.DisplayObjectSnapGlyph; }
    public void SetDisplayObjectSnapGlyph(bool display) { Host.DisplayObjectSnapGlyph = display; }
    public bool Retry() { return Host.Retry; }
    public void SetRetry(bool retry) { Host.Retry = retry; }
    public char* ToolTipString() { return (char*)Host.ToolTip.ToPointer(); }
    public void SetToolTipString(string text) { Host.ToolTipText = text; }

    /// <summary>
    /// Until a filter sets a new point, the new point is the point computed so far.
    /// </summary>
    public Point3d NewPoint() { return Host.NewPoint; }

    public void SetNewPoint(Point3d point)
    {
        Host.NewPoint = point;
        Host.HasNewPoint = true;
    }
}

/// <summary>
/// The state of a native point monitor result: the text the monitors append to the tooltip.
/// </summary>
internal sealed class HostInputPointMonitorResult
{
    public string AdditionalToolTip = "";
}

public unsafe struct ZcEdInputPointMonitorResult
{
    private IntPtr m_state;

    private HostInputPointMonitorResult Host { get { return (HostInputPointMonitorResult)NativeHeap.State(m_state); } }

    public void appendToTooltipStr(string text) { Host.AdditionalToolTip += text; }
    public string additionalTooltipString() { return Host.AdditionalToolTip; }
}

/// <summary>
/// The state of the layer's native point filter: the editor it belongs to and the handlers it
/// calls, as one filter in the host's chain of filters.
/// </summary>
internal sealed unsafe class HostPointFilter
{
    public HostPointFilter(Editor editor, ZcMgPointFilter* native)
    {
        Editor = editor;
        Document = HostDocument.From(editor.Document.GetImpObj());
        Native = native;
    }

    public readonly Editor Editor;
    public readonly HostDocument Document;
    public readonly ZcMgPointFilter* Native;
    public PointFilterEventHandler Handlers;

    /// <summary>
    /// Calls the handlers with one set of arguments; false when a handler asked that no further
    /// filter be called.
    /// </summary>
    public bool Filter(HostInputPoint point, HostInputPointFilterResult result)
    {
        PointFilterEventHandler handlers = Handlers;
        if (handlers == null)
        {
            return true;
        }
        using (PointFilterEventArgs e = new PointFilterEventArgs(point.Native, result.Native, Native))
        {
            handlers(Editor, e);
            return e.CallNext;
        }
    }
}

public unsafe struct ZcMgPointFilter
{
    private IntPtr m_state;

    internal HostPointFilter Host { get { return (HostPointFilter)NativeHeap.State(m_state); } }
}

/// <summary>
/// The state of the layer's native point monitor: the editor it belongs to and the handlers it
/// calls for every point the host computes.
/// </summary>
internal sealed unsafe class HostPointMonitor
{
    public HostPointMonitor(Editor editor, MgPointMonitorImp* native)
    {
        Editor = editor;
        Document = HostDocument.From(editor.Document.GetImpObj());
        Native = native;
    }

    public readonly Editor Editor;
    public readonly HostDocument Document;
    public readonly MgPointMonitorImp* Native;
    public PointMonitorEventHandler Handlers;

    /// <summary>
    /// Calls the handlers and returns the text they appended to the tooltip.
    /// </summary>
    public string Monitor(HostInputPoint point)
    {
        PointMonitorEventHandler handlers = Handlers;
        if (handlers == null)
        {
            return "";
        }
        HostInputPointMonitorResult state = new HostInputPointMonitorResult();
        ZcEdInputPointMonitorResult* result = (ZcEdInputPointMonitorResult*)NativeHeap.Alloc(state, (ulong)sizeof(ZcEdInputPointMonitorResult));
        try
        {
            using (PointMonitorEventArgs e = new PointMonitorEventArgs(point.Native, result, Native))
            {
                handlers(Editor, e);
            }
        }
        finally
        {
            NativeHeap.Free(result);
        }
        return state.AdditionalToolTip;
    }
}

public unsafe struct MgPointMonitorImp
{
    private IntPtr m_state;

    internal HostPointMonitor Host { get { return (HostPointMonitor)NativeHeap.State(m_state); } }
}

/// <summary>
/// The state of a native jig: the managed jig it calls back into, the prompt settings of the
/// acquisition the jig's sampler makes, and the drag in progress.
/// </summary>
internal sealed class HostJig
{
    public HostJig(Jig owner)
    {
        Owner = owner;
        Prompt = "";
        Keywords = "";
    }

    public readonly Jig Owner;
    public string Prompt;
    public string Keywords;
    public int Controls;
    public int Cursor;
    public bool Acquired;
    public ZcEdJig.DragStatus Status;

    private HostPrompt m_drag;
    private bool m_picked;
    private object m_cursor;

    /// <summary>
    /// One drag: the host calls the sampler for each typed input. A typed value moves the cursor:
    /// the sampler acquires it, and when the sampler reports a change an entity jig updates its
    /// entity and a draw jig draws itself. An empty line then picks the value under the cursor and
    /// ends the drag with kNormal; a keyword, ^C, the end of input, an empty line before any value
    /// and a sampler that cancels or acquires nothing end it with their status. The drag raises the
    /// host's dragging notifications from the first acquisition on.
    /// </summary>
    public unsafe ZcEdJig.DragStatus Drag()
    {
        m_drag = null;
        m_picked = false;
        m_cursor = null;
        ZcEdJig.DragStatus status;
        while (true)
        {
            Acquired = false;
            SamplerStatus sampler = Owner.Sampler(Owner.Prompts);
            if (!Acquired)
            {
                status = ZcEdJig.DragStatus.kNull;
                break;
            }
            if (Status != ZcEdJig.DragStatus.kNormal)
            {
                status = Status;
                break;
            }
            if (sampler == SamplerStatus.Cancel)
            {
                status = ZcEdJig.DragStatus.kCancel;
                break;
            }
            if (sampler == SamplerStatus.OK)
            {
                Draw();
            }
            if (m_picked)
            {
                status = ZcEdJig.DragStatus.kNormal;
                break;
            }
        }
        if (m_drag != null)
        {
            if (m_cursor is Point3d)
            {
                m_drag.Point = (Point3d)m_cursor;
            }
            HostEditor.End(m_drag, status == ZcEdJig.DragStatus.kNormal ? HostEditor.RTNORM : status == ZcEdJig.DragStatus.kCancel ? HostEditor.RTCAN :
                status == ZcEdJig.DragStatus.kNull ? HostEditor.RTNONE : status > ZcEdJig.DragStatus.kNormal ? HostEditor.RTKWORD : HostEditor.RTERROR);
        }
        return status;
    }

    /// <summary>
    /// An entity jig updates its entity; a draw jig draws its world graphics, and its viewport
    /// graphics when the world draw asks for them.
    /// </summary>
    private unsafe void Draw()
    {
        EntityJig entityJig = Owner as EntityJig;
        DrawJig drawJig = Owner as DrawJig;
        if (entityJig != null)
        {
            entityJig.Update();
        }
        else if (drawJig != null)
        {
            void* world = NativeHeap.Alloc(typeof(WorldDraw), 8);
            try
            {
                if (!drawJig.WorldDraw((WorldDraw)RXObject.Create((IntPtr)world, false)))
                {
                    void* viewport = NativeHeap.Alloc(typeof(ViewportDraw), 8);
                    try
                    {
                        drawJig.ViewportDraw((ViewportDraw)RXObject.Create((IntPtr)viewport, false));
                    }
                    finally
                    {
                        NativeHeap.Free(viewport);
                    }
                }
            }
            finally
            {
                NativeHeap.Free(world);
            }
        }
    }

    /// <summary>
    /// The dragging prompt, started with the first acquisition's message.
    /// </summary>
    public HostPrompt DragPrompt
    {
        get
        {
            if (m_drag == null)
            {
                m_drag = HostEditor.Begin(HostPromptKind.Drag, Prompt);
                m_drag.Keywords = Keywords;
                HostEditor.Start(m_drag);
            }
            return m_drag;
        }
    }

    /// <summary>
    /// Reads one input under the jig's prompt and keywords: a keyword gives its position plus one
    /// (kKW1...); ^C or the end of input kCancel; an empty line picks the value under the cursor
    /// (kNormal, with value set to it), or before any value gives kNull when the input controls
    /// accept it; any other input is handed to parse, which sets value and returns null when it
    /// took it, else the message shown before reading again.
    /// </summary>
    public ZcEdJig.DragStatus Acquire<T>(ref T value, Func<string, string> parse, Func<T> parsed)
    {
        const int NullResponseAccepted = 2;
        Acquired = true;
        HostPrompt prompt = DragPrompt;
        while (true)
        {
            int status;
            string text = HostEditor.ReadDragInput(Prompt, Keywords, out status);
            if (text == null)
            {
                return Status = status == HostEditor.RTKWORD ? (ZcEdJig.DragStatus)(HostEditor.MatchKeywordIndex(Keywords, "_" + HostEditor.LastInput) + 1) : ZcEdJig.DragStatus.kCancel;
            }
            if (text.Length == 0)
            {
                if (m_cursor is T)
                {
                    m_picked = true;
                    value = (T)m_cursor;
                    return Status = ZcEdJig.DragStatus.kNormal;
                }
                if ((Controls & NullResponseAccepted) != 0)
                {
                    return Status = ZcEdJig.DragStatus.kNull;
                }
                continue;
            }
            string error = parse(text);
            if (error == null)
            {
                value = parsed();
                m_cursor = value;
                return Status = ZcEdJig.DragStatus.kNormal;
            }
            if (error.Length > 0)
            {
                HostCommandLine.Write(error);
            }
        }
    }

    /// <summary>
    /// A typed point passes the point filters of the drag's document; "" when a filter asked for
    /// it again.
    /// </summary>
    public string FilterPoint(ref Point3d point)
    {
        return HostEditor.FilterPoint(DragPrompt, ref point) ? null : "";
    }

    /// <summary>
    /// The zero and negative checks of the jig's input controls, for distances.
    /// </summary>
    public string CheckNumber(double value)
    {
        const int NoZeroResponseAccepted = 32;
        const int NoNegativeResponseAccepted = 64;
        if (value == 0.0 && (Controls & NoZeroResponseAccepted) != 0)
        {
            return "\nValue must be nonzero.\n";
        }
        if (value < 0.0 && (Controls & NoNegativeResponseAccepted) != 0)
        {
            return "\nValue must be positive.\n";
        }
        return null;
    }
}

public unsafe struct ZcEdJig
{
    /// <summary>
    /// How an acquisition or a drag ended; values above kNormal are keywords, kNormal + 1 being
    /// the first.
    /// </summary>
    public enum DragStatus
    {
        kModeless = -5,
        kNoChange = -4,
        kCancel = -3,
        kOther = -2,
        kNull = -1,
        kNormal = 0
    }

    private IntPtr m_state;

    private HostJig Host { get { return (HostJig)NativeHeap.State(m_state); } }

    public DragStatus drag() { return Host.Drag(); }

    public void setDispPrompt(string prompt) { Host.Prompt = prompt ?? ""; }
    public void setKeywordList(string keywords) { Host.Keywords = keywords ?? ""; }
    public void setUserInputControls(int controls) { Host.Controls = controls; }
    public void setSpecialCursorType(int cursor) { Host.Cursor = cursor; }

    public DragStatus acquirePoint(out Point3d point)
    {
        HostJig host = Host;
        Point3d value = new Point3d();
        point = new Point3d();
        return host.Acquire(ref point, text => HostEditor.TryParsePoint(text, out value) ? host.FilterPoint(ref value) : "\nPoint or option keyword required.\n", () => value);
    }

    /// <summary>
    /// The base point only draws the rubber band, which the command line does not show.
    /// </summary>
    public DragStatus acquirePoint(out Point3d point, Point3d basePoint)
    {
        return acquirePoint(out point);
    }

    public DragStatus acquireDist(out double distance)
    {
        HostJig host = Host;
        double value = 0.0;
        distance = 0.0;
        return host.Acquire(ref distance, text => HostEditor.TryParseReal(text, out value) ? host.CheckNumber(value) : "\nRequires numeric distance or two points.\n", () => value);
    }

    /// <summary>
    /// A point answer is measured from the base point.
    /// </summary>
    public DragStatus acquireDist(out double distance, Point3d basePoint)
    {
        HostJig host = Host;
        double value = 0.0;
        distance = 0.0;
        return host.Acquire(ref distance, text =>
        {
            Point3d point;
            if (HostEditor.TryParsePoint(text, out point))
            {
                string error = host.FilterPoint(ref point);
                value = basePoint.DistanceTo(point);
                return error ?? host.CheckNumber(value);
            }
            return HostEditor.TryParseReal(text, out value) ? host.CheckNumber(value) : "\nRequires numeric distance or second point.\n";
        }, () => value);
    }

    /// <summary>
    /// Angles are typed in degrees and returned in radians.
    /// </summary>
    public DragStatus acquireAngle(out double angle)
    {
        double value = 0.0;
        angle = 0.0;
        return Host.Acquire(ref angle, text => HostEditor.TryParseAngle(text, out value) ? null : "\nRequires valid numeric angle or second point.\n", () => value);
    }

    /// <summary>
    /// A point answer gives the direction from the base point.
    /// </summary>
    public DragStatus acquireAngle(out double angle, Point3d basePoint)
    {
        HostJig host = Host;
        double value = 0.0;
        angle = 0.0;
        return host.Acquire(ref angle, text =>
        {
            Point3d point;
            if (HostEditor.TryParsePoint(text, out point))
            {
                string error = host.FilterPoint(ref point);
                value = HostEditor.AngleFrom(basePoint, point);
                return error;
            }
            return HostEditor.TryParseAngle(text, out value) ? null : "\nRequires valid numeric angle or second point.\n";
        }, () => value);
    }

    public DragStatus acquireString(out string text)
    {
        string value = null;
        text = null;
        return Host.Acquire(ref text, answer => { value = answer; return null; }, () => value);
    }
}

public unsafe struct ZcMgTransient
{
    private IntPtr m_state;

    internal HostTransient Host { get { return (HostTransient)NativeHeap.State(m_state); } }

    /// <summary>
    /// The managed transient this bridge belongs to.
    /// </summary>
    public Transient owner() { return Host.Owner; }
}

public struct ZcMgJig
{
    private IntPtr m_state;
}

public struct ZcMgDrawJig
{
    private IntPtr m_state;
}

public struct ZcMgJigEntity
{
    private IntPtr m_state;
}

/// <summary>
/// The state of the layer's native input-context reactor: for the editor's document it turns the
/// host's prompt, selection, drag and command notifications into the editor's events, for the
/// events whose flag bits are set.
/// </summary>
internal sealed unsafe class HostInputContextReactor
{
    private readonly Editor m_editor;
    private readonly HostDocument m_document;

    public ulong Flags;

    public HostInputContextReactor(Editor editor)
    {
        m_editor = editor;
        m_document = HostDocument.From(editor.Document.GetImpObj());
        HostEditor.PromptStarting += OnPromptStarting;
        HostEditor.PromptEnded += OnPromptEnded;
        HostEditor.SelectionAdded += OnSelectionAdded;
        HostEditor.SelectionRemoved += OnSelectionRemoved;
        m_document.CommandWillStart += n => { if (Has(MgInputContextReactorEvents.LeavingQuiescent)) m_editor.FireLeavingQuiescentState(EventArgs.Empty); };
        m_document.CommandEnded += n => OnQuiescent();
        m_document.CommandCancelled += n => OnQuiescent();
        m_document.CommandFailed += n => OnQuiescent();
        HostDocumentManager.Instance.DocumentToBeDestroyed += OnDocumentToBeDestroyed;
    }

    /// <summary>
    /// The reactor goes with its document's editor.
    /// </summary>
    private void OnDocumentToBeDestroyed(HostDocument document)
    {
        if (document == m_document)
        {
            HostEditor.PromptStarting -= OnPromptStarting;
            HostEditor.PromptEnded -= OnPromptEnded;
            HostEditor.SelectionAdded -= OnSelectionAdded;
            HostDocumentManager.Instance.DocumentToBeDestroyed -= OnDocumentToBeDestroyed;
        }
    }

    private bool Has(MgInputContextReactorEvents flag)
    {
        return (Flags & (ulong)flag) != 0;
    }

    private void OnQuiescent()
    {
        if (Has(MgInputContextReactorEvents.EnteringQuiescent))
        {
            m_editor.FireEnteringQuiescentState(EventArgs.Empty);
        }
    }

    /// <summary>
    /// The options handed to handlers show the prompt as the host displays it, with its keywords,
    /// and are read-only.
    /// </summary>
    private static T Options<T>(T options, HostPrompt prompt) where T : PromptOptions
    {
        options.AppendKeywordsToMessage = false;
        options.SetNativeKeywords(prompt.Keywords);
        options.Keywords.SetReadOnly();
        return options;
    }

    private static bool AllowNone(HostPrompt prompt)
    {
        return (prompt.Flags & HostEditor.NoNull) == 0;
    }

    private void OnPromptStarting(HostPrompt p)
    {
        if (p.Document != m_document)
        {
            return;
        }
        switch (p.Kind)
        {
            case HostPromptKind.Point:
                if (Has(MgInputContextReactorEvents.PromptForPoint))
                {
                    PromptPointOptions options = Options(new PromptPointOptions(p.Message), p);
                    options.AllowNone = AllowNone(p);
                    options.UseDashedLine = (p.Flags & HostEditor.DashedLine) != 0;
                    options.UseBasePoint = p.HasBasePoint;
                    options.BasePoint = p.BasePoint;
                    m_editor.FirePromptingForPoint(new PromptPointOptionsEventArgs(options));
                }
                break;
            case HostPromptKind.Corner:
                if (Has(MgInputContextReactorEvents.PromptForCorner))
                {
                    PromptCornerOptions options = Options(new PromptCornerOptions(p.Message, p.BasePoint), p);
                    options.AllowNone = AllowNone(p);
                    options.UseDashedLine = (p.Flags & HostEditor.DashedLine) != 0;
                    m_editor.FirePromptingForCorner(new PromptPointOptionsEventArgs(options));
                }
                break;
            case HostPromptKind.Angle:
                if (Has(MgInputContextReactorEvents.PromptForAngle))
                {
                    PromptAngleOptions options = Numerical(new PromptAngleOptions(p.Message), p);
                    options.UseDashedLine = (p.Flags & HostEditor.DashedLine) != 0;
                    options.UseBasePoint = p.HasBasePoint;
                    options.BasePoint = p.BasePoint;
                    m_editor.FirePromptingForAngle(new PromptAngleOptionsEventArgs(options));
                }
                break;
            case HostPromptKind.Distance:
                if (Has(MgInputContextReactorEvents.PromptForDistance))
                {
                    PromptDistanceOptions options = Numerical(new PromptDistanceOptions(p.Message), p);
                    options.UseDashedLine = (p.Flags & HostEditor.DashedLine) != 0;
                    options.Only2d = (p.Flags & HostEditor.Only2d) != 0;
                    options.UseBasePoint = p.HasBasePoint;
                    options.BasePoint = p.BasePoint;
                    m_editor.FirePromptingForDistance(new PromptDistanceOptionsEventArgs(options));
                }
                break;
            case HostPromptKind.Double:
                if (Has(MgInputContextReactorEvents.PromptForDouble))
                {
                    m_editor.FirePromptingForDouble(new PromptDoubleOptionsEventArgs(Numerical(new PromptDoubleOptions(p.Message), p)));
                }
                break;
            case HostPromptKind.Integer:
                if (Has(MgInputContextReactorEvents.PromptForInteger))
                {
                    m_editor.FirePromptingForInteger(new PromptIntegerOptionsEventArgs(Numerical(new PromptIntegerOptions(p.Message), p)));
                }
                break;
            case HostPromptKind.String:
                if (Has(MgInputContextReactorEvents.PromptForString))
                {
                    PromptStringOptions options = Options(new PromptStringOptions(p.Message), p);
                    options.AllowSpaces = p.AllowSpaces;
                    m_editor.FirePromptingForString(new PromptStringOptionsEventArgs(options));
                }
                break;
            case HostPromptKind.Keyword:
                if (Has(MgInputContextReactorEvents.PromptForKeyword))
                {
                    PromptKeywordOptions options = Options(new PromptKeywordOptions(p.Message), p);
                    options.AllowNone = AllowNone(p);
                    m_editor.FirePromptingForKeyword(new PromptKeywordOptionsEventArgs(options));
                }
                break;
            case HostPromptKind.Entity:
                if (Has(MgInputContextReactorEvents.PromptForEntity))
                {
                    PromptEntityOptions options = Options(new PromptEntityOptions(p.Message), p);
                    options.AllowNone = AllowNone(p);
                    m_editor.FirePromptingForEntity(new PromptEntityOptionsEventArgs(options));
                }
                break;
            case HostPromptKind.NestedEntity:
                if (Has(MgInputContextReactorEvents.PromptForNestedEntity))
                {
                    PromptNestedEntityOptions options = Options(new PromptNestedEntityOptions(p.Message), p);
                    options.AllowNone = AllowNone(p);
                    m_editor.FirePromptingForNestedEntity(new PromptNestedEntityOptionsEventArgs(options));
                }
                break;
            case HostPromptKind.Selection:
                if (Has(MgInputContextReactorEvents.PromptForSelection))
                {
                    FirePromptingForSelection(p);
                }
                break;
            case HostPromptKind.Drag:
                if (Has(MgInputContextReactorEvents.Dragging))
                {
                    m_editor.FireDragging(new DraggingEventArgs(p.Message));
                }
                break;
        }
    }

    private static T Numerical<T>(T options, HostPrompt prompt) where T : PromptNumericalOptions
    {
        Options(options, prompt);
        options.AllowNone = AllowNone(prompt);
        options.AllowZero = (prompt.Flags & HostEditor.NoZero) == 0;
        options.AllowNegative = (prompt.Flags & HostEditor.NoNegative) == 0;
        options.AllowArbitraryInput = (prompt.Flags & HostEditor.ArbitraryInput) != 0;
        return options;
    }

    private void FirePromptingForSelection(HostPrompt p)
    {
        Point_3d* points = Point_3d.Create(p.SelectionPoints);
        resbuf* filter = p.Filter == null ? null : resbuf.Create(p.Filter);
        try
        {
            fixed (char* message = p.Message, keywords = p.Keywords, mode = p.SelectionMode)
            {
                PromptSelectionOptions options = new PromptSelectionOptions(message, p.Flags, keywords, mode);
                m_editor.FirePromptingForSelection(new PromptSelectionOptionsEventArgs(options, points, filter));
            }
        }
        finally
        {
            NativeHeap.Free(points);
            if (filter != null)
            {
                NativeHeap.Free(filter);
            }
        }
    }

    private void OnPromptEnded(HostPrompt p)
    {
        if (p.Document != m_document)
        {
            return;
        }
        PromptStatus status = (PromptStatus)p.Status;
        switch (p.Kind)
        {
            case HostPromptKind.Point:
            case HostPromptKind.Corner:
                MgInputContextReactorEvents flag = p.Kind == HostPromptKind.Point ? MgInputContextReactorEvents.PromptedForPoint : MgInputContextReactorEvents.PromptedForCorner;
                if (Has(flag))
                {
                    PromptPointResult result = status == PromptStatus.Keyword ? new PromptPointResult(status, p.Text) : new PromptPointResult(status, p.Point);
                    if (p.Kind == HostPromptKind.Point)
                        m_editor.FirePromptedForPoint(new PromptPointResultEventArgs(result));
                    else
                        m_editor.FirePromptedForCorner(new PromptPointResultEventArgs(result));
                }
                break;
            case HostPromptKind.Angle:
                if (Has(MgInputContextReactorEvents.PromptedForAngle))
                    m_editor.FirePromptedForAngle(new PromptDoubleResultEventArgs(DoubleResult(p, status)));
                break;
            case HostPromptKind.Distance:
                if (Has(MgInputContextReactorEvents.PromptedForDistance))
                    m_editor.FirePromptedForDistance(new PromptDoubleResultEventArgs(DoubleResult(p, status)));
                break;
            case HostPromptKind.Double:
                if (Has(MgInputContextReactorEvents.PromptedForDouble))
                    m_editor.FirePromptedForDouble(new PromptDoubleResultEventArgs(DoubleResult(p, status)));
                break;
            case HostPromptKind.Integer:
                if (Has(MgInputContextReactorEvents.PromptedForInteger))
                {
                    PromptIntegerResult result = status == PromptStatus.Keyword ? new PromptIntegerResult(status, p.Text) : new PromptIntegerResult(status, p.Integer);
                    m_editor.FirePromptedForInteger(new PromptIntegerResultEventArgs(result));
                }
                break;
            case HostPromptKind.String:
                if (Has(MgInputContextReactorEvents.PromptedForString))
                    m_editor.FirePromptedForString(new PromptStringResultEventArgs(new PromptResult(status, p.Text)));
                break;
            case HostPromptKind.Keyword:
                if (Has(MgInputContextReactorEvents.PromptedForKeyword))
                    m_editor.FirePromptedForKeyword(new PromptStringResultEventArgs(new PromptResult(status, p.Text)));
                break;
            case HostPromptKind.Entity:
                if (Has(MgInputContextReactorEvents.PromptForEntityEnd) || Has(MgInputContextReactorEvents.PromptedForEntity))
                {
                    PromptEntityResult result = status == PromptStatus.OK ? new PromptEntityResult(status, p.Entity, p.PickedPoint) : new PromptEntityResult(status, p.Text);
                    if (Has(MgInputContextReactorEvents.PromptForEntityEnd))
                    {
                        using (PromptForEntityEndingEventArgs e = new PromptForEntityEndingEventArgs(result, null))
                        {
                            m_editor.FirePromptForEntityEnding(e);
                        }
                    }
                    if (Has(MgInputContextReactorEvents.PromptedForEntity))
                        m_editor.FirePromptedForEntity(new PromptEntityResultEventArgs(result));
                }
                break;
            case HostPromptKind.NestedEntity:
                if (Has(MgInputContextReactorEvents.PromptedForNestedEntity))
                {
                    PromptNestedEntityResult result = status == PromptStatus.OK ? new PromptNestedEntityResult(status, p.Entity, p.PickedPoint, p.Transform, p.Containers) : new PromptNestedEntityResult(status, p.Text);
                    m_editor.FirePromptedForNestedEntity(new PromptNestedEntityResultEventArgs(result));
                }
                break;
            case HostPromptKind.Selection:
                FireSelectionEnded(p);
                break;
            case HostPromptKind.Drag:
                if (Has(MgInputContextReactorEvents.DraggingEnded))
                    m_editor.FireDraggingEnded(new DraggingEndedEventArgs(status, p.Point, p.Offset));
                break;
        }
    }

    private static PromptDoubleResult DoubleResult(HostPrompt p, PromptStatus status)
    {
        return status == PromptStatus.Keyword ? new PromptDoubleResult(status, p.Text) : new PromptDoubleResult(status, p.Real);
    }

    private void FireSelectionEnded(HostPrompt p)
    {
        if (!Has(MgInputContextReactorEvents.PromptForSelectionEnd) && !Has(MgInputContextReactorEvents.PromptedForSelection))
        {
            return;
        }
        Cd_ObjectId* ids = Cd_ObjectId.Create(p.Selected.ToArray());
        try
        {
            if (Has(MgInputContextReactorEvents.PromptForSelectionEnd))
            {
                using (PromptForSelectionEndingEventArgs e = new PromptForSelectionEndingEventArgs((Zcad.PromptStatus)p.Status, 0, null, ids))
                {
                    m_editor.FirePromptForSelectionEnding(e);
                }
            }
            if (Has(MgInputContextReactorEvents.PromptedForSelection))
            {
                m_editor.FirePromptedForSelection(new PromptSelectionResultEventArgs(new PromptSelectionResult(p.Status, ids)));
            }
        }
        finally
        {
            NativeHeap.Free(ids);
        }
    }

    /// <summary>
    /// The handlers see the whole selection with the objects being added, and may change what is
    /// added through the service.
    /// </summary>
    private void OnSelectionAdded(HostPrompt p, HostSelectionService service)
    {
        if (p.Document != m_document || !Has(MgInputContextReactorEvents.SelectionAdded))
        {
            return;
        }
        List<ObjectId> all = new List<ObjectId>(p.Selected);
        all.AddRange(service.Changed.ConvertAll(e => e.Id));
        Cd_ObjectId* selection = Cd_ObjectId.Create(all.ToArray());
        Cd_ObjectId* addedIds = Cd_ObjectId.Create(service.Changed.ConvertAll(e => e.Id).ToArray());
        try
        {
            using (SelectionAddedEventArgs e = new SelectionAddedEventArgs(service.Flags, service.Native, selection, addedIds))
            {
                m_editor.FireSelectionAdded(e);
            }
        }
        finally
        {
            NativeHeap.Free(selection);
            NativeHeap.Free(addedIds);
        }
    }

    /// <summary>
    /// The handlers see the selection that is left and the objects removed.
    /// </summary>
    private void OnSelectionRemoved(HostPrompt p, HostSelectionService service)
    {
        if (p.Document != m_document || !Has(MgInputContextReactorEvents.SelectionRemoved))
        {
            return;
        }
        Cd_ObjectId* selection = Cd_ObjectId.Create(p.Selected.ToArray());
        Cd_ObjectId* removedIds = Cd_ObjectId.Create(service.Changed.ConvertAll(e => e.Id).ToArray());
        try
        {
            using (SelectionRemovedEventArgs e = new SelectionRemovedEventArgs(service.Flags, service.Native, selection, removedIds))
            {
                m_editor.FireSelectionRemoved(e);
            }
        }
        finally
        {
            NativeHeap.Free(selection);
            NativeHeap.Free(removedIds);
        }
    }
}

namespace EvnoTec.ZaldeLix.EditorInput
{
    public struct SSet { }

    public unsafe struct MgInputContextReactorImp
    {
        private IntPtr m_state;

        internal HostInputContextReactor Host { get { return (HostInputContextReactor)NativeHeap.State(m_state); } }
    }
}

/// <summary>
/// A native live preview; the host keeps no state for it apart from its document's.
/// </summary>
public struct ZcEdLivePreview
{
    private IntPtr m_state;
}

/// <summary>
/// The state of the layer's native live-preview reactor: it forwards the host's preview and
/// recording notifications, for every document, to LivePreview's On* methods.
/// </summary>
internal sealed unsafe class HostLivePreviewReactor
{
    public HostLivePreviewReactor()
    {
        HostLivePreview.PreviewWillStart += d => LivePreview.OnPreviewWillStart(d.Native) != Zcad.ErrorStatus.eOk;
        HostLivePreview.PreviewStarted += d => LivePreview.OnPreviewStarted(d.Native);
        HostLivePreview.PreviewWillEnd += d => LivePreview.OnPreviewWillEnd(d.Native);
        HostLivePreview.PreviewEnded += d => LivePreview.OnPreviewEnded(d.Native);
        HostLivePreview.RecordingWillStart += d => LivePreview.OnRecordingWillStart(d.Native) != Zcad.ErrorStatus.eOk;
        HostLivePreview.RecordingStarted += d => LivePreview.OnRecordingStarted(d.Native);
        HostLivePreview.RecordingWillEnd += d => LivePreview.OnRecordingWillEnd(d.Native);
        HostLivePreview.RecordingEnded += d => LivePreview.OnRecordingEnded(d.Native);
    }
}

public struct ZcMgdLivePreviewReactor
{
    private IntPtr m_state;
}

/// <summary>
/// The state of a native document lock: the document and the lock mode it had before.
/// </summary>
internal sealed class HostDocLock
{
    public HostDocument Document;
    public int PreviousLockMode;
}

public struct ZcAxDocLock
{
    private IntPtr m_state;

    internal HostDocLock Host { get { return (HostDocLock)NativeHeap.State(m_state); } }
}
