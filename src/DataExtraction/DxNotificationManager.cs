/*
 * Watches drawing commands and publish events to find data extraction tables that are out of date,
 * and refreshes them either automatically or after asking the user. A table counts as out of date
 * when a drawing listed in its extraction settings file was written after the time stored for it.
 * A single shared instance hooks each document's CommandWillStart and CommandEnded events. Before
 * Save, Qsave, SaveAs or Plot, it reads the database's DxEval bit flags, collects table handles
 * with GetUpdateTableHandles and refreshes them with UpdateTables, recording each refreshed table
 * in m_updateTableIds. When the save ends, the recorded tables' settings files get their stored
 * drawing write times moved forward and are written again. The publish handlers build a skip
 * table, shared through the DSD private section, and SetEtransmitFiles precomputes per-file
 * handles that UpdateTransmittedDwgDxTables applies later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Publishing;
using EvnoTec.ZaldeLix.PlottingServices;
using Application = EvnoTec.ZaldeLix.ApplicationServices.Core.Application;


namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// Meant to exist as one instance, created lazily by GetNotificationManager; the protected
    /// constructor hooks application-wide document events, so each extra instance would hook them
    /// again.
    /// </summary>
    public class DxNotificationManager
    {
        //Notification options for opening, saving, eTransmitting, and plotting.
        enum DxEval
        {
            /// <summary>
            /// Values are bit flags read from Database.DxEval and tested with &amp;, so several can
            /// be set together; for example 0x22 means Save plus SaveAutoUpdate, and the save path
            /// then takes the automatic branch.
            /// </summary>
            NoNotification = 0,
            Open = 0x1,
            Save = 0x2,
            Plot = 0x4,
            Publish = 0x8,
            Etransmit = 0x10,
            SaveAutoUpdate = 0x20,
            PlotAutoUpdate = 0x40,
            PublishAutoUpdate = 0x80,
            EtransmitAutoUpdate = 0x100,
        }

        /// <summary>
        /// Sole instance, created on the first GetNotificationManager call and returned on every
        /// later one.
        /// </summary>
        static DxNotificationManager m_instance;
        /// <summary>
        /// A document's presence as a key means its command events are already hooked; AddDocument
        /// and DocumentCreated check it to avoid hooking twice, and DocumentToBeDestroyed unhooks
        /// the document and removes it.
        /// </summary>
        Dictionary<Document, String> m_doclist; //manages doc and file name pair
        /// <summary>
        /// Tables refreshed or tagged during the current save, filled by UpdateTable and
        /// SaveButNothingChanged and read by Document_CommandEnded to fix up their settings files
        /// afterwards; duplicates are never added.
        /// </summary>
        List<ObjectId> m_updateTableIds;
        /// <summary>
        /// True from the start of a save command until its CommandEnded handler runs, so the
        /// post-save work happens once per save.
        /// </summary>
        Boolean m_dxesave;
        /// <summary>
        /// Set only while CheckAndUpdate runs for a sheet being published.
        /// </summary>
        Boolean m_bIsPublishingSheet;
        /// <summary>
        /// True once the six publisher handlers are attached; guards against attaching or detaching
        /// them twice, and IsUpdateNeeded also reads it.
        /// </summary>
        Boolean m_bPublishEventsRegistered;
        /// <summary>
        /// True between the start and the end of publishing; Publish_BeginPublishingSheet does
        /// nothing while it is false.
        /// </summary>
        Boolean m_bIsPublishActive;
        /// <summary>
        /// Maps a lower-cased drawing name to one or more extraction file paths joined by '*';
        /// during background publishing, tables using those files are not refreshed in that
        /// drawing.
        /// </summary>
        Hashtable m_htPublishSkipDxUpdate;
        /// <summary>
        /// Set when the user picks update-all in the outdated dialog, so later tables in the same
        /// scan are added without asking; reset before and after each scan.
        /// </summary>
        Boolean m_updateAll;
        /// <summary>
        /// Maps a lower-cased drawing path to the table handles found by SetEtransmitFiles; handles
        /// are kept because the database used to find them is disposed before
        /// UpdateTransmittedDwgDxTables looks them up again.
        /// </summary>
        Dictionary<string, List<Handle>> m_fileTableHds;
        /// <summary>
        /// Set when a save starts with DBMOD at 0, telling the CommandEnded handler to run
        /// UpdateAtSaveButNothingChanged.
        /// </summary>
        Boolean m_saveButNothingChanged;
        /// <summary>
        /// Copied once from Application.IsInBackgroundMode at construction; selects the
        /// background-publishing paths in GetUpdateTableHandles and Publish_AboutToBeginPublishing.
        /// </summary>
        Boolean m_bIsInBackgroundMode;

        /// <summary>
        /// Hooks document creation and destruction for the whole session; per-document command
        /// hooks are added later by AddDocument or DocumentCreated.
        /// </summary>
        protected DxNotificationManager()
        {
            m_doclist = new Dictionary<Document, string>();
            m_updateTableIds = new List<ObjectId>();
            m_htPublishSkipDxUpdate = new Hashtable();

            m_fileTableHds = new Dictionary<string, List<Handle>>();

            // capture the document created event    
            Application.DocumentManager.DocumentCreated += new EvnoTec.ZaldeLix.ApplicationServices.DocumentCollectionEventHandler(DocumentManager_DocumentCreated);
            Application.DocumentManager.DocumentToBeDestroyed += new EvnoTec.ZaldeLix.ApplicationServices.DocumentCollectionEventHandler(DocumentManager_DocumentToBeDestroyed);

            // In background mode the publisher handlers are attached at once; otherwise attaching
            // waits for the first AddDocument or DocumentCreated call.
            m_bIsInBackgroundMode = Application.IsInBackgroundMode;
            if (m_bIsInBackgroundMode)
            {
                InitializePublishReactors();
            }            
        }

        /// <summary>
        /// Hooks a document's command events without the table check and without the on-open scan
        /// that DocumentCreated performs; repeated calls for the same document do nothing.
        /// </summary>
        public void AddDocument(Document doc)
        {
            if(!m_doclist.ContainsKey(doc))
            {
                InitializePublishReactors();
                // capture the event
                doc.CommandWillStart += new EvnoTec.ZaldeLix.ApplicationServices.CommandEventHandler(Document_CommandWillStart);
                doc.CommandEnded += new EvnoTec.ZaldeLix.ApplicationServices.CommandEventHandler(Document_CommandEnded);                
                
                // The document name is stored as the value, but all lookups here use only the key.
                m_doclist.Add(doc, doc.Name);
            }
        }

        /// <summary>
        /// Runs before each command and acts only on save and plot commands, matched by global name
        /// while ignoring case; updates happen before the command runs, so the command then saves
        /// or plots the refreshed tables.
        /// </summary>
        private void Document_CommandWillStart(object sender, CommandEventArgs e)
        {
            // Runtime exceptions thrown by any step end the handling silently; other exception
            // types are not caught here.
            try
            {
                if ((0 == string.Compare(e.GlobalCommandName, "Save", true))
                 || (0 == string.Compare(e.GlobalCommandName, "Qsave", true))
                 || (0 == string.Compare(e.GlobalCommandName, "SaveAs", true)))
                {
                    Database db = ((Document)sender ).Database;
                    DxEval dxEval = (DxNotificationManager.DxEval)db.DxEval;

                    // Clears the tables from any earlier save, so Document_CommandEnded touches
                    // only tables handled by this one, and resets update-all so a choice from an
                    // earlier scan does not carry over.
                    m_updateTableIds.Clear();
                    ResetNotificationSettings();

                    // Tells Document_CommandEnded that this save was seen here.
                    m_dxesave = true;

                    //
                    // If DBMOD == 0, then no changes have been made to the drawing.  
                    // Therefore, we tell the user that no changes have been made to the additional DXE files.
                    //
                    if( 0 == (Int16)Application.GetSystemVariable("DBMOD"))
                    {
                        // No table is refreshed in this case; instead, tables whose settings carry
                        // a tagged time for the drawing being saved are collected, to be fixed up
                        // once the save ends.
                        SaveButNothingChanged(db);
                        m_saveButNothingChanged = true;
                    }
                    else if ((dxEval & DxNotificationManager.DxEval.SaveAutoUpdate) != 0)
                    {
                        // SaveAutoUpdate is tested before Save, so when both flags are set every
                        // outdated table is refreshed without a dialog.
                        CheckAndUpdate(db, true); 
                    }
                    else if ((dxEval & DxNotificationManager.DxEval.Save) != 0)
                    {
                        CheckAndUpdate(db, false);
                    }

                    // Reset again so an update-all answer does not leak into the next scan.
                    ResetNotificationSettings();

                }
                else if (0 == string.Compare(e.GlobalCommandName, "Plot", true))
                {
                    Database db = ((Document)sender).Database;
                    DxEval dxEval = (DxNotificationManager.DxEval)db.DxEval;
                    
                    m_updateTableIds.Clear();
                    ResetNotificationSettings();

                    // Same precedence as for saving: PlotAutoUpdate wins over Plot, and with
                    // neither flag set nothing is scanned.
                    if ((dxEval & DxNotificationManager.DxEval.PlotAutoUpdate) != 0)
                    {
                        CheckAndUpdate(db, true);
                    }
                    else if ((dxEval & DxNotificationManager.DxEval.Plot) != 0)
                    {
                        CheckAndUpdate(db, false);
                    }

                    ResetNotificationSettings();
                }
                else if (0 == string.Compare(e.GlobalCommandName, "Etransmit", true))
                {
                    DxEval dxEval = (DxNotificationManager.DxEval)((Document)sender).Database.DxEval;

                    // For eTransmit only the per-save state is cleared; the scan of the files to
                    // transmit is done in SetEtransmitFiles.
                    m_updateTableIds.Clear();
                    ResetNotificationSettings();
                }
            }
            catch (EvnoTec.ZaldeLix.Runtime.Exception ) 
            {
                //ignored
            }
         }

        static DxNotificationManager()
        {
        }

        /// <summary>
        /// Creates the instance on first use, which also hooks the document events, and returns
        /// that same instance on every later call.
        /// </summary>
        public static DxNotificationManager GetNotificationManager()
        {
            if(null == m_instance)
            {
                m_instance = new DxNotificationManager();
            }

            return m_instance;
        }


        /// <summary>
        /// After a save command finishes, moves forward the stored write times of the drawings
        /// listed in each refreshed table's settings file, then writes the settings file again;
        /// running after the save means the drawing's new time on disk is the one recorded.
        /// </summary>
        private void Document_CommandEnded(object sender, CommandEventArgs e)
        {
            try
            {
                if ((0 == string.Compare(e.GlobalCommandName, "Save", true))
                 || (0 == string.Compare(e.GlobalCommandName, "Qsave", true))
                 || (0 == string.Compare(e.GlobalCommandName, "SaveAs", true)))
                {
                    // Runs only if CommandWillStart saw this save; the flag is cleared first, so a
                    // second CommandEnded does no work.
                    if(m_dxesave)
                    {
                        m_dxesave = false;

                        // Here, we finally udpate DXE time stamps if DBMOD == 0.
                        if (m_saveButNothingChanged)
                        {
                            m_saveButNothingChanged = false;
                            // This runs before the loop below, which then walks the same
                            // m_updateTableIds list again.
                            UpdateAtSaveButNothingChanged();
                        }

                        foreach(ObjectId refId in m_updateTableIds)
                        {
                            // Reloads the settings from the table's extraction file; a table whose
                            // file is missing or fails to load is skipped.
                            IDxExtractionSettings idxs = GetDxeFileFromObjectId(refId);
                            if (null != idxs)
                            {
                                IDxFolder[] folders = idxs.DrawingDataExtractor.Settings.DrawingList.Folders;

                                for(int ii = 0; ii<folders.Length; ii++)
                                {                                   
                                    foreach(IDxFileReference refDwg in folders[ii].SelectedFiles)
                                    {
                                        // Relative references are resolved against the directory
                                        // that holds the settings file.
                                        String refFileName = refDwg.Resolve(System.IO.Path.GetDirectoryName(idxs.Filename));
                                        if ((null != refFileName) && (refFileName.Length > 0))
                                        {
                                            FileInfo fi = new FileInfo(refFileName);
                                            if (fi.Exists)
                                            {
                                                DateTime dtDwgLastWriteTime = (DateTime)refDwg.LastWriteTime;

                                                // A stored time only ever moves forward; for
                                                // example, a stored 10:00 with the file now written
                                                // at 10:05 becomes 10:05, while an older file time
                                                // leaves the stored time unchanged.
                                                if (fi.LastWriteTimeUtc > dtDwgLastWriteTime)
                                                {
                                                    DateTime dtDwgFileLastWriteTime = fi.LastWriteTimeUtc;
                                                    refDwg.LastWriteTime = dtDwgFileLastWriteTime;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Drawings listed one by one, unlike the folder selections above,
                                // get the same forward-only time update.
                                IDxFileReference[] files = idxs.DrawingDataExtractor.Settings.DrawingList.Files;

                                for (int ii = 0; ii < files.Length; ii++)
                                {
                                    IDxFileReference refFile = files[ii];
                                    String refFileName = refFile.Resolve(System.IO.Path.GetDirectoryName(idxs.Filename));
                                    if ((null != refFileName) && (refFileName.Length > 0))
                                    {
                                        FileInfo fi = new FileInfo(refFileName);
                                        if (fi.Exists)
                                        {
                                            DateTime dtDwgLastWriteTime = (DateTime)refFile.LastWriteTime;
                                            if (fi.LastWriteTimeUtc > dtDwgLastWriteTime)
                                            {
                                                DateTime dtDwgFileLastWriteTime = fi.LastWriteTimeUtc;
                                                refFile.LastWriteTime = dtDwgFileLastWriteTime;
                                            }
                                        }
                                    }
                                }

                                // Here, save DXE again after update the last write times of drawing and folder
                                // This function should be called after DBMOD == 0 since this function eventually
                                // increases DBMOD because it opens the DXE file as database and make DBMOD increase.
                                SaveDxe(idxs);
                                
                            }
                        }
                    }
                }
            }
            catch (EvnoTec.ZaldeLix.Runtime.Exception )
            {
                //ignored
            }
        }

        /// <summary>
        /// Scans the database for outdated extraction tables and refreshes them; with bAuto true
        /// every outdated table is refreshed, otherwise the user is asked per table unless
        /// update-all or background publishing applies.
        /// </summary>
        public void CheckAndUpdate(Database db, Boolean bAuto)
        {
            List<Handle> tblHds = GetUpdateTableHandles(db, bAuto);
            UpdateTables(db, tblHds);
        }

        /// <summary>
        /// Delegates to the database wrapper, which is disposed as soon as the ids are returned.
        /// </summary>
        ObjectIdCollection GetDxTableIds(Database db, [MarshalAs(UnmanagedType.U1)] bool getAll)
        {
            using (DatabaseWrapper dwb = new DatabaseWrapper(db))
            {
                return dwb.GetDxTableIds(getAll);
            }
        }

        /// <summary>
        /// Shorthand for getAll true; IsHavingDxRecord is the only caller here that passes false.
        /// </summary>
        ObjectIdCollection GetDxTableIds(Database db)
        {
            return GetDxTableIds(db, true);
        }

        /// <summary>
        /// Refreshes one table by finding its first cell linked through the data extraction adapter
        /// and updating that cell's data link from its source, then records the table id in
        /// m_updateTableIds.
        /// </summary>
        void UpdateTable(Database db, ObjectId idTable)
        {
            Transaction transaction = null;
            try
            {
                // A null database is reported as a runtime exception with WrongDatabase.
                if(null == db)
                {
                    throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.WrongDatabase);
                }

                Table    tbl = null;

                transaction = db.TransactionManager.StartOpenCloseTransaction();

                // re and ce stay -1 unless a matching cell is found, which is how the step below
                // decides whether to update anything.
                int re=-1, ce=-1 , n;
                try
                {
                    object m_obj;
                    tbl = (Table)transaction.GetObject(idTable, OpenMode.ForWrite );
                    Cell cl;
                    // Scans row by row; on a match, m and n are set to their counts so both loops
                    // end after the first hit. For example, in a 4x3 table whose adapter link sits
                    // at row 1, column 2, re becomes 1, ce becomes 2, and no later cell is read.
                    for (n = 0; n < tbl.Rows.Count ; n++)
                    {
                        for (int m = 0; m < tbl.Columns.Count ; m++)
                        {
                            cl = tbl.Cells[n, m];
                            if (cl.IsLinked == true)
                            {
                                ObjectId dId = (ObjectId)cl.DataLink;
                                if (!dId.IsNull)
                                {
                                    m_obj = transaction.GetObject(dId, EvnoTec.ZaldeLix.DatabaseServices.OpenMode.ForRead);

                                    // Only links whose adapter id equals the data extraction
                                    // adapter count, and the type test is exact, so a subclass of
                                    // DataLink does not match.
                                    if ((m_obj.GetType() == typeof(DataLink)) && (((DataLink)m_obj).DataAdapterId == "EvnoTec.ZaldeLix.DataExtraction.DxDataLinkAdapter" ))
                                    {                                        
                                        ce = m;
                                        re = n;
                                        m = tbl.Columns.Count;
                                        n = tbl.Rows.Count;
                                    }
                                }
                            }
                        }
                    }

                    if (re != -1)
                    {
                        // Table regeneration is suppressed during the link update and switched
                        // back on right after it.
                        tbl.SuppressRegenerateTable(true);
                        tbl.Cells[re, ce].UpdateDataLink(UpdateDirection.SourceToData, UpdateOption.None);
                        tbl.SuppressRegenerateTable(false);
                    }
                }
                finally
                {
                    if(null != tbl)
                    {
                        // The table is disposed in every case, including when the scan or the
                        // update throws.
                        tbl.Dispose();
                        tbl = null;
                    }
                }

                // Save the transaction
                transaction.Commit();

                // A table is recorded whenever the transaction commits, even if no matching cell
                // was found; duplicates are not added.
                if (!m_updateTableIds.Contains(idTable))
                {
                    m_updateTableIds.Add(idTable);
                }
            }
            finally
            {
                if (null != transaction)
                {
                    transaction.Dispose();
                    transaction = null;
                }
            }
        }

        /// <summary>
        /// Collects handles of outdated extraction tables, choosing per table by bAuto, by the
        /// background-publish skip entries, by update-all, or by asking the user; a cancel in the
        /// dialog stops the scan but keeps the tables already chosen.
        /// </summary>
        private List<Handle> GetUpdateTableHandles(Database db, [MarshalAs(UnmanagedType.U1)] bool bAuto)
        {
            if (null == db)
            {
                throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.WrongDatabase);
            }

            ObjectIdCollection objids = GetDxTableIds(db);

            String filenameTemp;
            ObjectIdCollection matchedHds = new ObjectIdCollection();
            foreach (ObjectId refId in objids)
            {
                filenameTemp = (new DxTableWrapper2(refId)).GetExtractionFilename();
                // A table is ignored when its extraction file name is empty or the file is
                // missing, and also when its settings file cannot be loaded.
                if ((null != filenameTemp) && filenameTemp != "" &&
                    System.IO.File.Exists(filenameTemp))
                {
                    IDxExtractionSettings idxs = null;
                    try
                    {
                        idxs = DxExtractionSettings.FromFile(filenameTemp);
                    }
                    catch (System.Exception )
                    {
                        continue;
                    }

                    if (IsUpdateNeeded(idxs))
                    {
                        // Automatic mode takes every outdated table without further checks.
                        if (bAuto)
                        {
                            matchedHds.Add(refId);
                            continue;
                        }

                        //
                        // Here, the codes below are for Publish command
                        //
                        if (m_bIsInBackgroundMode) //Publishing is happening
                        {
                            // During background publishing, a drawing without PublishAutoUpdate
                            // still refreshes every outdated table; with that flag, tables whose
                            // file appears in this drawing's skip entry are left out.
                            if ((db.DxEval & (int)DxEval.PublishAutoUpdate) != 0)
                            {
                                //
                                // Here, we check if dwg file is shief of sheet set that used to 
                                // resolve database so that it can retrieve DxEval property from 
                                // that shief.
                                //
                                string filename = DxUtil.GetDatabaseFilename(db);
                                // Keys are lower-cased drawing names, but each listed extraction
                                // path is compared with filenameTemp case-sensitively; for
                                // example, an entry 'a.dxe*b.dxe' skips a table using b.dxe and
                                // keeps one using c.dxe.
                                if (m_htPublishSkipDxUpdate.Contains(filename.ToLower()))
                                {
                                    //ignore updating table here
                                    string filenameList = (string)m_htPublishSkipDxUpdate[filename.ToLower()];
                                    char[] splitter = { '*' };
                                    string[] filenames = filenameList.Split(splitter);
                                    bool hasSame = false;
                                    foreach(string name in filenames)
                                    {
                                        if (name == filenameTemp)
                                        {
                                            hasSame = true;
                                        }
                                    }

                                    if (!hasSame)
                                        matchedHds.Add(refId);
                                }
                                else
                                {
                                    matchedHds.Add(refId);  
                                }
                            }
                            else
                            {
                                matchedHds.Add(refId);
                            }
                        }
                        else if (m_updateAll)
                        {
                            // Once update-all has been chosen earlier in this scan, every later
                            // outdated table is taken without asking; otherwise ShowOutdatedDialog
                            // adds the table on update or update-all, and returns false on cancel,
                            // which breaks out of the scan.
                            matchedHds.Add(refId);
                        }
                        else if (!ShowOutdatedDialog(idxs, matchedHds, refId))
                            break;
                    }
                }
            }

            // ObjectIds are turned into handles so callers can look the tables up again in the
            // database they later pass to UpdateTables.
            List<Handle> retval = new List<Handle>();
            foreach (ObjectId refId in matchedHds)
            {
                Handle hd = (Handle)refId.Handle;
                retval.Add(hd);
            }

            return retval;
        }

        /// <summary>
        /// Loads the settings file for one table, returning null when the name is empty, the file
        /// does not exist, or loading throws.
        /// </summary>
        IDxExtractionSettings GetDxeFileFromObjectId(ObjectId refId)
        {
            String filenameTemp;

            filenameTemp = new DxTableWrapper2(refId).GetExtractionFilename();
            if (    (null != filenameTemp) && 
                    (System.IO.File.Exists(filenameTemp))   &&
                    (filenameTemp != ""))
            {
                try
                {
                    return DxExtractionSettings.FromFile(filenameTemp);
                }
                catch (System.Exception )
                {
                    //ignored
                }
            }

            return null;
        }

        /// <summary>
        /// True when the getAll-false query returns at least one table; DocumentCreated hooks only
        /// documents for which this holds.
        /// </summary>
        Boolean IsHavingDxRecord(Database db)
        {
            if(0 == GetDxTableIds(db, false).Count)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Decides whether a settings file's tables are outdated: true as soon as any listed
        /// drawing or xref on disk is newer than the time stored for it, and otherwise true when an
        /// open document meets the checks further below.
        /// </summary>
        Boolean IsUpdateNeeded(IDxExtractionSettings es)
        {
            if(null == es)
            {
                // A null settings object throws ArgumentNullException instead of returning false.
                throw new System.ArgumentNullException("IExtractionSettings is null");
            }

            List<IDxFileReference> refFileNames = es.DrawingDataExtractor.Settings.DrawingList.GetAllFiles(System.IO.Path.GetDirectoryName(es.Filename));
            string filename;
            
            //find first modified drawing
            List<string> resolvedNames = new List<string>();
            foreach (IDxFileReference refName in refFileNames)
            {
                filename = refName.Resolve(System.IO.Path.GetDirectoryName(es.Filename));
                if (null != filename && 0 != filename.Length)
                {
                    FileInfo fi = new FileInfo(filename);
                    if (fi.Exists)
                    {
                        resolvedNames.Add(filename);

                        DateTime fileWriteTime = (DateTime)refName.LastWriteTime;
                        // Only a strictly newer file counts; for example, with a stored 09:00, a
                        // file written at 09:00 keeps the scan going, while one written at 09:01
                        // returns true at once.
                        if (fi.LastWriteTimeUtc > fileWriteTime)
                        {
                            // name match, modified time mismatch, output the result
                            return true;
                        }
                    }
                }
            }

            // Xref files get the same comparison, and unresolved names are skipped.
            IDxFileReference[] refXrefList = es.DrawingDataExtractor.Settings.DrawingList.XrefFiles;
            string resolve_filepath;
            for (int ii = 0; ii < refXrefList.GetLength(0); ii++)
            {
                IDxFileReference refXref = refXrefList[ii];
                resolve_filepath = refXrefList[ii].Resolve(System.IO.Path.GetDirectoryName(es.Filename));
                if (null == resolve_filepath || 0 == resolve_filepath.Length)
                {
                    continue;
                }
                FileInfo fi = new FileInfo(resolve_filepath);
                if (fi.Exists)
                {
                    // name match, modified time mismatch, output the result
                    resolvedNames.Add(resolve_filepath);

                    DateTime fileWriteTime = (DateTime)refXref.LastWriteTime;
                    if (fi.LastWriteTimeUtc > fileWriteTime)
                    {
                        return true;
                    }                    
                }

            }

            Boolean usedsets;
            usedsets = false;
            Database db;
            Database prevWorking;
            // The working database is switched below to read DBMOD for each open document, and
            // restored at the end.
            prevWorking = HostApplicationServices.WorkingDatabase;
            foreach (Document doc in Application.DocumentManager)
            {
                // Documents without an in-memory database are skipped; at the first one that has
                // one, the result is true right away whenever the publisher handlers are
                // registered.
                db = DatabaseWrapper.GetInMemoryDatabase(doc.Name);
                if (null == db)
                {
                    continue;
                }
                else if (m_bPublishEventsRegistered)
                {
                    usedsets = true;
                    break;
                }

                // DBMOD is read after making this database the working one, and any nonzero value
                // makes the result true.
                HostApplicationServices.WorkingDatabase = db;
                if (0 != (short)Application.GetSystemVariable("DBMOD"))
                {
                    usedsets = true;
                    break;
                }                
            }

            //
            // restore the previous working database.
            //
            if( null != prevWorking)
            {
                // Restored only if there was a working database before; the break statements above
                // only leave the loop, so they still reach this restore.
                HostApplicationServices.WorkingDatabase = prevWorking;
            }

            return usedsets;
        }

        /// <summary>
        /// Clears update-all; called before and after each scan so a choice made in one scan does
        /// not apply to another.
        /// </summary>
        void ResetNotificationSettings()
        {
            m_updateAll = false;
        }

        /// <summary>
        /// Tells the user that the extraction file's table is outdated, naming the file and its full
        /// path, and asks: update it (the table is added), update it and every later one (sets
        /// m_updateAll), skip it, or cancel, which ends the scan (false).
        /// </summary>
        Boolean ShowOutdatedDialog(IDxExtractionSettings es, ObjectIdCollection tblIds, ObjectId refId)
        {

            Dictionary<string, string> dictEntries1 = new Dictionary<string, string>();
            dictEntries1.Add("FullPathAndNameOfDXEFile", es.Filename);

            // Splits on both slash kinds and keeps the last part; for example, C:\data\parts.dxe
            // gives parts.dxe.
            char[] charSeparator ={ '\\', '/' };
            string[] tokens = es.Filename.Split(charSeparator);
            String fileName = tokens[tokens.Length - 1];
            dictEntries1.Add("DXEFileNameWithExtension", fileName);

            // The dialog is loaded by the DataExtraction.OutdatedTable id, with the two named
            // values above passed to it.
            EvnoTec.Windows.TaskDialog td = EvnoTec.Windows.TaskDialog.CreateFromFile(EvnoTec.ZaldeLix.Internal.ZcadTaskDialogs.Source(), "DataExtraction.OutdatedTable", dictEntries1);
            // When the dialog cannot be created, the result counts as skip, so the scan goes on
            // without adding this table.
            int result = null == td ? OutdatedDialog_Skip : td.Show(IntPtr.Zero);
            if (OutdatedDialog_UpdateAll == result)
            {
                m_updateAll = true;
            }
            if (OutdatedDialog_Update == result || OutdatedDialog_UpdateAll == result)
            {
                tblIds.Add(refId);
            }
            return OutdatedDialog_Update == result || OutdatedDialog_UpdateAll == result || OutdatedDialog_Skip == result;
        }

        /// <summary>
        /// Button result codes compared against the value the dialog returns.
        /// </summary>
        const int OutdatedDialog_Update = 1001;
        const int OutdatedDialog_UpdateAll = 1002;
        const int OutdatedDialog_Skip = 1003;

        /// <summary>
        /// Runs at the start of a save with DBMOD at 0. For each extraction table, it looks for
        /// entries naming the drawing being saved whose stored time equals that file's last access
        /// time, and records those tables for UpdateAtSaveButNothingChanged.
        /// </summary>
        void SaveButNothingChanged(Database db)
        {
            if ((null != db) && (null != m_updateTableIds))
            {
                ObjectIdCollection tblIds = GetDxTableIds(db);
                if (null != tblIds)
                {
                    m_updateTableIds.Clear();

                    // The saved drawing is identified by the working database's file name and
                    // compared with the resolved entries by full path.
                    FileInfo DwgSavedFile = new FileInfo(DxUtil.GetDatabaseFilename(HostApplicationServices.WorkingDatabase));
                    foreach (ObjectId refId in tblIds)
                    {
                        IDxExtractionSettings idxs = GetDxeFileFromObjectId(refId);
                        if (null != idxs)
                        {
                            IDxFolder[] folders = idxs.DrawingDataExtractor.Settings.DrawingList.Folders;
                            for (int ii = 0; ii < folders.Length; ii++)
                            {
                                foreach (IDxFileReference refDwg in folders[ii].SelectedFiles)
                                {
                                    String refFileName = refDwg.Resolve(System.IO.Path.GetDirectoryName(idxs.Filename));
                                    if ((null != refFileName) && (refFileName.Length > 0))
                                    {
                                        FileInfo fi = new FileInfo(refFileName);
                                        if (fi.Exists && (fi.FullName == DwgSavedFile.FullName))
                                        {
                                            DateTime lastwritetime = (DateTime)refDwg.LastWriteTime;
                                            if (fi.LastAccessTimeUtc == lastwritetime) //it's tag to be refreshed right away
                                            {
                                                if (!m_updateTableIds.Contains(refId))
                                                {
                                                    m_updateTableIds.Add(refId);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Individually listed drawings are checked the same way as the folder
                            // selections above.
                            IDxFileReference[] files = idxs.DrawingDataExtractor.Settings.DrawingList.Files;
                            for (int ii = 0; ii < files.Length; ii++)
                            {
                                IDxFileReference refFile = files[ii];
                                String refFileName = refFile.Resolve(System.IO.Path.GetDirectoryName(idxs.Filename));
                                if ((null != refFileName) && (refFileName.Length > 0))
                                {
                                    FileInfo fi = new FileInfo(refFileName);
                                    if (fi.Exists && (fi.FullName == DwgSavedFile.FullName))
                                    {
                                        DateTime lastwritetime = (DateTime)refFile.LastWriteTime;
                                        if (fi.LastAccessTimeUtc == lastwritetime) //it's tag to be refreshed right away
                                        {
                                            if (!m_updateTableIds.Contains(refId))
                                            {
                                                m_updateTableIds.Add(refId);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the settings back to their file, then restores the file's previous write time so
        /// the rewrite is not taken as a change; any failure, including the cast, is swallowed.
        /// </summary>
        void SaveDxe(IDxExtractionSettings es)
        {
            try
            {
                DxExtractionSettings settings = (DxExtractionSettings)es;

                // keep the time stamp of the DXE file itself
                FileInfo dxeFile = new FileInfo(es.Filename);
                DateTime dxeLastWriteTime = dxeFile.LastWriteTimeUtc;
                settings.Save(es.Filename);
                dxeFile.LastWriteTimeUtc = dxeLastWriteTime;
            }
            catch (System.Exception )
            {
                //ignored
            }
        }

        /// <summary>
        /// For the tables collected by SaveButNothingChanged, sets the stored time of the saved
        /// drawing's entries to that drawing's last access time, then writes each settings file
        /// again.
        /// </summary>
        void UpdateAtSaveButNothingChanged()
        {
            FileInfo DwgSavedFile = new FileInfo(DxUtil.GetDatabaseFilename(HostApplicationServices.WorkingDatabase));
            foreach(ObjectId refId in m_updateTableIds)
            {
                IDxExtractionSettings idxs= GetDxeFileFromObjectId(refId);
                if (null != idxs)
                {
                    IDxFolder[] folders = idxs.DrawingDataExtractor.Settings.DrawingList.Folders;
                    for(int ii = 0; ii<folders.Length; ii++)
                    {                                   
                        foreach(IDxFileReference refDwg in folders[ii].SelectedFiles)
                        {                                            
                            String refFileName = refDwg.Resolve(System.IO.Path.GetDirectoryName(idxs.Filename));
                            if ((null != refFileName) && (refFileName.Length > 0))
                            {
                                FileInfo fi = new FileInfo(refFileName);
                                if (fi.Exists && (fi.FullName == DwgSavedFile.FullName))
                                {
                                    refDwg.LastWriteTime = fi.LastAccessTimeUtc;
                                }
                            }
                        }
                    }

                    IDxFileReference[] files = idxs.DrawingDataExtractor.Settings.DrawingList.Files;
                    for (int ii = 0; ii < files.Length; ii++)
                    {
                        IDxFileReference refFile = files[ii];
                        String refFileName = refFile.Resolve(System.IO.Path.GetDirectoryName(idxs.Filename));
                        if ((null != refFileName) && (refFileName.Length > 0))
                        {
                            FileInfo fi = new FileInfo(refFileName);
                            if (fi.Exists && (fi.FullName == DwgSavedFile.FullName))
                            {
                                refFile.LastWriteTime = fi.LastAccessTimeUtc;
                            }
                        }
                    }

                    SaveDxe(idxs);
                }
            }
        }
        /**************************************************/
        private void InitializePublishReactors()
        {
            // Attaches the six publisher handlers once; if no publisher is available the flag
            // stays false, so a later call tries again.
            if (!m_bPublishEventsRegistered)
            {
                Publisher publisher;
                publisher = Application.Publisher;
                if (null != publisher)
                {
                    publisher.AboutToBeginBackgroundPublishing += new AboutToBeginBackgroundPublishingEventHandler(Publish_AboutToBeginBackgroundPublishing);
                    publisher.AboutToBeginPublishing += new AboutToBeginPublishingEventHandler(Publish_AboutToBeginPublishing);
                    publisher.BeginPublishingSheet += new BeginPublishingSheetEventHandler(Publish_BeginPublishingSheet);
                    publisher.AboutToEndPublishing += new AboutToEndPublishingEventHandler(Publish_AboutToEndPublishing);
                    publisher.EndPublish += new EndPublishEventHandler(Publish_EndPublish);
                    publisher.CancelledOrFailedPublishing += new CancelledOrFailedPublishingEventHandler(Publish_CancelledOrFailedPublishing);

                    m_bPublishEventsRegistered = true;
                }
            }
        }

        /// <summary>
        /// For a new document, attaches the publisher handlers if needed, then hooks command events
        /// and runs the open-time scan only when its database has extraction tables.
        /// </summary>
        private void DocumentManager_DocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
            InitializePublishReactors();

            if (!m_doclist.ContainsKey(e.Document) && IsHavingDxRecord(e.Document.Database))
            {
                e.Document.CommandWillStart += new EvnoTec.ZaldeLix.ApplicationServices.CommandEventHandler(Document_CommandWillStart);
                e.Document.CommandEnded += new EvnoTec.ZaldeLix.ApplicationServices.CommandEventHandler(Document_CommandEnded);
                // Initiate the update scan  
                OnDocumentOpen(e.Document);
                m_doclist.Add(e.Document, e.Document.Name );
            } 
        }

        /// <summary>
        /// When the closing document is the last one open (count one or less), the publisher
        /// handlers are detached; the document's command hooks are removed only if this manager
        /// added them.
        /// </summary>
        private void DocumentManager_DocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
            if( Application.DocumentManager.Count <= 1)
            {
                TerminatePublishReactors();
            }

            if (m_doclist.ContainsKey(e.Document))
            {
                // Removing with newly built delegates works because delegate equality compares the
                // target and the method.
                e.Document.CommandWillStart -= new EvnoTec.ZaldeLix.ApplicationServices.CommandEventHandler(Document_CommandWillStart);
                e.Document.CommandEnded -= new EvnoTec.ZaldeLix.ApplicationServices.CommandEventHandler(Document_CommandEnded);
                m_doclist.Remove(e.Document);
            }
        }

        /// <summary>
        /// Runs the interactive scan (bAuto false) only when the drawing's DxEval has the Open
        /// flag; runtime exceptions are swallowed.
        /// </summary>
        private void OnDocumentOpen(Document doc)
        {
            try
            {
                Database db = doc.Database;

                //
                // If the DxEval::OPEN is applied, it should show OutdatedDialog or do UpdateAll.
                //
                if( ( db.DxEval & (int)DxEval.Open ) != 0)
                { 
                    CheckAndUpdate(db, false);
                }
            }
            catch (EvnoTec.ZaldeLix.Runtime.Exception )
            {
                //ignored
            }
        }

        /// <summary>
        /// Detaches the same six handlers that InitializePublishReactors attached and clears the
        /// flag, so a later call can attach them again.
        /// </summary>
        private void TerminatePublishReactors()
        {
            // The handlers are detached only while they are attached.
            if (m_bPublishEventsRegistered)
            {
                Publisher publisher = Application.Publisher;
                if (null != publisher)
                {
                    publisher.AboutToBeginBackgroundPublishing -= new AboutToBeginBackgroundPublishingEventHandler(Publish_AboutToBeginBackgroundPublishing);
                    publisher.AboutToBeginPublishing -= new AboutToBeginPublishingEventHandler(Publish_AboutToBeginPublishing);
                    publisher.BeginPublishingSheet -= new BeginPublishingSheetEventHandler(Publish_BeginPublishingSheet);
                    publisher.AboutToEndPublishing -= new AboutToEndPublishingEventHandler(Publish_AboutToEndPublishing);
                    publisher.EndPublish -= new EndPublishEventHandler(Publish_EndPublish);
                    publisher.CancelledOrFailedPublishing -= new CancelledOrFailedPublishingEventHandler(Publish_CancelledOrFailedPublishing);

                    m_bPublishEventsRegistered = false;
                }
            }
        }
        
        /// <summary>
        /// Before a background publish starts, builds the skip table from the DSD and copies it
        /// into the DSD's 'Data Extraction' private section, where Publish_AboutToBeginPublishing
        /// reads it back in background mode.
        /// </summary>
        private void Publish_AboutToBeginBackgroundPublishing(object sender, AboutToBeginBackgroundPublishingEventArgs e)
        {
            OnBeginPublish(e.DsdData);

            //
            // Here, we should write down to persistent data of DSD before publish, because
            // if application decides to use batch publish application, it will run independently 
            // so that AboutToBeginPublishing will not be called.
            //
            if( m_htPublishSkipDxUpdate.Count > 0 )
            {
                IDictionaryEnumerator dizEn = m_htPublishSkipDxUpdate.GetEnumerator();
                Hashtable htWriteSkip = new Hashtable(m_htPublishSkipDxUpdate.Count);
                int jj = 0;
                while(dizEn.MoveNext())
                {
                    // Each entry becomes a key Skip(0), Skip(1) and so on, with the value
                    // 'drawing|paths'; for example, drawing c:\a.dwg with x.dxe becomes Skip(0) =
                    // c:\a.dwg|x.dxe.
                    htWriteSkip.Add(string.Format("Skip({0})", jj++), dizEn.Key.ToString() + "|" + dizEn.Value.ToString());
                }

                e.WritePrivateSection("Data Extraction",htWriteSkip.GetEnumerator() );
            }

        }

        /// <summary>
        /// In background mode, rebuilds the skip table from the DSD private section instead of
        /// computing it; otherwise computes it from the DSD entries.
        /// </summary>
        private void Publish_AboutToBeginPublishing(object sender, AboutToBeginPublishingEventArgs e)
        {
            if( m_bIsInBackgroundMode )
            {
                m_htPublishSkipDxUpdate.Clear();
                IDictionaryEnumerator dizEn = e.ReadPrivateSection("Data Extraction");
                while (dizEn.MoveNext())
                {
                    string[] args = ((string)dizEn.Value).Split(new char[] { '|' });
                    // Values that do not split into exactly two parts on '|' are dropped, so a
                    // name or path that itself contains '|' is not restored.
                    if (args.Length == 2)
                    {
                        m_htPublishSkipDxUpdate.Add(args[0], args[1]);
                    }
                }
                m_bIsPublishActive = true;
            }
            else
            {
                OnBeginPublish(e.DsdData);
            }
        }

        /// <summary>
        /// Marks publishing active. For each distinct existing sheet drawing whose flags are
        /// PublishAutoUpdate without Publish, it records at most one outdated extraction file in
        /// the skip table, under the entry's lower-cased drawing name.
        /// </summary>
        private void OnBeginPublish(DsdData dd)
        {
            m_bIsPublishActive = true;

            DsdEntryCollection dsds = dd.GetDsdEntryCollection();

            // Makes sure each original sheet drawing is opened and checked only once.
            Hashtable htMarked = new Hashtable(); //Have this for all files of the dsd.
            foreach(DsdEntry ent in dsds)
            {
                string filename = ent.OriginalSheetPath;
                
                // A sheet from no sheet set has no original path.
                if( String.IsNullOrEmpty(filename) || htMarked.Contains(filename) || !(new FileInfo(filename)).Exists )
                {
                    continue;
                }

                DatabaseWrapper dwb = null;
                try
                {
                    dwb = new DatabaseWrapper(filename);
                }
                catch (EvnoTec.ZaldeLix.Runtime.Exception )
                {
                    continue;
                }
                // The wrapper is disposed on every path past this point, including the continue
                // statements.
                using (dwb)
                {
                if(dwb.ErrorStatus != ErrorStatus.OK)
                {
                    continue;
                }
                else
                {
                    htMarked.Add(filename, true);
                }

                // Masks both publish flags and continues unless the result is exactly
                // PublishAutoUpdate; for example, DxEval 0x80 goes on, while 0x88 or 0x08 is
                // skipped.
                if((int)DxEval.PublishAutoUpdate != (dwb.db.DxEval & (int)(DxEval.PublishAutoUpdate | DxEval.Publish)))
                {
                    continue;
                }
                Hashtable htTblFilenames = new Hashtable();
                foreach (ObjectId id in GetDxTableIds(dwb.db))
                {
                    string tblFilename = (new DxTableWrapper2(id)).GetExtractionFilename();
                    if (null == tblFilename || tblFilename.Length == 0 || !(File.Exists(tblFilename)) || htTblFilenames.Contains(tblFilename))
                    {
                        continue;
                    }

                    IDxExtractionSettings idxs = null;
                    try
                    {
                        idxs = DxExtractionSettings.FromFile(tblFilename);
                    }
                    catch (System.Exception )
                    {
                        continue;
                    }

                    htTblFilenames.Add(tblFilename, true);

                    if (!IsUpdateNeeded(idxs))
                    {
                        continue;
                    }

                    // A settings path equal to the sheet drawing's own path is not recorded.
                    if (filename == tblFilename)
                    {
                        continue;
                    }
                    else if (m_htPublishSkipDxUpdate.Contains(ent.DwgName.ToLower()))
                    {
                        string existingTableFilename = (string)m_htPublishSkipDxUpdate[ent.DwgName.ToLower()];
                        // Extends an existing entry using '*' as separator, matching the split in
                        // GetUpdateTableHandles.
                        m_htPublishSkipDxUpdate[ent.DwgName.ToLower()] = existingTableFilename + "*" + tblFilename;
                    }
                    else
                    {
                        m_htPublishSkipDxUpdate.Add(ent.DwgName.ToLower(), tblFilename);
                    }

                    // Only the first outdated extraction file of each drawing is recorded.
                    break;
                }
                }
            }
        }


        /// <summary>
        /// While publishing is active, opens each sheet's drawing and, if it has either publish
        /// flag, refreshes its tables through the open document, automatically when
        /// PublishAutoUpdate is set.
        /// </summary>
        private void Publish_BeginPublishingSheet(object sender, BeginPublishingSheetEventArgs e)
        {
            if(m_bIsPublishActive)
            {
                string filename = e.DsdEntry.DwgName;
                if (!(new FileInfo(filename)).Exists)
                {
                    return;
                }
                
                DatabaseWrapper dwb = null;
                try
                {
                    dwb = new DatabaseWrapper(filename);
                }
                catch (EvnoTec.ZaldeLix.Runtime.Exception )
                {
                    return;
                }

                using (dwb)
                {
                DxEval eval = (DxEval)dwb.db.DxEval;
                if (((DxEval.Publish | DxEval.PublishAutoUpdate) & eval) != 0)
                {
                    // Only a drawing that is open as a document is updated, and its document lock
                    // is held during the refresh.
                    Document doc = DxUtil.GetDatabaseDoc(dwb.db);
                    if (null != doc)
                    {
                        using (doc.LockDocument())
                        {
                            bool auto = 0 != ((int)(eval & (DxEval.PublishAutoUpdate)))
                                ? true
                                : false;

                            // DBMOD is pushed before the refresh and popped in the finally block,
                            // so the pop runs even when the refresh throws.
                            doc.PushDbmod();
                            try
                            {
                                m_bIsPublishingSheet = true;
                                CheckAndUpdate(dwb.db, auto);
                            }
                            finally
                            {
                                m_bIsPublishingSheet = false;
                                doc.PopDbmod();
                            }
                        }
                    }

                }
                }
            }
        }

        private void Publish_AboutToEndPublishing(object sender, PublishEventArgs e)
        {
            OnEndPublish();            
        }

        private void Publish_EndPublish(object sender, PublishEventArgs e)
        {
            OnEndPublish();
        }

        private void Publish_CancelledOrFailedPublishing(object sender, PublishEventArgs e)
        {
            OnEndPublish();
        }

        /// <summary>
        /// Ends the publish state and empties the skip table; the end, about-to-end and failure
        /// events all call it, and calling it again changes nothing more.
        /// </summary>
        private void OnEndPublish()
        {
            m_bIsPublishActive = false;
            m_htPublishSkipDxUpdate.Clear();
        }

        /// <summary>
        /// For each drawing path to be transmitted, opens the file, scans it by its eTransmit flags
        /// (EtransmitAutoUpdate before Etransmit) and stores non-empty handle lists under the
        /// lower-cased path, after discarding earlier results. It has to run before
        /// UpdateTransmittedDwgDxTables for the same paths.
        /// </summary>
        public void SetEtransmitFiles(List<string> transFiles)
        {
            // A runtime exception from any file stops the remaining files, but the entries stored
            // so far are kept.
            try
            {
                ResetNotificationSettings();

                m_fileTableHds.Clear();

                foreach (string tmp in transFiles)
                {
                    DatabaseWrapper dwb = null;
                    try
                    {
                        dwb = new DatabaseWrapper(tmp);
                        if (null != dwb && dwb.ErrorStatus == ErrorStatus.OK)
                        {
                            List<Handle> tblHds = null;
                            DxEval eval = (DxEval)dwb.db.DxEval;
                            if (((DxEval.EtransmitAutoUpdate) & eval) != 0)
                            {
                                tblHds = GetUpdateTableHandles(dwb.db, true);
                            }
                            else if (((DxEval.Etransmit) & eval) != 0)
                            {
                                tblHds = GetUpdateTableHandles(dwb.db, false);
                            }

                            if (null != tblHds && 0 != tblHds.Count)
                            {
                                // Files with neither eTransmit flag, or with no outdated tables,
                                // get no entry.
                                m_fileTableHds[((string)tmp).ToLower()] = tblHds;
                            }
                        }
                    }
                    finally
                    {
                        if( null != dwb)
                        {
                            dwb.Dispose();
                            dwb = null;
                        }
                    }
                }
            }
            catch (EvnoTec.ZaldeLix.Runtime.Exception )
            {
                //ignored
            }
            finally
            {
                // Reset in finally so an update-all choice made during these scans never carries
                // over.
                ResetNotificationSettings();
            }
        }

        // This is to update DX tables that are only contained in dwg file which will be transmitted.  
        // using SetEtransmitFiles(...).
        public void UpdateTransmittedDwgDxTables(Database db)
        {
            // Looked up by the database's file name lower-cased, matching the keys
            // SetEtransmitFiles stores; a drawing without an entry is left unchanged.
            String dwgname = DxUtil.GetDatabaseFilename(db);

            if (m_fileTableHds.ContainsKey(dwgname.ToLower()))
            {
                List<Handle> tblHds = m_fileTableHds[dwgname.ToLower()];
                UpdateTables(db, tblHds);
            }
        }

        /// <summary>
        /// Resolves each handle to an ObjectId in the given database and refreshes that table, so
        /// handles gathered from a drawing opened elsewhere can be applied to this database.
        /// </summary>
        public void UpdateTables(Database db, List<Handle> tblHds)
        {
            foreach (Handle tblHd in tblHds)
            {
                ObjectId objId = db.GetObjectId(false, tblHd, 0);
                UpdateTable(db, objId);
            }
        }
    }

}
