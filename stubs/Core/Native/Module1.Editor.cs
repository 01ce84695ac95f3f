// Stand-ins for the host CAD's functions that the editor calls: the command-line prompts, selection
// sets, drag, file names, the drawing window's coordinates, cursor badges, user interaction with
// dialogs, live preview and document locks, and the constructors of the layer's native bridge
// objects (input-context reactor, point filter and monitor, jigs, live-preview reactor).
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;
using ErrorStatus = EvnoTec.ZaldeLix.Runtime.ErrorStatus;

internal unsafe partial class Module1
{
    #region native bridge objects
    internal static MgInputContextReactorImp* MgInputContextReactorImp_Construct(MgInputContextReactorImp* memory, Editor editor)
    {
        NativeHeap.Construct(memory, new HostInputContextReactor(editor));
        return memory;
    }

    internal static void addInputContextEvent(MgInputContextReactorImp* reactor, ulong flag)
    {
        reactor->Host.Flags |= flag;
    }

    internal static void removeInputContextEvent(MgInputContextReactorImp* reactor, ulong flag)
    {
        reactor->Host.Flags &= ~flag;
    }

    /// <summary>
    /// The filter joins the host's chain of point filters at once; it calls nothing until it has
    /// handlers, and leaves the chain when its document closes.
    /// </summary>
    internal static ZcMgPointFilter* ZcMgPointFilter_Construct(ZcMgPointFilter* memory, Editor editor)
    {
        HostPointFilter filter = new HostPointFilter(editor, memory);
        NativeHeap.Construct(memory, filter);
        HostEditor.PointFilters.Add(filter);
        HostDocumentManager.Instance.DocumentToBeDestroyed += d => HostEditor.PointFilters.RemoveAll(f => f.Document == d);
        return memory;
    }

    internal static void ZcMgPointFilter_OnFilterPoint(ZcMgPointFilter* filter, PointFilterEventHandler handler)
    {
        filter->Host.Handlers += handler;
    }

    /// <summary>
    /// Removing from a filter that was never made does nothing.
    /// </summary>
    internal static void ZcMgPointFilter_OffFilterPoint(ZcMgPointFilter* filter, PointFilterEventHandler handler)
    {
        if (filter != null)
        {
            filter->Host.Handlers -= handler;
        }
    }

    internal static MgPointMonitorImp* MgPointMonitorImp_Construct(MgPointMonitorImp* memory, Editor editor)
    {
        HostPointMonitor monitor = new HostPointMonitor(editor, memory);
        NativeHeap.Construct(memory, monitor);
        HostEditor.PointMonitors.Add(monitor);
        HostDocumentManager.Instance.DocumentToBeDestroyed += d => HostEditor.PointMonitors.RemoveAll(m => m.Document == d);
        return memory;
    }

    internal static void MgPointMonitorImp_OnPointMonitor(MgPointMonitorImp* monitor, PointMonitorEventHandler handler)
    {
        monitor->Host.Handlers += handler;
    }

    internal static void MgPointMonitorImp_OffPointMonitor(MgPointMonitorImp* monitor, PointMonitorEventHandler handler)
    {
        if (monitor != null)
        {
            monitor->Host.Handlers -= handler;
        }
    }

    internal static ZcMgDrawJig* ZcMgDrawJig_Construct(ZcMgDrawJig* memory, DrawJig jig)
    {
        NativeHeap.Construct(memory, new HostJig(jig));
        return memory;
    }

    internal static ZcMgJigEntity* ZcMgJigEntity_Construct(ZcMgJigEntity* memory, EntityJig jig)
    {
        NativeHeap.Construct(memory, new HostJig(jig));
        return memory;
    }

    internal static ZcMgTransient* ZcMgTransient_Construct(ZcMgTransient* memory, Transient transient)
    {
        NativeHeap.Construct(memory, new HostTransient(transient));
        return memory;
    }

    /// <summary>
    /// Only a transient's bridge can capture the input; any other drawable, or null, releases it.
    /// </summary>
    internal static void zcedSetCapturedDrawable(ZcGiDrawable* drawable)
    {
        ZcMgTransient* transient = (ZcMgTransient*)drawable;
        HostTransients.SetCaptured(transient != null && NativeHeap.State(*(IntPtr*)transient) is HostTransient ? transient : null);
    }

    internal static ZcGiDrawable* zcedGetCapturedDrawable()
    {
        return HostTransients.Captured;
    }

    internal static ZcMgdLivePreviewReactor* ZcMgdLivePreviewReactor_Construct(ZcMgdLivePreviewReactor* memory)
    {
        NativeHeap.Construct(memory, new HostLivePreviewReactor());
        return memory;
    }
    #endregion

    #region prompts
    internal static int zcedInitGet(int flags, string keywordList)
    {
        HostEditor.InitGet(flags, keywordList);
        return HostEditor.RTNORM;
    }

    internal static int zcedGetPoint(Point3d* basePoint, string prompt, out Point3d result)
    {
        return HostEditor.GetPoint(HostPromptKind.Point, basePoint != null, basePoint != null ? *basePoint : new Point3d(), prompt, out result);
    }

    internal static int zcedGetCorner(Point3d basePoint, string prompt, out Point3d result)
    {
        return HostEditor.GetPoint(HostPromptKind.Corner, true, basePoint, prompt, out result);
    }

    internal static int zcedGetDist(Point3d* basePoint, string prompt, out double result)
    {
        return HostEditor.GetDistance(basePoint != null, basePoint != null ? *basePoint : new Point3d(), prompt, out result);
    }

    internal static int zcedGetAngle(Point3d* basePoint, string prompt, out double result)
    {
        return HostEditor.GetAngle(basePoint != null, basePoint != null ? *basePoint : new Point3d(), prompt, out result);
    }

    internal static int zcedGetReal(string prompt, out double result)
    {
        return HostEditor.GetReal(prompt, out result);
    }

    internal static int zcedGetInt(string prompt, out int result)
    {
        return HostEditor.GetInteger(prompt, out result);
    }

    internal static int zcedGetString(bool allowSpaces, string prompt, out string result)
    {
        return HostEditor.GetString(allowSpaces, prompt, out result);
    }

    internal static int zcedGetKword(string prompt, out string result)
    {
        return HostEditor.GetKeyword(prompt, out result);
    }

    /// <summary>
    /// The keyword (global name) or arbitrary text the last prompt returned.
    /// </summary>
    internal static int zcedGetInput(out string result)
    {
        result = HostEditor.LastInput;
        return HostEditor.RTNORM;
    }

    internal static int zcedEntSel(string prompt, out ObjectId entity, out Point3d pickedPoint)
    {
        Matrix3d transform;
        ObjectId[] containers;
        return HostEditor.GetEntity(HostPromptKind.Entity, prompt, out entity, out pickedPoint, out transform, out containers);
    }

    /// <summary>
    /// The entity under the point inside block references, the transform from its block to the
    /// drawing, and the references that hold it, innermost first.
    /// </summary>
    internal static int zcedNEntSelP(string prompt, out ObjectId entity, out Point3d pickedPoint, out Matrix3d transform, out ObjectId[] containers)
    {
        return HostEditor.GetEntity(HostPromptKind.NestedEntity, prompt, out entity, out pickedPoint, out transform, out containers);
    }

    /// <summary>
    /// The cursor kind only changes what the screen shows.
    /// </summary>
    internal static int zcedDragGen(long* selectionSet, string prompt, int cursor, DragCallback sampler, out Point3d result)
    {
        return HostEditor.Drag(selectionSet[0], prompt, sampler, out result);
    }

    /// <summary>
    /// The file dialog, asked on the command line; the filter only describes the files offered.
    /// </summary>
    internal static int zcedGetFileD(string title, string defaultName, string filter, int flags, out string fileName)
    {
        return HostEditor.GetFileName(title, defaultName, flags, out fileName);
    }
    #endregion

    #region selection sets
    /// <summary>
    /// See HostEditor.Select for the modes; the removal message is the prompt after "Remove".
    /// </summary>
    internal static int zcedSSGet(string mode, string messageForAdding, string messageForRemoval, string keywordList, Point3d[] points, resbuf* filter,
        SelectionTextInputEventHandler keywordInput, SelectionTextInputEventHandler unknownInput, long* selectionSet)
    {
        long name;
        int status = HostEditor.Select(mode, messageForAdding, messageForRemoval, keywordList, points, filter == null ? null : resbuf.Values(filter), keywordInput, unknownInput, out name);
        selectionSet[0] = name;
        selectionSet[1] = 0;
        return status;
    }

    /// <summary>
    /// A new native id array of the set's objects; null for a name that names no set.
    /// </summary>
    internal static Cd_ObjectId* zcedSSGetObjectIds(long* selectionSet)
    {
        List<ObjectId> set = HostSelectionSets.Get(selectionSet[0]);
        return set == null ? null : Cd_ObjectId.Create(set.ToArray());
    }

    /// <summary>
    /// How the entry at the index of the set was selected, as a resbuf chain: RTLB, the method
    /// (RTSHORT), the object (RTENAME, an ObjectId), the marker (RTLONG), each point as RTLB, its
    /// kind (RTSHORT), the point and the direction (RT3DPOINT), RTLE; with details (":N"), RTLB,
    /// the transform's 16 numbers (RTREAL), the containers (RTENAME), RTLE; then RTLE. RTNORM, or
    /// RTERROR for a set or an index that is not there.
    /// </summary>
    internal static int zcedSSNameX(long* selectionSet, int index, out resbuf* details)
    {
        details = null;
        List<HostSelected> set = HostSelectionSets.GetEntries(selectionSet[0]);
        if (set == null || index < 0 || index >= set.Count)
        {
            return HostEditor.RTERROR;
        }
        HostSelected entry = set[index];
        List<TypedValue> values = new List<TypedValue>();
        values.Add(new TypedValue(5016));
        values.Add(new TypedValue(5003, (short)entry.Method));
        values.Add(new TypedValue(5006, entry.Id));
        values.Add(new TypedValue(5010, 0));
        foreach (HostPickPoint point in entry.Points)
        {
            values.Add(new TypedValue(5016));
            values.Add(new TypedValue(5003, (short)point.Kind));
            values.Add(new TypedValue(5009, point.Point));
            values.Add(new TypedValue(5009, new Point3d(point.Direction.X, point.Direction.Y, point.Direction.Z)));
            values.Add(new TypedValue(5017));
        }
        if (entry.HasDetails)
        {
            values.Add(new TypedValue(5016));
            for (int i = 0; i < 16; i++)
            {
                values.Add(new TypedValue(5001, entry.DetailsTransform[i / 4, i % 4]));
            }
            foreach (ObjectId container in entry.DetailsContainers)
            {
                values.Add(new TypedValue(5006, container));
            }
            values.Add(new TypedValue(5017));
        }
        values.Add(new TypedValue(5017));
        details = resbuf.Create(values.ToArray());
        return HostEditor.RTNORM;
    }

    /// <summary>
    /// Without an entity and a set, makes a new empty set in result; without a set, a new set of
    /// the entity; else adds the entity to the set, which result then names.
    /// </summary>
    internal static int zcedSSAdd(long* entity, long* selectionSet, long* result)
    {
        List<ObjectId> ids = new List<ObjectId>();
        if (entity != null)
        {
            ids.Add(new ObjectId((IntPtr)entity[0]));
        }
        if (selectionSet == null)
        {
            result[0] = HostSelectionSets.Create(ids);
            result[1] = 0;
            return HostEditor.RTNORM;
        }
        if (HostSelectionSets.Get(selectionSet[0]) == null)
        {
            return HostEditor.RTERROR;
        }
        foreach (ObjectId id in ids)
        {
            HostSelectionSets.Add(selectionSet[0], id);
        }
        result[0] = selectionSet[0];
        result[1] = selectionSet[1];
        return HostEditor.RTNORM;
    }

    internal static int zcedSSFree(long* selectionSet)
    {
        return HostSelectionSets.Free(selectionSet[0]) ? HostEditor.RTNORM : HostEditor.RTERROR;
    }

    /// <summary>
    /// Makes the set's objects the current document's pickfirst selection; a null set clears it.
    /// </summary>
    internal static int zcedSSSetFirst(long* pickFirst, long* grips)
    {
        if (pickFirst == null)
        {
            HostSelectionSets.SetPickFirst(HostEditor.Current, null);
            return HostEditor.RTNORM;
        }
        List<ObjectId> set = HostSelectionSets.Get(pickFirst[0]);
        if (set == null)
        {
            return HostEditor.RTERROR;
        }
        HostSelectionSets.SetPickFirst(HostEditor.Current, set.ToArray());
        return HostEditor.RTNORM;
    }

    /// <summary>
    /// An entity's name holds its id.
    /// </summary>
    internal static int zcdbGetZdsName(long* name, ObjectId id)
    {
        if (id.IsNull)
        {
            return (int)ErrorStatus.InvalidInput;
        }
        name[0] = id.OldIdPtr.ToInt64();
        name[1] = 0;
        return (int)ErrorStatus.OK;
    }

    internal static int zcutRelRb(ulong chain)
    {
        return zcutRelRb((resbuf*)chain);
    }

    internal static int zcutRelRb(resbuf* chain)
    {
        if (chain != null)
        {
            NativeHeap.Free(chain);
        }
        return HostEditor.RTNORM;
    }

    internal static Point3d[] ToPoint3dArray(Point_3d* points)
    {
        return Point_3d.Values(points);
    }
    #endregion

    #region commands and display
    /// <summary>
    /// Applies the current drawing's layer table changes to what is shown.
    /// </summary>
    internal static Zcad.ErrorStatus applyCurDwgLayerTableChanges()
    {
        HostEditor.LayerTableUpdates++;
        return Zcad.ErrorStatus.eOk;
    }

    internal static int zcedGetCommandVersion()
    {
        return HostEditor.CommandVersion;
    }

    internal static int zcedInitCommandVersion(byte version)
    {
        HostEditor.CommandVersion = version;
        return HostEditor.RTNORM;
    }

    internal static void zcedPostCommandPrompt()
    {
        HostCommandLine.Write("\nCommand: ");
    }

    internal static void zcedRegen()
    {
        HostEditor.Regens++;
        HostCommandLine.Write("\nRegenerating model.");
    }

    /// <summary>
    /// Queues the command line for the host, which runs it once the calling command has returned
    /// and then calls back.
    /// </summary>
    internal static int zcedCmdC(Func<int> callback, resbuf* parameters)
    {
        TypedValue[] values = resbuf.Values(parameters);
        if (callback == null || values.Length == 0 || !(values[0].Value is string))
        {
            return HostEditor.RTERROR;
        }
        HostEditor.QueueCommandCall(values, callback);
        return HostEditor.RTNORM;
    }

    /// <summary>
    /// True when the last prompt was cancelled.
    /// </summary>
    internal static bool zcedCmdCWasCancelled()
    {
        return HostEditor.LastPromptCancelled;
    }
    #endregion

    #region drawing window
    internal static int zcedGetWinNum(double x, double y)
    {
        return HostViewport.Contains(x, y) ? HostViewport.Number : 0;
    }

    internal static bool zcedCoordFromWorldToPixel(int viewportNumber, Point3d point, out double x, out double y)
    {
        x = 0.0;
        y = 0.0;
        if (viewportNumber != HostViewport.Number)
        {
            return false;
        }
        HostViewport.ToScreen(point, out x, out y);
        return true;
    }

    internal static bool zcedCoordFromPixelToWorld(int viewportNumber, double x, double y, out Point3d point)
    {
        point = new Point3d();
        if (viewportNumber != HostViewport.Number)
        {
            return false;
        }
        point = HostViewport.ToWorld(x, y);
        return true;
    }
    #endregion

    #region cursor badges
    private static readonly List<KeyValuePair<IntPtr, int>> s_cursorBadges = new List<KeyValuePair<IntPtr, int>>();
    internal static int CursorBadgeOffsetX;
    internal static int CursorBadgeOffsetY;

    /// <summary>
    /// The badges are kept by priority, highest first; an image is added once.
    /// </summary>
    internal static bool zcedAddSupplementalCursorImage(ZcGiImageBGRA32* image, int priority)
    {
        if (image == null || s_cursorBadges.Exists(b => b.Key == (IntPtr)image))
        {
            return false;
        }
        int index = s_cursorBadges.FindIndex(b => b.Value < priority);
        s_cursorBadges.Insert(index < 0 ? s_cursorBadges.Count : index, new KeyValuePair<IntPtr, int>((IntPtr)image, priority));
        return true;
    }

    internal static bool zcedHasSupplementalCursorImage()
    {
        return s_cursorBadges.Count > 0;
    }

    internal static bool zcedRemoveSupplementalCursorImage(ZcGiImageBGRA32* image)
    {
        return s_cursorBadges.RemoveAll(b => b.Key == (IntPtr)image) > 0;
    }

    internal static void zcedSetSupplementalCursorOffset(int x, int y)
    {
        CursorBadgeOffsetX = x;
        CursorBadgeOffsetY = y;
    }
    #endregion

    #region user interaction
    private static readonly List<IntPtr> s_interactingWindows = new List<IntPtr>();

    /// <summary>
    /// The dialog gives input back to the drawing until its interaction ends; a window already
    /// interacting cannot start again.
    /// </summary>
    internal static int zcedStartUserInteraction(HWND__* hWnd)
    {
        if (s_interactingWindows.Contains((IntPtr)hWnd))
        {
            return (int)ErrorStatus.InvalidInput;
        }
        s_interactingWindows.Add((IntPtr)hWnd);
        ShowDialogWindow(hWnd, false);
        return (int)ErrorStatus.OK;
    }

    internal static int zcedEndUserInteraction(HWND__* hWnd)
    {
        if (!s_interactingWindows.Remove((IntPtr)hWnd))
        {
            return (int)ErrorStatus.InvalidInput;
        }
        ShowDialogWindow(hWnd, true);
        return (int)ErrorStatus.OK;
    }

    /// <summary>
    /// The dialog is hidden while the user works in the drawing; the host's windows are WinForms
    /// windows.
    /// </summary>
    private static void ShowDialogWindow(HWND__* hWnd, bool visible)
    {
        System.Windows.Forms.Control window = System.Windows.Forms.Control.FromHandle((IntPtr)hWnd);
        if (window != null)
        {
            window.Visible = visible;
        }
    }

    internal static bool zcedIsInUserInteraction(HWND__* hWnd)
    {
        return s_interactingWindows.Contains((IntPtr)hWnd);
    }
    #endregion

    #region live preview and document locks
    internal static void zcedQueueLivePreviewAction(LivePreviewActionBase action)
    {
        HostLivePreview.QueueAction(action);
    }

    /// <summary>
    /// The command line reads the posted text before the next typed line.
    /// </summary>
    internal static int zcedPostCommand(string command)
    {
        HostCommandLine.Post(command);
        return HostEditor.RTNORM;
    }

    internal static bool zcedIsLivePreviewStarted(ZcApDocument* document)
    {
        return HostLivePreview.IsPreviewing(HostDocument.From(document));
    }

    internal static bool zcedIsLivePreviewRecording(ZcApDocument* document)
    {
        return HostLivePreview.IsRecording(HostDocument.From(document));
    }

    /// <summary>
    /// Locks the document for writing; the destructor gives back the lock mode it had.
    /// </summary>
    internal static ZcAxDocLock* ZcAxDocLock_Construct(ZcAxDocLock* memory, ZcApDocument* document)
    {
        HostDocLock docLock = new HostDocLock();
        docLock.Document = HostDocument.From(document);
        docLock.PreviousLockMode = docLock.Document.LockMode;
        docLock.Document.LockMode = 4;
        NativeHeap.Construct(memory, docLock);
        return memory;
    }

    internal static void ZcAxDocLock_Destruct(ZcAxDocLock* docLock)
    {
        HostDocLock state = docLock->Host;
        state.Document.LockMode = state.PreviousLockMode;
    }
    #endregion
}
