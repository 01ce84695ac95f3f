// Stand-in for the host CAD's own commands, in its command table from the start: NEW, OPEN, CLOSE,
// CLOSEALL, QSAVE, SAVEAS, PLOT (the drawing's model space to a plot file, through the plot manager),
// ETRANSMIT (lists the drawing and the files its data links need, has data extraction update the
// transmitted drawings' outdated tables, copies them to a folder and has the copied .dxe files name
// the copied drawings), OPTIONS (its Profiles tab, as a modal dialog on the command line), DATAEXTRACTION,
// DOUBLECLICK (a double-click in the drawing at the point typed), REFEDIT and REFCLOSE (editing a
// block in place, in a long transaction), GRAPHICSCONFIG (hardware acceleration on or off), and the block editor's commands (HostBlockEditor).
using System;
using EvnoTec.ZaldeLix.Runtime;

internal static class HostCommands
{
    public static void Register(HostCommandTable table)
    {
        Add(table, "NEW", New);
        Add(table, "OPEN", Open);
        Add(table, "CLOSE", Close);
        Add(table, "CLOSEALL", CloseAll);
        Add(table, "QSAVE", QSave);
        Add(table, "SAVEAS", SaveAs);
        Add(table, "PLOT", Plot);
        Add(table, "ETRANSMIT", ETransmit);
        Add(table, "OPTIONS", Options);
        Add(table, "DATAEXTRACTION", DataExtraction);
        Add(table, "DOUBLECLICK", DoubleClick);
        Add(table, "REFEDIT", RefEdit);
        Add(table, "REFCLOSE", RefClose);
        Add(table, "GRAPHICSCONFIG", GraphicsConfig);
        HostBlockEditor.Register(table);
    }

    internal static void Add(HostCommandTable table, string name, CommandInvokeHandler handler)
    {
        HostCommandTable.Command command = new HostCommandTable.Command();
        command.GroupName = "ACAD_MAIN";
        command.GlobalName = name;
        command.LocalName = name;
        command.Handler = handler;
        table.Add(command);
    }

    /// <summary>
    /// Prints the prompt and reads the answer; null at the end of input.
    /// </summary>
    private static string Ask(string prompt)
    {
        HostCommandLine.Write(prompt);
        return HostCommandLine.ReadLine == null ? null : HostCommandLine.ReadLine();
    }

    /// <summary>
    /// The graphics configuration: switching hardware acceleration tells the graphics system's
    /// reactors that the configuration was modified.
    /// </summary>
    private static void GraphicsConfig()
    {
        HostGraphicsSystem graphics = HostGraphicsSystem.Instance;
        string typed = Ask("Hardware acceleration [ON/OFF] <" + (graphics.HardwareAcceleration ? "ON" : "OFF") + ">: ");
        if (typed == null || typed.Length == 0 || typed == "^C")
        {
            return;
        }
        bool on = string.Equals(typed, "ON", StringComparison.OrdinalIgnoreCase);
        if (!on && !string.Equals(typed, "OFF", StringComparison.OrdinalIgnoreCase))
        {
            HostCommandLine.Write("Invalid option keyword.");
        }
        else if (on != graphics.HardwareAcceleration)
        {
            graphics.HardwareAcceleration = on;
            graphics.OnConfigWasModified();
        }
    }

    private static void New()
    {
        string template = Ask("Template file name <none>: ");
        if (template != null && HostDocumentManager.Instance.New(template.Trim('"')) == null && !System.IO.File.Exists(template.Trim('"')))
        {
            HostCommandLine.Write("Cannot find the template file \"" + template + "\".");
        }
    }

    private static void Open()
    {
        string fileName = Ask("File name: ");
        if (!string.IsNullOrEmpty(fileName))
        {
            HostDocumentManager.Instance.Open(fileName.Trim('"'));
        }
    }

    private static void Close()
    {
        HostDocument document = HostDocumentManager.Instance.Active;
        if (document != null && HostDocumentManager.Instance.MayClose(document))
        {
            HostDocumentManager.Instance.Close(document);
        }
    }

    private static void CloseAll()
    {
        if (HostDocumentManager.Instance.MayCloseAll())
        {
            HostDocumentManager.Instance.CloseAll();
        }
    }

    /// <summary>
    /// Saves the active drawing to its file; the drawing is then unmodified (DBMOD 0). A drawing
    /// open read-only is not saved.
    /// </summary>
    private static void QSave()
    {
        HostDocument document = HostDocumentManager.Instance.Active;
        if (document != null && document.ReadOnly)
        {
            HostCommandLine.Write("\n" + document.FileName + " is open read-only: save it under another name (SAVEAS).");
        }
        else if (document != null)
        {
            HostDocumentManager.Instance.Save(document, null);
            HostSystemVariables.Set("DBMOD", (short)0);
        }
    }

    /// <summary>
    /// Saves the active drawing to the file typed, which the document then names, writable.
    /// </summary>
    private static void SaveAs()
    {
        HostDocument document = HostDocumentManager.Instance.Active;
        string fileName = Ask("Save drawing as: ");
        if (document == null || string.IsNullOrEmpty(fileName))
        {
            return;
        }
        fileName = System.IO.Path.GetFullPath(fileName.Trim('"'));
        HostDocumentManager.Instance.Save(document, fileName);
        document.FileName = fileName;
        document.IsNamed = true;
        document.ReadOnly = false;
        HostSystemVariables.Set("DBMOD", (short)0);
    }

    /// <summary>
    /// Plots the active drawing's model space, one page, to the plot file typed (Enter: the
    /// drawing's name with .plt), as a publish job plots a sheet; the plot reactors hear each step.
    /// </summary>
    private static unsafe void Plot()
    {
        HostDocument document = HostDocumentManager.Instance.Active;
        string fileName = document == null ? null : System.IO.Path.ChangeExtension(document.FileName, ".plt");
        string typed = fileName == null ? null : Ask("Plot file <" + fileName + ">: ");
        if (typed == null || typed == "^C")
        {
            return;
        }
        fileName = System.IO.Path.GetFullPath(typed.Length == 0 ? fileName : typed.Trim('"'));
        HostDsdEntry sheet = new HostDsdEntry();
        sheet.DwgName.Value = document.FileName;
        sheet.Layout.Value = "Model";
        sheet.Title.Value = System.IO.Path.GetFileNameWithoutExtension(fileName);
        System.Collections.Generic.List<EvnoTec.ZaldeLix.DatabaseServices.Entity> entities = HostEntities.Of(document);
        HostPlotManager plot = HostPlotManager.Instance;
        ZcPlPlotProgress* progress = (ZcPlPlotProgress*)NativeHeap.Alloc(new object(), 8);
        ZcPlPlotInfo* plotInfo = ZcPlPlotInfo.Create(new HostPlotInfo { LayoutName = "Model", DeviceName = "plt" });
        ZcPlPlotPageInfo* pageInfo = ZcPlPlotPageInfo.Create(new HostPlotPageInfo { EntityCount = entities.Count });
        string work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zcplot-" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(work);
        try
        {
            plot.OnBeginPlot(progress, EvnoTec.ZaldeLix.PlottingServices.PlotType.Plot);
            plot.OnBeginDocument(plotInfo, document.FileName, 1, true, fileName);
            plot.OnBeginPage(pageInfo, plotInfo, true);
            System.IO.File.Copy(HostPublisher.Instance.PlotSheet(work, 0, sheet, entities, false), fileName, true);
            plot.OnEndPage(ZcPlPlotProgress.SheetCancelStatus.kSheetContinue);
            plot.OnEndDocument(ZcPlPlotProgress.PlotCancelStatus.kPlotContinue);
            plot.OnEndPlot(ZcPlPlotProgress.PlotCancelStatus.kPlotContinue);
        }
        finally
        {
            System.IO.Directory.Delete(work, true);
            NativeHeap.Free(pageInfo);
            NativeHeap.Free(plotInfo);
            NativeHeap.Free(progress);
        }
    }

    /// <summary>
    /// Transmits the active drawing: lists it and the source files of its data links (as their
    /// adapters give them for a transmittal) and copies them into the folder typed. Data extraction
    /// is told the files first; each drawing is then read from its file, its outdated extraction
    /// tables are updated (per its DxEval bits) and the copy is written; last, data extraction has
    /// the copied .dxe files name the copies (each copied file's old path, with the subfolder "").
    /// </summary>
    private static void ETransmit()
    {
        HostDocument document = HostDocumentManager.Instance.Active;
        string folder = Ask("Transmittal folder: ");
        if (document == null || string.IsNullOrEmpty(folder))
        {
            return;
        }
        System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
        files.Add(System.IO.Path.GetFullPath(document.FileName));
        foreach (EvnoTec.ZaldeLix.DatabaseServices.DBObject obj in document.Database.Objects())
        {
            EvnoTec.ZaldeLix.DatabaseServices.DataLink link = obj as EvnoTec.ZaldeLix.DatabaseServices.DataLink;
            if (link == null || link.IsErased)
            {
                continue;
            }
            try
            {
                foreach (object file in link.GetSourceFiles(EvnoTec.ZaldeLix.DatabaseServices.DataLinkGetSourceContext.eEtransmit))
                {
                    if (file != null && !files.Contains((string)file))
                    {
                        files.Add((string)file);
                    }
                }
            }
            catch (EvnoTec.ZaldeLix.DatabaseServices.DataAdapterSourceFilesException e)
            {
                HostCommandLine.Write("\nMissing source of data link \"" + link.Name + "\": " + e.ErrorStatus);
            }
            catch (EvnoTec.ZaldeLix.Runtime.Exception e)
            {
                HostCommandLine.Write("\nCannot list the sources of data link \"" + link.Name + "\": " + e.ErrorStatus);
            }
        }
        System.IO.Directory.CreateDirectory(folder.Trim('"'));
        EvnoTec.ZaldeLix.DataExtraction.DxNotificationManager extraction = EvnoTec.ZaldeLix.DataExtraction.DxNotificationManager.GetNotificationManager();
        extraction.SetEtransmitFiles(files);
        System.Collections.Generic.Dictionary<string, string> copied = new System.Collections.Generic.Dictionary<string, string>();
        foreach (string file in files)
        {
            HostCommandLine.Write("\nTransmitting " + file);
            string target = System.IO.Path.Combine(folder.Trim('"'), System.IO.Path.GetFileName(file));
            if (string.Equals(System.IO.Path.GetExtension(file), ".dwg", StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(file))
            {
                using (EvnoTec.ZaldeLix.DatabaseServices.Database copy = HostDrawingFile.Read(file))
                {
                    extraction.UpdateTransmittedDwgDxTables(copy);
                    HostDrawingFile.Write(copy, target);
                }
            }
            else if (System.IO.File.Exists(file))
            {
                System.IO.File.Copy(file, target, true);
            }
            if (System.IO.File.Exists(file))
            {
                copied[file] = "";
            }
        }
        try
        {
            EvnoTec.ZaldeLix.DataExtraction.DxUtil.AdjustDxFileReference(folder.Trim('"'), copied);
        }
        catch (System.Collections.Generic.KeyNotFoundException e)
        {
            HostCommandLine.Write("\nCannot repoint the transmitted data extraction files: " + e.Message);
        }
    }

    /// <summary>
    /// The Options dialog's Profiles tab: make a profile current, reset it or save it, until eXit.
    /// </summary>
    private static void Options()
    {
        HostRibbonUpdata.OptionsDialogOpening(new System.Collections.Generic.List<string> { "Profiles" });
        HostApplication.RunModal(() =>
        {
            while (true)
            {
                string option = Ask("Profiles [Current/Reset/Save/eXit] <eXit>: ");
                if (string.IsNullOrEmpty(option) || option == "^C" || "EXIT".StartsWith(option.ToUpperInvariant(), StringComparison.Ordinal) || option.ToUpperInvariant() == "X")
                {
                    return;
                }
                string keyword = option.ToUpperInvariant();
                string profile = Ask("Profile name <" + HostProfiles.Current + ">: ");
                if (profile == null)
                {
                    return;
                }
                profile = profile.Length == 0 ? HostProfiles.Current : profile;
                if ("CURRENT".StartsWith(keyword, StringComparison.Ordinal))
                {
                    HostProfiles.SetCurrent(profile);
                }
                else if ("RESET".StartsWith(keyword, StringComparison.Ordinal))
                {
                    HostProfiles.Reset(profile);
                }
                else if ("SAVE".StartsWith(keyword, StringComparison.Ordinal))
                {
                    HostProfiles.Save(profile);
                }
                else
                {
                    HostCommandLine.Write("Invalid option keyword.\n");
                }
            }
        });
    }

    /// <summary>
    /// The data extraction wizard: the stand-in has no wizard pages, so it raises the extraction's
    /// begin and end notifications around nothing.
    /// </summary>
    private static void DataExtraction()
    {
        HostApplication.OnBeginExtraction();
        HostApplication.OnEndExtraction();
    }

    private static void DoubleClick()
    {
        string text = Ask("Double-click point: ");
        EvnoTec.ZaldeLix.Geometry.Point3d point;
        if (text == null || !HostEditor.TryParsePoint(text.Trim(), out point))
        {
            HostCommandLine.Write("Invalid point.");
            return;
        }
        HostApplication.OnBeginDoubleClick(point);
    }

    private static void RefEdit()
    {
        string block = Ask("Block name: ");
        if (string.IsNullOrEmpty(block))
        {
            return;
        }
        if (HostDocumentManager.Instance.Active == null || HostDocumentManager.Instance.Active.Database.FindBlock(block) == null)
        {
            HostCommandLine.Write("Block \"" + block + "\" not found.");
        }
        else if (!HostLongTransactions.CheckOut(block))
        {
            HostCommandLine.Write("** A reference is already being edited **");
        }
    }

    private static void RefClose()
    {
        const string prompt = "Enter option [Save/Discard reference changes] <Save>: ";
        string option = Ask(prompt);
        while (option != null && option != "^C" && !"SAVE".StartsWith(option.ToUpperInvariant(), StringComparison.Ordinal) && !"DISCARD".StartsWith(option.ToUpperInvariant(), StringComparison.Ordinal))
        {
            HostCommandLine.Write("Invalid option keyword.\n");
            option = Ask(prompt);
        }
        if (option == null || option == "^C")
        {
            return;
        }
        bool save = option.Length == 0 || "SAVE".StartsWith(option.ToUpperInvariant(), StringComparison.Ordinal);
        if (!HostLongTransactions.Close(save))
        {
            HostCommandLine.Write("** No reference is being edited **");
        }
    }
}
