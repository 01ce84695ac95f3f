// Stand-in for the host CAD's publish engine: the publish, DWF metadata and publish-UI reactors
// registered with it, the notifications a publish job sends them, step by step, and the job itself:
// it reads the job description (DSD file, see HostDsdFile), plots each sheet through the host's plot
// manager into a file of its own and moves the files to their destination. A job in the background
// (BACKGROUNDPLOT bit 2) is handed to the background publisher as a DSD file that carries the
// applications' private sections.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Internal.PlottingServices;
using EvnoTec.ZaldeLix.PlottingServices;
using EvnoTec.ZaldeLix.Runtime;

internal sealed unsafe class HostPublisher
{
    private static HostPublisher s_instance;
    private readonly List<HostPublishReactor> m_reactors = new List<HostPublishReactor>();
    private readonly List<HostDwfMetadataReactor> m_metadataReactors = new List<HostDwfMetadataReactor>();
    private readonly List<HostPublishUIReactor> m_uiReactors = new List<HostPublishUIReactor>();

    private HostPublisher()
    {
        Native = (ZcPublishReactorMgr*)NativeHeap.Alloc(this, (ulong)sizeof(ZcPublishReactorMgr));
    }

    public static HostPublisher Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new HostPublisher();
            }
            return s_instance;
        }
    }

    public ZcPublishReactorMgr* Native { get; private set; }

    public void AddReactor(HostPublishReactor reactor)
    {
        if (!m_reactors.Contains(reactor))
        {
            m_reactors.Add(reactor);
        }
    }

    public void RemoveReactor(HostPublishReactor reactor)
    {
        m_reactors.Remove(reactor);
    }

    public void AddMetadataReactor(HostDwfMetadataReactor reactor)
    {
        if (!m_metadataReactors.Contains(reactor))
        {
            m_metadataReactors.Add(reactor);
        }
    }

    public void AddUIReactor(HostPublishUIReactor reactor)
    {
        if (!m_uiReactors.Contains(reactor))
        {
            m_uiReactors.Add(reactor);
        }
    }

    private static void Notify<T>(List<T> reactors, Action<T> notification)
    {
        foreach (T reactor in reactors.ToArray())
        {
            notification(reactor);
        }
    }

    public void OnAboutToBeginBackgroundPublishing(ZcPlDSDData* dsdData) { Notify(m_reactors, r => r.AboutToBeginBackgroundPublishing(dsdData)); }
    public void OnAboutToBeginPublishing(ZcPlDSDData* dsdData) { Notify(m_reactors, r => r.AboutToBeginPublishing(dsdData)); }
    public void OnBeginPublishingSheet(ZcPlDSDEntry* dsdEntry) { Notify(m_reactors, r => r.BeginPublishingSheet(dsdEntry)); }
    public void OnBeginAggregation() { Notify(m_reactors, r => r.BeginAggregation()); }
    public void OnAboutToEndPublishing() { Notify(m_reactors, r => r.AboutToEndPublishing()); }
    public void OnAboutToMoveFile() { Notify(m_reactors, r => r.AboutToMoveFile()); }
    public void OnEndPublish() { Notify(m_reactors, r => r.EndPublish()); }
    public void OnCancelledOrFailedPublishing() { Notify(m_reactors, r => r.CancelledOrFailedPublishing()); }

    public void OnBeginSheet() { Notify(m_metadataReactors, r => r.BeginSheet()); }
    public void OnBeginEntity() { Notify(m_metadataReactors, r => r.BeginEntity()); }
    public void OnEndEntity() { Notify(m_metadataReactors, r => r.EndEntity()); }
    public void OnEndSheet() { Notify(m_metadataReactors, r => r.EndSheet()); }

    public void OnInitPublishOptionsDialog() { Notify(m_uiReactors, r => r.InitPublishOptionsDialog()); }

    /// <summary>
    /// Publishes the job the DSD file describes; FileNotFound when there is no such file,
    /// UnableToParseFile when it is no job description, else the job's status.
    /// </summary>
    public int PublishDsd(string dsdFile, ZcPlPlotProgress* progress)
    {
        if (string.IsNullOrEmpty(dsdFile) || !File.Exists(dsdFile))
        {
            return (int)ErrorStatus.FileNotFound;
        }
        HostDsdData job;
        try
        {
            job = HostDsdFile.Read(dsdFile);
        }
        catch (FormatException)
        {
            return (int)ErrorStatus.UnableToParseFile;
        }
        catch (OverflowException)
        {
            return (int)ErrorStatus.UnableToParseFile;
        }
        if (job.OutputFolder.Length == 0)
        {
            job.OutputFolder = Path.GetDirectoryName(Path.GetFullPath(dsdFile));
        }
        if (job.DestinationName.Value.Length == 0)
        {
            job.DestinationName.Value = Path.Combine(job.OutputFolder, Path.GetFileNameWithoutExtension(dsdFile) + Extension(job.SheetType));
        }
        return Publish(job, progress);
    }

    /// <summary>
    /// The layouts selected in the active drawing's window (the host shows its model space, so
    /// that is the selected layout). With bOverride they go to one multi-sheet DWF file named
    /// after the drawing, overriding the device of their page setup; otherwise each goes to the
    /// device of its page setup, a plot file next to the drawing.
    /// </summary>
    public int PublishSelectedLayouts(bool bOverride)
    {
        HostDocument document = HostDocumentManager.Instance.Active;
        if (document == null)
        {
            return (int)ErrorStatus.NoDatabase;
        }
        string folder = Path.GetDirectoryName(document.FileName);
        string name = Path.GetFileNameWithoutExtension(document.FileName);
        HostDsdData job = new HostDsdData();
        HostDsdEntry sheet = new HostDsdEntry();
        sheet.DwgName.Value = document.FileName;
        sheet.Layout.Value = "Model";
        sheet.Title.Value = name + "-Model";
        job.Entries.Add(sheet);
        job.SheetType = bOverride ? ZcPlDSDEntry.SheetType.kMultiDWF : ZcPlDSDEntry.SheetType.kOriginalDevice;
        job.DestinationName.Value = Path.Combine(folder, name + ".dwf");
        job.OutputFolder = folder;
        return Publish(job, null);
    }

    private static bool InBackground
    {
        get
        {
            object value;
            return HostSystemVariables.TryGet("BACKGROUNDPLOT", out value) && (Convert.ToInt32(value, CultureInfo.InvariantCulture) & 2) != 0;
        }
    }

    /// <summary>
    /// A multi-sheet job without the file to write fails before it starts.
    /// </summary>
    private int Publish(HostDsdData job, ZcPlPlotProgress* progress)
    {
        // The publish engine is the host's ZcPublish module, loaded when the first job runs.
        SystemObjects.DynamicLinker.LoadModule("ZcPublish.crx", false, false);
        if (IsMultiSheet(job.SheetType) && job.DestinationName.Value.Length == 0)
        {
            OnCancelledOrFailedPublishing();
            return (int)ErrorStatus.InvalidInput;
        }
        bool background = InBackground;
        ZcPlDSDData* native = ZcPlDSDData.Create(job);
        try
        {
            if (background)
            {
                OnAboutToBeginBackgroundPublishing(native);
                string jobFile = Path.Combine(Path.GetTempPath(), "zcpublish-" + Guid.NewGuid().ToString("N") + ".dsd");
                HostDsdFile.Write(job, jobFile);
                job = HostDsdFile.Read(jobFile);
                File.Delete(jobFile);
                NativeHeap.Free(native);
                native = ZcPlDSDData.Create(job);
            }
            OnAboutToBeginPublishing(native);
            return Run(job, progress, background);
        }
        finally
        {
            NativeHeap.Free(native);
        }
    }

    private static bool IsMultiSheet(ZcPlDSDEntry.SheetType type)
    {
        return type == ZcPlDSDEntry.SheetType.kMultiDWF || type == ZcPlDSDEntry.SheetType.kMultiDWFx || type == ZcPlDSDEntry.SheetType.kMultiPDF;
    }

    private static bool IsDwf(ZcPlDSDEntry.SheetType type)
    {
        return type == ZcPlDSDEntry.SheetType.kSingleDWF || type == ZcPlDSDEntry.SheetType.kMultiDWF
            || type == ZcPlDSDEntry.SheetType.kSingleDWFx || type == ZcPlDSDEntry.SheetType.kMultiDWFx;
    }

    private static string Extension(ZcPlDSDEntry.SheetType type)
    {
        switch (type)
        {
            case ZcPlDSDEntry.SheetType.kSingleDWF:
            case ZcPlDSDEntry.SheetType.kMultiDWF:
                return ".dwf";
            case ZcPlDSDEntry.SheetType.kSingleDWFx:
            case ZcPlDSDEntry.SheetType.kMultiDWFx:
                return ".dwfx";
            case ZcPlDSDEntry.SheetType.kSinglePDF:
            case ZcPlDSDEntry.SheetType.kMultiPDF:
                return ".pdf";
            default:
                return ".plt";
        }
    }

    /// <summary>
    /// The open document of the drawing, or null.
    /// </summary>
    private static HostDocument OpenDocument(string drawing)
    {
        foreach (HostDocument document in HostDocumentManager.Instance.Documents)
        {
            if (string.Equals(Path.GetFullPath(document.FileName), Path.GetFullPath(drawing), StringComparison.OrdinalIgnoreCase))
            {
                return document;
            }
        }
        return null;
    }

    /// <summary>
    /// Plots the sheets: each sheet is one page, written to a file of its own in a work folder. A
    /// single-sheet job plots each sheet as a document of its own; a multi-sheet job plots one
    /// document and then gathers the sheets' files into one. A sheet whose drawing is neither open
    /// nor on disk cancels the page and the whole job.
    /// </summary>
    private int Run(HostDsdData job, ZcPlPlotProgress* progress, bool background)
    {
        HostPlotManager plot = HostPlotManager.Instance;
        bool ownProgress = progress == null;
        if (ownProgress)
        {
            progress = (ZcPlPlotProgress*)NativeHeap.Alloc(new object(), 8);
        }
        bool multi = IsMultiSheet(job.SheetType);
        bool dwf = IsDwf(job.SheetType);
        string work = Path.Combine(Path.GetTempPath(), "zcpublish-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(work);
        List<KeyValuePair<string, string>> outputs = new List<KeyValuePair<string, string>>();
        List<string> sheetFiles = new List<string>();
        string destination = multi ? job.DestinationName.Value : null;
        try
        {
            plot.OnBeginPlot(progress, background ? PlotType.BackgroundPlot : PlotType.Plot);
            for (int i = 0; i < job.Entries.Count; i++)
            {
                HostDsdEntry sheet = job.Entries[i];
                ZcPlDSDEntry* nativeSheet = (ZcPlDSDEntry*)NativeHeap.Alloc(sheet, (ulong)sizeof(ZcPlDSDEntry));
                ZcPlPlotInfo* plotInfo = ZcPlPlotInfo.Create(new HostPlotInfo { LayoutName = sheet.Layout.Value, DeviceName = Extension(job.SheetType).Substring(1) });
                ZcPlPlotPageInfo* pageInfo = null;
                try
                {
                    OnBeginPublishingSheet(nativeSheet);
                    bool firstPage = !multi || i == 0;
                    bool lastPage = !multi || i == job.Entries.Count - 1;
                    if (firstPage)
                    {
                        string fileName = multi ? destination : Path.Combine(job.OutputFolder, sheet.Title.Value + Extension(job.SheetType));
                        string documentName = multi ? Path.GetFileNameWithoutExtension(destination) : sheet.DwgName.Value;
                        plot.OnBeginDocument(plotInfo, documentName, (int)job.NoOfCopies, true, fileName);
                        if (!multi)
                        {
                            destination = fileName;
                        }
                    }
                    HostDocument document = OpenDocument(sheet.DwgName.Value);
                    List<Entity> entities = document != null ? HostEntities.Of(document) : new List<Entity>();
                    pageInfo = ZcPlPlotPageInfo.Create(new HostPlotPageInfo { EntityCount = entities.Count });
                    plot.OnBeginPage(pageInfo, plotInfo, lastPage);
                    if (document == null && !File.Exists(sheet.DwgName.Value))
                    {
                        plot.OnPageCancelled();
                        plot.OnEndPage(ZcPlPlotProgress.SheetCancelStatus.kSheetCanceledByCaller);
                        plot.OnPlotCancelled();
                        plot.OnEndDocument(ZcPlPlotProgress.PlotCancelStatus.kPlotCanceledByCaller);
                        plot.OnEndPlot(ZcPlPlotProgress.PlotCancelStatus.kPlotCanceledByCaller);
                        OnCancelledOrFailedPublishing();
                        return (int)ErrorStatus.FileNotFound;
                    }
                    sheetFiles.Add(PlotSheet(work, i, sheet, entities, dwf));
                    plot.OnEndPage(ZcPlPlotProgress.SheetCancelStatus.kSheetContinue);
                    if (lastPage)
                    {
                        plot.OnEndDocument(ZcPlPlotProgress.PlotCancelStatus.kPlotContinue);
                        if (!multi)
                        {
                            outputs.Add(new KeyValuePair<string, string>(sheetFiles[sheetFiles.Count - 1], destination));
                        }
                    }
                }
                finally
                {
                    if (pageInfo != null)
                    {
                        NativeHeap.Free(pageInfo);
                    }
                    NativeHeap.Free(plotInfo);
                    NativeHeap.Free(nativeSheet);
                }
            }
            plot.OnEndPlot(ZcPlPlotProgress.PlotCancelStatus.kPlotContinue);
            if (multi && sheetFiles.Count > 0)
            {
                OnBeginAggregation();
                string aggregate = Path.Combine(work, "job" + Extension(job.SheetType));
                StringBuilder text = new StringBuilder();
                foreach (string sheetFile in sheetFiles)
                {
                    text.Append(File.ReadAllText(sheetFile));
                }
                File.WriteAllText(aggregate, text.ToString());
                outputs.Add(new KeyValuePair<string, string>(aggregate, destination));
            }
            OnAboutToEndPublishing();
            foreach (KeyValuePair<string, string> output in outputs)
            {
                OnAboutToMoveFile();
                string folder = Path.GetDirectoryName(Path.GetFullPath(output.Value));
                Directory.CreateDirectory(folder);
                File.Copy(output.Key, output.Value, true);
            }
            OnEndPublish();
            return (int)ErrorStatus.OK;
        }
        finally
        {
            Directory.Delete(work, true);
            if (ownProgress)
            {
                NativeHeap.Free(progress);
            }
        }
    }

    /// <summary>
    /// Writes the sheet's page: what is plotted (drawing, layout) and one line per entity, handle,
    /// type and position. Each entity of a DWF page is published with its metadata, between the
    /// metadata manager's begin and end notifications.
    /// </summary>
    internal string PlotSheet(string work, int index, HostDsdEntry sheet, List<Entity> entities, bool dwf)
    {
        if (dwf)
        {
            OnBeginSheet();
        }
        StringBuilder page = new StringBuilder();
        page.Append("Sheet: ").Append(sheet.Title.Value).AppendLine();
        page.Append("Drawing: ").Append(sheet.DwgName.Value).AppendLine();
        page.Append("Layout: ").Append(sheet.Layout.Value).AppendLine();
        foreach (Entity entity in entities)
        {
            if (dwf)
            {
                OnBeginEntity();
            }
            string type = "";
            Point3d position = Point3d.Origin;
            bool positioned = false;
            foreach (TypedValue value in HostEntities.DxfValues(entity))
            {
                if (value.TypeCode == 0)
                {
                    type = Convert.ToString(value.Value, CultureInfo.InvariantCulture);
                }
                else if (value.TypeCode == 10 && !positioned && value.Value is Point3d)
                {
                    position = (Point3d)value.Value;
                    positioned = true;
                }
            }
            page.Append(entity.Handle.Value.ToString("X", CultureInfo.InvariantCulture)).Append(' ').Append(type).Append(' ')
                .Append(position.X.ToString(CultureInfo.InvariantCulture)).Append(',')
                .Append(position.Y.ToString(CultureInfo.InvariantCulture)).Append(',')
                .Append(position.Z.ToString(CultureInfo.InvariantCulture)).AppendLine();
            if (dwf)
            {
                OnEndEntity();
            }
        }
        if (dwf)
        {
            OnEndSheet();
        }
        string file = Path.Combine(work, "sheet" + index + ".txt");
        File.WriteAllText(file, page.ToString());
        return file;
    }

    /// <summary>
    /// The host's DWF options dialog over the job description, on the command line: the
    /// publish-UI reactors hear that it is being set up, then it asks for the destination (the
    /// file of a multi-sheet job, the folder of a single-sheet one), which Enter keeps. False when
    /// it is cancelled (^C).
    /// </summary>
    public bool ShowDwfOptionsDialog(HostDsdData job, string title)
    {
        OnInitPublishOptionsDialog();
        bool multi = IsMultiSheet(job.SheetType);
        string current = multi ? job.DestinationName.Value : job.OutputFolder;
        string line = Ask("\n" + title + "\n" + (multi ? "DWF file name" : "Output folder") + " <" + current + ">: ");
        if (line == null || line.Trim() == "^C")
        {
            return false;
        }
        if (line.Trim().Length > 0)
        {
            if (multi)
            {
                job.DestinationName.Value = line.Trim();
            }
            else
            {
                job.OutputFolder = line.Trim();
            }
        }
        return true;
    }

    /// <summary>
    /// The host's publish dialog over the job description, on the command line: it lists the
    /// sheets and the named page setups offered for them (with their drawings), and asks Publish (the default), the
    /// options button (the DWF options dialog, with the given title) or Cancel (also ^C).
    /// </summary>
    public void ShowPublishDialog(HostDsdData job, string[] pageSetupNames, string[] pageSetupPaths, string optionsDialogTitle, string optionsButtonText)
    {
        string options = string.IsNullOrEmpty(optionsButtonText) ? "Options" : optionsButtonText;
        StringBuilder text = new StringBuilder("\nPublish");
        foreach (HostDsdEntry sheet in job.Entries)
        {
            text.Append("\n  ").Append(sheet.Title.Value).Append(" (").Append(sheet.DwgName.Value).Append(", ").Append(sheet.Layout.Value).Append(')');
        }
        for (int i = 0; i < pageSetupNames.Length; i++)
        {
            text.Append(i == 0 ? "\nPage setups: " : ", ").Append(pageSetupNames[i]);
            if (i < pageSetupPaths.Length)
            {
                text.Append(" (").Append(pageSetupPaths[i]).Append(')');
            }
        }
        HostCommandLine.Write(text.ToString());
        while (true)
        {
            string line = Ask("\nEnter an option [Publish/" + options + "/Cancel] <Publish>: ");
            string answer = line == null ? "^C" : line.Trim();
            if (answer == "^C" || (answer.Length > 0 && "Cancel".StartsWith(answer, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }
            if (answer.Length == 0 || "Publish".StartsWith(answer, StringComparison.OrdinalIgnoreCase))
            {
                Publish(job.Clone(), null);
                return;
            }
            if (options.StartsWith(answer, StringComparison.OrdinalIgnoreCase))
            {
                ShowDwfOptionsDialog(job, optionsDialogTitle);
            }
        }
    }

    /// <summary>
    /// Prints the prompt and reads the next typed line (the command line echoes it); null at the
    /// end of input.
    /// </summary>
    private static string Ask(string prompt)
    {
        HostCommandLine.Write(prompt);
        Func<string> read = HostCommandLine.ReadLine;
        return read == null ? null : read();
    }
}
