// Stand-in for the host CAD's own commands, in its command table from the start: NEW, OPEN, CLOSE,
// CLOSEALL, QSAVE, SAVEAS, ETRANSMIT (lists the drawing and the files its data links need, and copies
// them to a folder), OPTIONS (its Profiles tab, as a modal dialog on the command line), DATAEXTRACTION,
// DOUBLECLICK (a double-click in the drawing at the point typed), REFEDIT and REFCLOSE (editing a
// block in place, in a long transaction), and the block editor's commands (HostBlockEditor).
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
        Add(table, "ETRANSMIT", ETransmit);
        Add(table, "OPTIONS", Options);
        Add(table, "DATAEXTRACTION", DataExtraction);
        Add(table, "DOUBLECLICK", DoubleClick);
        Add(table, "REFEDIT", RefEdit);
        Add(table, "REFCLOSE", RefClose);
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

    private static void New()
    {
        string template = Ask("Template file name <none>: ");
        if (template != null && HostDocumentManager.Instance.New(template.Trim('"')) == null)
        {
            HostCommandLine.Write("Cannot find the template file \"" + template + "\".");
        }
    }

    private static void Open()
    {
        string fileName = Ask("File name: ");
        if (!string.IsNullOrEmpty(fileName) && HostDocumentManager.Instance.Open(fileName.Trim('"')) == null)
        {
            HostCommandLine.Write("Cannot find the drawing file \"" + fileName + "\".");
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
    /// Saves the active drawing to its file; the drawing is then unmodified (DBMOD 0).
    /// </summary>
    private static void QSave()
    {
        HostDocument document = HostDocumentManager.Instance.Active;
        if (document != null)
        {
            HostDocumentManager.Instance.Save(document, null);
            HostSystemVariables.Set("DBMOD", (short)0);
        }
    }

    /// <summary>
    /// Saves the active drawing to the file typed, which the document then names.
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
        HostSystemVariables.Set("DBMOD", (short)0);
    }

    /// <summary>
    /// Transmits the active drawing: lists it and the source files of its data links (as their
    /// adapters give them for a transmittal) and copies them into the folder typed.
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
        foreach (string file in files)
        {
            HostCommandLine.Write("\nTransmitting " + file);
            if (System.IO.File.Exists(file))
            {
                System.IO.File.Copy(file, System.IO.Path.Combine(folder.Trim('"'), System.IO.Path.GetFileName(file)), true);
            }
        }
    }

    /// <summary>
    /// The Options dialog's Profiles tab: make a profile current, reset it or save it, until eXit.
    /// </summary>
    private static void Options()
    {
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
        if (!HostLongTransactions.CheckOut(block))
        {
            HostCommandLine.Write("** A reference is already being edited **");
        }
    }

    private static void RefClose()
    {
        string option = Ask("Enter option [Save/Discard reference changes] <Save>: ");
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
