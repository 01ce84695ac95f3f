/*
 * Static helpers for data extraction. They rewrite the drawing and folder references inside saved
 * extraction settings files after those files are moved. They turn handle strings, including
 * "xref|handle" chains, into object ids, and find a database's document, file name, owning
 * external reference block and block names. Most helpers return "" or a null id on null or missing
 * input instead of throwing. Handle and key lookups absorb only the not-found error status and
 * pass any other error on. Several helpers open a read-only transaction of their own.
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
  using System;
  using EvnoTec.ZaldeLix.ApplicationServices;
  using EvnoTec.ZaldeLix.DatabaseServices;
  using EvnoTec.ZaldeLix.Geometry;
  using Ex = EvnoTec.ZaldeLix.Runtime.Exception;
  using ES = EvnoTec.ZaldeLix.Runtime.ErrorStatus;
  using System.Windows;
  using System.Collections.Generic;

  public class DxUtil
  {
    /// <summary>
    /// Keys of namepairs are the original full paths of the moved files, and values are subfolder
    /// names under folder. Each key that is a settings file is loaded from its new place, its
    /// references are repointed and it is saved. Example: folder "C:\out" and the pair "D:\a\x.dxe"
    /// -&gt; "p" load "C:\out\p\x.dxe".
    /// </summary>
    public static void AdjustDxFileReference(string folder, 
      Dictionary<string, string> namepairs)
    {
      foreach (string s in namepairs.Keys)
        {
        if (!IsDxeFile(s))
        {
          continue;
        }
        DxExtractionSettings setting = null;

        string path = System.IO.Path.Combine(
          System.IO.Path.Combine(folder, namepairs[s]), 
          System.IO.Path.GetFileName(s));

        try
        {
          // A settings file that cannot be loaded is skipped, and the loop goes on with the next
          // key.
          setting = DxExtractionSettings.FromFile(path) 
            as DxExtractionSettings;
        }
        catch (Exception)
        {
          continue;
        }
        
        if (setting == null)
            continue;

        if (null == setting.DrawingDataExtractor)
            continue;
        if (null == setting.DrawingDataExtractor.Settings)
            continue;
        if (null == setting.DrawingDataExtractor.Settings.DrawingList)
            continue;

        // Replace dxf file reference(s)
        IDxFileReference[] files = 
          setting.DrawingDataExtractor.Settings.DrawingList.Files;
        for (int i = 0; i < files.Length; i++)
        {
          IDxFileReference file = files[i];
          if (null != file)
          {
            string fileName = file.ToString();
            // Every drawing the settings refer to must also be a key of namepairs, because the
            // dictionary indexer throws KeyNotFoundException on a missing key.
            string folder2 = namepairs[fileName];
            string path2 = System.IO.Path.Combine(System.IO.Path.Combine(folder, folder2), System.IO.Path.GetFileName(fileName));
            // The reference gets the relocated settings file's directory along with the drawing's
            // new path under folder and its mapped subfolder.
            file.Set(
              System.IO.Path.GetDirectoryName(path), path2);
          }
        }

        // Replace folder reference(s)
        IDxFolder[] folders = 
          setting.DrawingDataExtractor.Settings.DrawingList.Folders;
        for (int i = 0; i < folders.Length; i++)
        {
          IDxFolder folderRef = folders[i];

          // Looks for the first key whose directory equals the referenced folder, ignoring case.
          // The key is reset to null after each miss, so it is non-null after the loop only when a
          // match was found; a folder with no match keeps its old value.
          IEnumerator<string> iter = namepairs.Keys.GetEnumerator();
          string key = null;
          while (iter.MoveNext())
          {
            key = iter.Current;
            if (0 == string.Compare(System.IO.Path.GetDirectoryName(key),
                                    folderRef.Folder.ToString(),
                                    true) )
            {
              break;
            }
            key = null;
          }
          if (null != key)
          {
            string oldFolderName = namepairs[key];
            string folder2 = System.IO.Path.Combine(folder, oldFolderName);
            // The folder reference becomes folder plus the subfolder that the matching file was
            // mapped to.
            folderRef.Folder.Set(System.IO.Path.GetDirectoryName(path), folder2);
          }
        }
        // Writes the changed references back to the file the settings were loaded from.
        setting.Save(setting.Filename);
      }
    }

    /// <summary>
    /// Returns the handle stored in an anonymous block's xdata under "AcDbBlockRepBTag", parsed as
    /// hexadecimal. Only the first handle-typed value counts. A null or non-anonymous block, or a
    /// block with no such xdata, gives the null handle.
    /// </summary>
    public static Handle GetDynamicBlockHandleFromAnonymousBlock(
      BlockTableRecord btr)
    {
      if (null == btr)
        return ObjectId.Null.Handle;

      if (!btr.IsAnonymous)
        return ObjectId.Null.Handle;

      ResultBuffer buf = btr.GetXDataForApplication("AcDbBlockRepBTag");
      if (null == buf)
        return ObjectId.Null.Handle;

      foreach (TypedValue tv in buf)
      {
        if ((short)EvnoTec.ZaldeLix.DatabaseServices.DxfCode.XDataHandle == tv.TypeCode)
          return StringToHandle(tv.Value as string);
      }
      return ObjectId.Null.Handle;
    }

    /// <summary>
    /// A dynamic block reference points at an anonymous record, so its name is read from
    /// DynamicBlockTableRecord to give the name the user knows. Returns "" when either argument is
    /// null or the record is not a BlockTableRecord.
    /// </summary>
    public static string GetHumanReadableBlockName(BlockReference blockref, 
      Transaction trans)
    {
      if (null != blockref && null != trans)
      {
        ObjectId btrId;
        if (blockref.IsDynamicBlock)
          btrId = blockref.DynamicBlockTableRecord;
        else
          btrId = blockref.BlockTableRecord;

        BlockTableRecord btr = 
          trans.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;
        return null == btr ? "" : btr.Name;
      }
      return "";
    }

    /// <summary>
    /// The name of the block the reference shows, as a user sees it (the dynamic block's name for
    /// a dynamic block reference); the block is read in a transaction of its own.
    /// </summary>
    public static string GetHumanReadableBlockName(BlockReference blockref)
    {
      if (null == blockref || null == blockref.Database)
        return "";
      using (ReadOnlyTransaction t = new ReadOnlyTransaction(blockref.Database))
      {
        return GetHumanReadableBlockName(blockref, t.Transaction);
      }
    }

    /// <summary>
    /// The file of the drawing; for a drawing never saved, the name of its document.
    /// </summary>
    public static string GetDatabaseFilename(Database db)
    {
      if (null == db)
        return "";
      string filename = db.Filename;
      // A null or empty Filename means the drawing has no file yet, so the document's name is used
      // instead.
      if (!IsStringValid(filename))
      {
        Document doc = GetDatabaseDoc(db);
        filename = null == doc ? "" : doc.Name;
      }
      return filename;
    }

    /// <summary>
    /// The open document whose drawing the database is; null when none is.
    /// </summary>
    public static Document GetDatabaseDoc(Database db)
    {
      if (null == db)
        return null;
      foreach (Document doc in EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager)
      {
        // Databases are matched by reference, so only the exact object that a document holds is
        // found.
        if (doc.Database == db)
          return doc;
      }
      return null;
    }

    /// <summary>
    /// For an object of an external reference's drawing, the external reference's block in the
    /// host drawing; null for an object of the host drawing itself.
    /// </summary>
    public static ObjectId GetOwnerXrefBtrId(ObjectId id, Database host)
    {
      if (null == host || id.IsNull || id.Database == host)
        return ObjectId.Null;
      using (ReadOnlyTransaction t = new ReadOnlyTransaction(host))
      {
        BlockTable bt = t.GetObject(host.BlockTableId) as BlockTable;
        if (null == bt)
          return ObjectId.Null;
        foreach (ObjectId btrId in bt)
        {
          BlockTableRecord btr = t.GetObject(btrId) as BlockTableRecord;
          // Checks each block of the host in turn and returns the first external reference whose
          // loaded drawing is the id's database.
          if (null != btr && btr.IsFromExternalReference && btr.GetXrefDatabase(false) == id.Database)
            return btrId;
        }
      }
      return ObjectId.Null;
    }

    /// <summary>
    /// Reports the drawings an extraction could not read on the command line, and lets the
    /// extraction go on without them.
    /// </summary>
    public static void DrawingDataExtractor_OnError(object sender, DxErrorEventArgs ea)
    {
      if (null == ea)
        return;
      Document doc = EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      if (null != doc && null != doc.Editor)
      {
        foreach (string filename in ea.Filenames)
          doc.Editor.WriteMessage("\nCannot read the drawing \"" + filename + "\"; it is left out of the extraction.");
      }
      ea.Response = DxErrorEventArgs.ErrorResponse.Yes;
    }

    /// <summary>
    /// Maps each open document's name, lower-cased, to its database. Drawings without a file name
    /// are left out. Callers must lower-case their key to look a drawing up, and names that differ
    /// only in case share one entry.
    /// </summary>
    public static System.Collections.Hashtable GetOpenDrawings()
    {
      System.Collections.Hashtable ht = new System.Collections.Hashtable();
      foreach (Document doc in EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager)
      {
        if (null == doc.Database)
          continue;
        if (null == doc.Database.Filename)
          continue;
        if (0 >= doc.Database.Filename.Length)
          continue;

        ht[doc.Name.ToLower()] = doc.Database;
      }
      return ht;
    }

    /// <summary>
    /// An unknown handle gives ObjectId.Null; an exception with any other error status propagates
    /// to the caller.
    /// </summary>
    public static ObjectId HandleToObjectId(Database db, Handle h)
    {
      if (null == db)
        return ObjectId.Null;
      
      ObjectId id = ObjectId.Null;
      try
      {
        id = db.GetObjectId(false,h,0);
      }
      catch (Ex ex)
      {
        if (null != ex && ES.UnknownHandle != ex.ErrorStatus)
        {
          throw ex;
        }
      }
      return id;
    }

    public static bool IsDxeFile(string filename)
    {
      return 0 == string.Compare(
        System.IO.Path.GetExtension(filename), 
        DxExtractionSettings.Extension(), true);
    }

    /// <summary>
    /// True only for a valid, non-erased id that is its own database's model space block.
    /// </summary>
    public static bool IsModelSpaceId(ObjectId btrId)
    {
      if (IsValidObjectId(btrId))
      {
        ObjectId msbtr = ModelSpaceId(btrId.Database);
        if (btrId == msbtr)
          return true;
      }
      return false;
    }

    public static bool IsStringValid(string s)
    {
      return (s != null && s.Length > 0);
    }

    public static bool IsValidObjectId(ObjectId id, bool bErasedOk)
    {
      // Erased and effectively erased ids pass only when bErasedOk is true; null and invalid ids
      // never pass.
      return !id.IsNull && id.IsValid && (bErasedOk ? true : !id.IsErased && !id.IsEffectivelyErased);
    }

    public static bool IsValidObjectId(ObjectId id)
    {
      return IsValidObjectId(id, false);
    }

    public static ObjectId ModelSpaceId(Database db)
    {
        if (null == db)
            return ObjectId.Null;
        return SymbolUtilityServices.GetBlockModelSpaceId(db);
    }

    public static Handle StringToHandle(string strHandle)
    {
      // The string is read as hexadecimal, so "1F" gives handle 31. A null string gives 0, and
      // non-hex text throws FormatException.
      Handle h = new Handle(Convert.ToInt64(strHandle, 16));
      return h;
    }

    /// <summary>
    /// Text before the first "|" is a handle in db of an external reference block, and the rest is
    /// resolved in that reference's drawing. The rest may hold "|" again, so chains are followed
    /// one level per call. Example: "2E|1F" finds block 2E in db and then 1F in its drawing. A
    /// failure at any step gives ObjectId.Null.
    /// </summary>
    public static ObjectId StringToObjectId (EvnoTec.ZaldeLix.DatabaseServices.Database db, string hand)
    {
      if (null == db)
        return ObjectId.Null;
      if (null == hand)
        return ObjectId.Null;

      int index = hand.IndexOf("|");

      if (index >= 0)
      {
        string strXrefHandle = hand.Substring(0, index);
        string strHost = hand.Substring(index + 1);

        ObjectId idXref = StringToObjectId(db, strXrefHandle);
        if (idXref.IsNull)
          return ObjectId.Null;
        
        Database xrefdb = null;

        using (ReadOnlyTransaction t = new ReadOnlyTransaction(db))
        {
          if (null != t)
          {
            BlockTableRecord pBlockTableRecord = 
              t.GetObject(idXref) as BlockTableRecord;

            if (null == pBlockTableRecord)
              return ObjectId.Null;

            if (false == pBlockTableRecord.IsFromExternalReference)
              return ObjectId.Null;

            xrefdb = pBlockTableRecord.GetXrefDatabase(false);
            if (null == xrefdb)
              return ObjectId.Null;
          }
        }
        return StringToObjectId(xrefdb, strHost);
      }

      Handle h = StringToHandle(hand);
      return HandleToObjectId(db, h);
    }

    /// <summary>
    /// Returns false, with id left at ObjectId.Null, only when the name is not in the table; any
    /// other error status propagates.
    /// </summary>
    public static bool TryGetAt(out ObjectId id, SymbolTable tbl,
      string name)
    {
      id = ObjectId.Null;
      try 
      {
        id = tbl[name];
        return true;
      }
      catch(Ex e)
      {
          if ((null != e) && (ES.KeyNotFound != e.ErrorStatus))
          {
            throw e;
          }
      }
      return false;
    }
  }
}
