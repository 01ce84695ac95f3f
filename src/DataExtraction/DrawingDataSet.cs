/*
 * Builds an in-memory DataSet of three linked tables (key, property info and extracted data) and
 * fills it from the drawings listed in the template's extract settings. Clear rebuilds the DataSet
 * from the static description in Schema. Extract then clears rows, decides which properties to
 * request, and caches the valid extractors for each object enumerator. It calls ExtractFromOneFile
 * for each drawing, which opens the drawing, walks every enumerator and hands each object to
 * ExtractFromOneObject. That method writes a key row and a data row linked by a rising AcDxKeyId
 * for each key handle, adding data columns as new property names appear. When the files are done,
 * Extract merges the discovered columns into the template's column list and makes their display
 * aliases unique.
 */
namespace EvnoTec.ZaldeLix.DataExtraction {
	using EvnoTec.ZaldeLix.Runtime;
	using System;
	using EvnoTec.ZaldeLix.DatabaseServices;
	using System.Data;
	using System.Drawing;
	using System.Collections;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Holds the data extracted from drawings.
	/// </summary>
	internal class DrawingDataSet : System.IDisposable
	{
		private ExportProgress OnExportMem;

		/// <summary>
		/// The template is stored first, but Clear does not read it, so the tables exist before any
		/// Extract call.
		/// </summary>
		public DrawingDataSet (Template templateClass)
		{
			m_template = templateClass;
			Clear();
		}

		private void ReleaseManaged()
		{ 
		}
		
		#region schema

		/// <summary>
		/// Static description of the three tables, their key columns and the key-to-data link.
		/// Initialize fills the static arrays, and CreateSchema applies them to a DataSet.
		/// </summary>
		internal class Schema
		{
			# region record types

			[StructLayout(LayoutKind.Sequential)]
				public class ColumnInfo
			{
				public string Name;
				public Type Type;
				public bool PrimaryKey;

				public string DisplayName;

				public ColumnInfo(string sName, Type type, bool bPrimaryKey, string sResName)
				{
					Name = sName;
					Type = type;
					PrimaryKey = bPrimaryKey;
					// The display-name argument is not stored, so DisplayName always starts empty.
					DisplayName = "";
				}
			}


			/// <summary>
			/// Names a foreign key from a parent table column to a child table column.
			/// CreateConstraints applies it by table and column name.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
				protected class ConstraintInfo
			{
				public string Name;
				public string ParentTableName;
				public string ParentTableColumnName;
				public string ChildTableName;
				public string ChildTableColumnName;

				public ConstraintInfo(string sName, string sParentTableName, string sParentTableColumnName, string sChildTableName, string sChildTableColumnName)
				{
					Name = sName;
					ParentTableName = sParentTableName;
					ParentTableColumnName = sParentTableColumnName;
					ChildTableName = sChildTableName;
					ChildTableColumnName = sChildTableColumnName;
				}
			};


			/// <summary>
			/// Same shape as ConstraintInfo. CreateRelations turns it into a DataRelation on the
			/// DataSet.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
				protected class RelationInfo
			{
				public string Name;
				public string ParentTableName;
				public string ParentTableColumnName;
				public string ChildTableName;
				public string ChildTableColumnName;

				public RelationInfo(string sName, string sParentTableName, string sParentTableColumnName, string sChildTableName, string sChildTableColumnName)
				{
					Name = sName;
					ParentTableName = sParentTableName;
					ParentTableColumnName = sParentTableColumnName;
					ChildTableName = sChildTableName;
					ChildTableColumnName = sChildTableColumnName;
				}
			};


			[StructLayout(LayoutKind.Sequential)]
				protected class TableInfo
			{
				public string Name;
				public ColumnInfo[] Columns;

				public TableInfo(string sName, ColumnInfo[] columns)
				{
					Name = sName;
					Columns = columns;
				}
			};

			#endregion


			#region columns, tables, constraints, relations

			#region columns

			# region column name holder class


			/// <summary>
			/// Column names of our predefined tables
			/// </summary>
			internal class ColumnNames
			{
				/// <summary>
				/// Extract and the row-building methods write these same strings as literals, so a
				/// rename here must be made there too.
				/// </summary>
				public string Id = "AcDxKeyId";
				public string File = "AcDxFileName";
				public string Handle = "AcDxHandleData";
				public string ClassName = "AcDxClassName";
				public string Name = "AcDxName";
				public string DisplayName = "AcDxDisplayName";
				public string DeclaringType = "AcDxDeclaringType";

				public string BlockName = "AcDxPropName_BlockName";
				public string BlockRotation = "AcDxPropName_BlockRotation";
				public string BlockPositionX = "AcDxPropName_BlockPositionX";
				public string BlockPositionY = "AcDxPropName_BlockPositionY";
				public string BlockPositionZ = "AcDxPropName_BlockPositionZ";
				public string BlockScaleX = "AcDxPropName_BlockScaleX";
				public string BlockScaleY = "AcDxPropName_BlockScaleY";
				public string BlockScaleZ = "AcDxPropName_BlockScaleZ";
				public string BlockAttributes = "AcDxPropName_BlockAttributes";

				public string EntityColor = "AcDxPropName_EntityColor";
				public string EntityHyperlinks = "AcDxPropName_EntityHyperlinks";
				public string EntityLayer = "AcDxPropName_EntityLayer";
				public string EntityLinetype = "AcDxPropName_EntityLinetype";
				public string EntityLineWeight = "AcDxPropName_EntityLineWeight";
				public string EntityPlotStyleName = "AcDxPropName_EntityPlotStyleName";

				/// <summary>
				/// When present, Extract moves this column to the front of the template's columns
				/// after an extract-all run.
				/// </summary>
				public string ObjectInstanceCount = "AcDxProp_ObjectInstanceCount";
			};

			internal class TableNames
			{
				/// <summary>
				/// These names match the ones Initialize and Clear use to create and fetch the
				/// tables.
				/// </summary>
				public string Key = "AcDxKeyTable";
				public string PropertyInfo = "AcDxPropertyInfo";
				public string ExtractedData = "AcDxExtractedData";
			};

			internal class RelationNames
			{
				public string FileToObject = "FileToObject";
			};

			internal class ConstraintNames
			{
				public string FileToObject = "FileToObject";
			};
			# endregion

			#region properties

			/// <summary>
			/// Static and shared by every instance. CreateSchema calls Initialize only while this
			/// is false, so the arrays are built once and reused for every DataSet.
			/// </summary>
			protected static bool mbInitialized = false;
			protected static ColumnInfo[] mKeyColumns;
			protected static ColumnInfo[] mPropertyInfoColumns;
			protected static ColumnInfo[] mExtractedDataColumns;
			protected static TableInfo[] mTables;
			protected static ConstraintInfo[] mConstraints;
			protected static RelationInfo[] mRelations;

			#endregion

			#endregion

			#endregion


			public Schema()
			{
			}

			/// <summary>
			/// The order matters: constraints and relations look up tables and columns by name, so
			/// the tables must exist first or those lookups give null and throw.
			/// </summary>
			public static void CreateSchema(DataSet dataset)
			{
				if (!mbInitialized)
					Initialize();

				CreateTables(dataset);
				CreateConstraints(dataset);
				CreateRelations(dataset);
			}

			/// <summary>
			/// With constraints enforced, a data row whose AcDxKeyId has no matching key row is
			/// rejected when added. For this reason ExtractFromOneObject adds the key row before
			/// its data row.
			/// </summary>
			public static bool CreateConstraints(DataSet dataset)
			{
				foreach (ConstraintInfo constr in mConstraints)
				{
					DataTable child = dataset.Tables[constr.ChildTableName];
					// Accessing Tables collection of the DataSet object returns a reference to a DataTable,
					// creating a reference is just to streamline access.
					ForeignKeyConstraint fkc = new ForeignKeyConstraint(constr.Name,
						dataset.Tables[constr.ParentTableName].Columns[constr.ParentTableColumnName],
						child.Columns[constr.ChildTableColumnName]);
					child.Constraints.Add(fkc);
				}

				return true;
			}

			/// <summary>
			/// Adds one named DataRelation per RelationInfo, so a key row can reach its data rows
			/// through the DataSet.
			/// </summary>
			public static bool CreateRelations(DataSet dataset)
			{
				foreach (RelationInfo rel in mRelations)
				{
					dataset.Relations.Add(rel.Name,
						dataset.Tables[rel.ParentTableName].Columns[rel.ParentTableColumnName],
						dataset.Tables[rel.ChildTableName].Columns[rel.ChildTableColumnName]);
				}

				return true;
			}


			/// <summary>
			/// Reuses a table already in the DataSet under that name, otherwise makes a new one,
			/// then adds every listed column. All flagged columns together form the primary key;
			/// with two flagged columns the key would be composite.
			/// </summary>
			public static DataTable CreateTable(DataSet dataset, string sTableName, ColumnInfo[] columns)
			{
				DataTable table;

				if (dataset.Tables.Contains(sTableName))
				{
					table = dataset.Tables[sTableName];
				}
				else
				{
					table = new DataTable(sTableName);
				}

				System.Collections.ArrayList pkcols = new System.Collections.ArrayList();
				DataColumn dc;

				foreach (ColumnInfo column in columns)
				{
					dc = table.Columns.Add(column.Name, column.Type);
					if (column.PrimaryKey)
					{
						// Only int key columns auto-increment, starting at 1 in steps of 1. The
						// string key AcDxName must be supplied, and ExtractFromOneObject sets
						// AcDxKeyId itself from m_keycount.
						if (column.Type == typeof(int)) 
						{
							dc.AutoIncrement = true;
							dc.AutoIncrementSeed = 1;
							dc.AutoIncrementStep = 1;
						}
						pkcols.Add(dc);
					}
				}

				if (pkcols.Count > 0)
				{
					table.PrimaryKey = (DataColumn[])pkcols.ToArray(typeof(DataColumn));
				}

				return table;
			}

			/// <summary>
			/// Clear always passes a fresh DataSet, so each table here is newly created before
			/// being added.
			/// </summary>
			public static bool CreateTables(DataSet dataset)
			{
				foreach (TableInfo table in mTables)
				{
					DataTable atable = CreateTable(dataset, table.Name, table.Columns);
  
					dataset.Tables.Add(atable);
				}

				return true;
			}

			
			/// <summary>
			/// The key table holds the id, file name, handle text and class name. Property info is
			/// keyed by property name. The extracted-data table starts with AcDxKeyId alone, and
			/// property columns are added to it later by AddExtractedDataColumn.
			/// </summary>
			public static void Initialize()
			{
				// Model Key Table
				mKeyColumns = new ColumnInfo[] {
												   new ColumnInfo("AcDxKeyId", typeof(int), true, "AcDxKeyId"), // must be in the one column table
												   new ColumnInfo("AcDxFileName", typeof(string), false, "AcDxFileName"),
												   new ColumnInfo("AcDxHandleData", typeof(string), false, "AcDxHandleData"),
												   new ColumnInfo("AcDxClassName", typeof(string), false, "AcDxClassName")
											   };

				mPropertyInfoColumns = new ColumnInfo[] {
															new ColumnInfo("AcDxName", typeof(string), true, "AcDxName"),
															new ColumnInfo("AcDxDisplayName", typeof(string), false, "AcDxDisplayName"),
															new ColumnInfo("AcDxDeclaringType", typeof(string), false, "AcDxDeclaringType")
														};


				mExtractedDataColumns = new ColumnInfo[] {
															new ColumnInfo("AcDxKeyId", typeof(int), true, "AcDxKeyId")	// must exist and be in the one, and only, column we need for the key table
														};


				mTables = new TableInfo[] {
											new TableInfo("AcDxKeyTable", mKeyColumns),
											new TableInfo("AcDxPropertyInfo", mPropertyInfoColumns),
											new TableInfo("AcDxExtractedData", mExtractedDataColumns)
										  };
				
				// The constraint and the relation share the name and columns, so each data row
				// points at exactly one key row.
				mConstraints = new ConstraintInfo[] {
														new ConstraintInfo("FileToObject", "AcDxKeyTable", "AcDxKeyId", "AcDxExtractedData", "AcDxKeyId")
													};

				mRelations = new RelationInfo[] {
													new RelationInfo("FileToObject", "AcDxKeyTable", "AcDxKeyId", "AcDxExtractedData", "AcDxKeyId")
												};

				// The flag is set last, so if anything above throws it stays false and the next
				// CreateSchema tries again.
				mbInitialized = true;
			}
		};
		#endregion
		

		/// <summary>
		/// Replaces the whole DataSet instead of clearing rows, which drops property columns and
		/// property-info rows from earlier runs. Table references taken before this call still
		/// point at the old tables.
		/// </summary>
		public void Clear()
		{
			DataSet sqtmp = new DataSet();
			m_dataset = sqtmp;
			DrawingDataSet.Schema.CreateSchema(sqtmp);

			m_bExtractAll = false;
			m_bExtracted = false;
			
			// The table fields are fetched again because the old ones belong to the discarded
			// DataSet.
			m_keyTable = GetTable("AcDxKeyTable");
			m_propertyInfoTable = GetTable("AcDxPropertyInfo");
			m_extractedDataTable = GetTable("AcDxExtractedData");

			m_usedPropExtractors = new DxPropertyExtractors(40);
			// The count column is seeded here, so an extract-all run with no template columns
			// always offers it in the merged list.
			m_usedPropColumns = new DxColumns(40);
			m_usedPropColumns.Add(DxColumn.NewCountColumn());

			// Key ids restart at 1 only here; Extract does not reset the counter, so ids keep
			// rising across repeated runs.
			m_keycount = 0;

			m_bExtractAll = false;
			m_propNames = null;
			m_iterToExtractorMap = null;
			m_blockNameToImageMap = null;
			
			m_report = null;
		}
 
		#region Extraction

		//Summary: Main helper function to extract data from the drawings of the template
		//Parameters: extractAll: bool - extract every available property instead of the selected columns
		//            bMinePreview: bool - collect block preview images
		//Returns: success
		public bool Extract(bool extractAll, bool bMinePreview)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// Only key and data rows are cleared here. Columns and property info from earlier runs remain.
			m_extractedDataTable.Clear();
			// Child rows are cleared first, because clearing key rows that data rows still
			// reference would break the foreign key.
			m_keyTable.Clear();
			
			// sanity
			if (0 == m_template.ExtractSettings.Drawings.Count)
				return false;
			// With no template columns, extract-all is forced whatever the argument says.
			if (0 == m_template.ExtractSettings.Columns.Count)
				m_bExtractAll = true;
			else
				m_bExtractAll = extractAll;

			// In extract-all mode this stays null and is passed as the name list to each extractor
			// call.
			m_propNames = null;


			//==================================================

			if (!m_bExtractAll)
			{
				IDxColumns columns = m_template.ExtractSettings.Columns;
				ArrayList propNames = new ArrayList(columns.Count);
				foreach (IDxColumn c in columns)
				{
					// A column is requested only when it has Extract and lacks ReportOnly. For
					// example, Extract|ReportOnly is skipped.
					if (((c.Flags & PropertyFlags.ReportOnly) == 0)
						&& (c.Flags & PropertyFlags.Extract) != 0)
					{
						propNames.Add(c.ColumnName);
						AddExtractedDataColumn(c); // in the case of composite/dynamic props, we can only add the columns after extracting
					}
				}
				// The key and data rows are already cleared by now, so this false result leaves
				// both tables empty.
				if (0 == propNames.Count)
					return false;
				
				m_propNames = new string[propNames.Count];
				propNames.CopyTo(m_propNames);
			}


			// Must run after m_bExtractAll is settled, because it picks the extractors according
			// to that flag.
			BuildEnumeratorToExtractorsMap();


			//=============================

			int i;

			// Make copies so that if anything fails out, we only remove them from our temp copies.
			ArrayList copyOfFiles = new ArrayList(); // private member data, will never be null
			
			copyOfFiles.AddRange(m_template.ExtractSettings.Drawings);

			ArrayList successFiles = new System.Collections.ArrayList();
			ArrayList failedFiles = new System.Collections.ArrayList();


			// The index stays 0 and each pass removes the head, so the loop ends once the copy is
			// empty. Each drawing is tried once, and a failure does not stop the rest.
			for (i=0; i < copyOfFiles.Count;)
			{
				object file = copyOfFiles[i];
				copyOfFiles.RemoveAt(i);

				if (ExtractFromOneFile(file, bMinePreview))
				{
					successFiles.Add(file);
				}
				else
				{
					failedFiles.Add(file);
				}
			}

			//===========================
			IDxColumns columns2 = m_template.ExtractSettings.Columns;

			// for the default case, since we never have access to all the possible columns until run time,
			//   we need to insure that we add them ... in some orderly fashion ... and we do need to extract
			//   all the columns for the default case
			///////////////
			bool bAddedExtractors = false;
			// By now m_usedPropColumns holds the seeded count column plus every column created
			// during extraction by GetExtractedDataColumnFromProp.
			if (m_bExtractAll)
			{
				if (0 == columns2.Count)
				{
					// Sorting "alias<TAB>name" orders by display alias and breaks ties by column
					// name. Splitting on the tab gets the name back, which holds while aliases
					// contain no tab.
					ArrayList sortedColumns = new ArrayList(m_usedPropColumns.Count);
					foreach (IDxColumn c in m_usedPropColumns.Values)
						sortedColumns.Add(String.Concat(c.DisplayNameAlias, "\t", c.ColumnName));
					sortedColumns.Sort();
					foreach (string s in sortedColumns)
					{
						string[] parts = s.Split('\t');
						IDxColumn c = m_usedPropColumns[parts[1]];
						if ((c.Flags & PropertyFlags.ReportOnly) != 0)
						{
							c.Flags |= PropertyFlags.Selected;
						}
						else
						{
							c.Flags |= PropertyFlags.Extract|PropertyFlags.Selected;
						}
						columns2.Add(c);
					}

					// the block name and the count columns come first
					if (columns2.Contains("AcDxPropName_BlockName"))
					{
						IDxColumn blockNameColumn = columns2["AcDxPropName_BlockName"];
						columns2.Remove(blockNameColumn);
						columns2.Insert(0, blockNameColumn);
					}
					if (columns2.Contains("AcDxProp_ObjectInstanceCount"))
					{
						IDxColumn countColumn = columns2["AcDxProp_ObjectInstanceCount"];
						columns2.Remove(countColumn);
						columns2.Insert(0, countColumn);
					}

					bAddedExtractors = true;
				}
				else
				{
					// When the template already has columns, only the new ones are appended, and
					// their flags are left as they are.
					foreach (IDxColumn c in m_usedPropColumns.Values)
					{
						if (! columns2.Contains(c))
							columns2.Add(c);
					}
				}
			}

			// Every column of a new template becomes Selected, and also Extract unless it is
			// ReportOnly.
			if (m_template.IsNew)
			{
				foreach (IDxColumn c in columns2)
				{
					if ((c.Flags & PropertyFlags.ReportOnly) != 0)
					{
						c.Flags |= PropertyFlags.Selected;
					}
					else
					{
						c.Flags |= PropertyFlags.Extract|PropertyFlags.Selected;
					}
				}

				// make sure that we remove any block name filter
				if (DataReport is DxBlockDataReport)
				{
					// DataReport is null after Clear, so this branch runs only once a report has
					// been assigned.
					DxBlockDataReport br = DataReport as DxBlockDataReport;
					IDxColumn bnc = br.GetBlockNameColumn();
					bnc.ValueFilter = null;
				}
			}

			// Runs on every run that reaches this point, in both modes.
			AppendCountForDuplicateColumns(columns2);

			// Set, and true returned, even when every drawing failed; only the early checks return
			// false.
			m_bExtracted = true;

			return true;
		}

		/// <summary>
		/// Both short overloads collect block previews.
		/// </summary>
		public bool Extract() { return Extract(false, true); }
		public bool Extract(bool extractAll) { return Extract(extractAll, true); }


		/// <summary>
		/// Returns the existing column if the name is already present. Otherwise it records a
		/// property-info row and adds a column of the default string type.
		/// </summary>
		protected DataColumn AddExtractedDataColumn(IDxColumn c)
		{
			if (m_extractedDataTable.Columns.Contains(c.ColumnName))
				return m_extractedDataTable.Columns[c.ColumnName];
			
			DataRow r = m_propertyInfoTable.NewRow();
			r["AcDxName"] = c.ColumnName;
			r["AcDxDisplayName"] = c.DisplayName;
			// c.DeclaringType must be set, or this throws before the column is added.
			r["AcDxDeclaringType"] = c.DeclaringType.FullName;
			m_propertyInfoTable.Rows.Add(r);

			return m_extractedDataTable.Columns.Add(c.ColumnName);
		}

		/// <summary>
		/// Maps each object enumerator to the extractors it can feed. In selective mode these come
		/// only from the extractors named by requested columns; in extract-all mode all extractors
		/// are candidates.
		/// </summary>
		protected void BuildEnumeratorToExtractorsMap()
		{
			m_iterToExtractorMap = new System.Collections.Hashtable(5);

			// If the user selected columns
			IDxPropertyExtractors selectedExtractors;
			IDxPropertyExtractors allExtractors = m_template.ExtractSettings.Extractors;

			if (!m_bExtractAll)
			{
				// whittle down our list of needed extractors
				selectedExtractors = new DxPropertyExtractors(m_template.ExtractSettings.Extractors.Count);
				foreach (IDxColumn c in m_template.ExtractSettings.Columns)
				{
					if (((c.Flags & PropertyFlags.ReportOnly) == 0)
						&& ((c.Flags & PropertyFlags.Extract) != 0)
						&& allExtractors.Contains(c.ExtractorName))
					{
						IDxPropertyExtractor pe = allExtractors[c.ExtractorName];
						selectedExtractors.Add(pe);
					}
				}
			}
			else
			// otherwise we use them all
			{
				selectedExtractors = allExtractors; // don't copy
			}

			foreach (IDxDwgObjectEnumerator iter in m_template.ExtractSettings.DwgObjectEnumerators)
			{
				// Null when the enumerator has no ItemTypes. ExtractFromOneFile then skips that
				// enumerator.
				m_iterToExtractorMap[iter] = GetValidExtractors(selectedExtractors, iter);
			}
		}


		/// <summary>
		/// Accepts an open Database or a file path string. Any other type leaves m_dbWrapper null,
		/// so reading .db throws, the catch returns false and the finally disposes nothing. Rows
		/// added before a failure stay in the tables.
		/// </summary>
		protected bool ExtractFromOneFile(object dwg, bool bMinePreview)
		{
			IDxExtractSettings ec = m_template.ExtractSettings;
			if (null != ec && null != ec.DwgObjectEnumerators)
			{
				// A field rather than a local because appendHandleToLastItem and RecurseOwnership
				// compare each object's database with it while this drawing is open.
				m_dbWrapper = null; // for closing in the finally

				ExportProgressEventArgs ea = new ExportProgressEventArgs("", ExportProgressEventType.BeginReadFile);

				try
				{
					// An exact type match, so a subclass of Database takes neither branch and the
					// file fails.
					if (dwg.GetType() == typeof(EvnoTec.ZaldeLix.DatabaseServices.Database)) 
					{
						m_dbWrapper = new DatabaseWrapper (dwg as EvnoTec.ZaldeLix.DatabaseServices.Database);
					}
					else if (dwg.GetType() == typeof(string))  // DWG filename
					{
						string file = (string) dwg;
						ea.FileName = file;
						if (! NotifyProgress(ea))
							return false;
						m_dbWrapper = new DatabaseWrapper (file);
					}
					
					if (null == m_dbWrapper.db)
						return false;
					// Previews are gathered before enumeration into a map shared across drawings.
					if (bMinePreview)
						PopulateBlockPreviewMap(m_dbWrapper.db);

					// Progress event
					ea.EventType = ExportProgressEventType.BeginExport;
					ea.FileName = m_dbWrapper.db.Filename;
					if (! NotifyProgress(ea))
						return false;

					foreach (IDxDwgObjectEnumerator iter in ec.DwgObjectEnumerators)
					{
						IDxPropertyExtractors extractors = m_iterToExtractorMap[iter] as IDxPropertyExtractors;

						if (null != extractors)
						{
							// The same enumerator objects serve every drawing, so the database is
							// assigned before each walk.
							iter.Database = m_dbWrapper.db;
							while (iter.MoveNext())
							{
								ExtractFromOneObject(iter, extractors, ec); 
							}
						}
					}
				}
				catch (System.Exception)
				{
					return false;
				}
				finally
				{
					if (null != m_dbWrapper)
					{
						m_dbWrapper.Dispose();
						m_dbWrapper = null;
					}
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// For each key handle, a key row and a data row share one m_keycount value. The key row is
		/// added first so the foreign key holds.
		/// </summary>
		protected void ExtractFromOneObject(IDxDwgObjectEnumerator iter, IDxPropertyExtractors extractors, IDxExtractSettings extractSettings)
		{
			if (null != iter && null != extractors)
			{
				ObjectId id = (ObjectId) iter.Current;
				IDxProperty[] dxprops = GetDxProperties(id, extractors); // all props
				if (null != dxprops && dxprops.Length > 0)
				{
					// A block reference can yield several handle paths, one per nesting route.
					// Each path gets its own row pair with the same property values.
					IEnumerator keyHandles = GetKeyHandles(id).GetEnumerator();
					while (keyHandles.MoveNext())
					{
						string keyHandle = (string) keyHandles.Current;

						// Create the Key table row
						m_keycount++;

						DataRow keyrow = m_keyTable.NewRow();
						keyrow["AcDxKeyId"] = m_keycount; // primary key
						keyrow["AcDxFileName"] = DxUtil.GetDatabaseFilename(id.Database);
						keyrow["AcDxHandleData"] = keyHandle;
						keyrow["AcDxClassName"] = GetClassName(id);

						// Create the Data Table row
						DataRow datarow = m_extractedDataTable.NewRow();
						datarow["AcDxKeyId"] = m_keycount; // primary key
						foreach (IDxProperty prop in dxprops)
						{
							DataColumn dc = GetExtractedDataColumnFromProp(prop);
							datarow[dc] = prop.Value;
						}
						
						// The filter sees the filled data row before it is added. A rejection ends
						// the loop for this object, so its remaining handles are skipped too, and
						// the incremented ids leave gaps.
						if (extractSettings.RowFilter != null && !extractSettings.RowFilter.IsOk(datarow))
						{
							break;
						}

						m_keyTable.Rows.Add(keyrow);
						m_extractedDataTable.Rows.Add(datarow);
					}
				}
			}
		}

		/// <summary>
		/// Returns the named column, adding a string column first if the table lacks it.
		/// </summary>
		protected DataColumn GetColumn(DataTable tbl, string colname)
		{
			if (! tbl.Columns.Contains(colname))
				return tbl.Columns.Add(colname);
			else
				return tbl.Columns[colname];
		}

		/// <summary>
		/// Reads properties only for objects that are non-null, valid and not erased, and otherwise
		/// returns an empty array. Each call opens its own read-only transaction and disposes it in
		/// the finally.
		/// </summary>
		protected IDxProperty[] GetDxProperties(ObjectId objId, IDxPropertyExtractors extractors)
		{
			if (extractors.Count > 0 
				&& objId.IsNull == false
				&& objId.IsErased == false
				&& objId.IsValid == true
				&& objId.IsEffectivelyErased == false)
			{
				ReadOnlyTransaction trans = null;

				IDxProperty[] props = new IDxProperty[0];

				try
				{
					trans = new ReadOnlyTransaction(objId.Database);
					if (null != trans)
					{
						DBObject obj = trans.GetObject(objId);
						if (obj != null)
						{
							props = extractors.GetDxProperties(obj, m_propNames);
						}
					}
				}
				finally
				{
					if (null != trans)
					{
						trans.Dispose();
					}
				}

				return props;
			}

			return new IDxProperty[0];
		}


		/// <summary>
		/// Returns null for a null property or an empty name. Otherwise it reuses the data column,
		/// or creates one from prop.NewColumn and records it in m_usedPropColumns for the merge
		/// step in Extract.
		/// </summary>
		protected DataColumn GetExtractedDataColumnFromProp(IDxProperty prop)
		{
			if (null == prop)
				return null;

			string colName = prop.Name;
			if (null == colName || 0 == colName.Length)
				return null;

			if (m_extractedDataTable.Columns.Contains(colName))
				return m_extractedDataTable.Columns[colName];

			m_propertyInfoTable.Rows.Find(new object[] { colName });

			IDxColumn defaultColumn = prop.NewColumn();
			m_usedPropColumns.Add(defaultColumn);

			return AddExtractedDataColumn(defaultColumn);
		}

		/// <summary>
		/// After CreateSchema all three tables exist, so this only fetches them; for an unknown
		/// name it adds an empty table.
		/// </summary>
		protected DataTable GetTable(string tablename)
		{
			if (! m_dataset.Tables.Contains(tablename))
				return m_dataset.Tables.Add(tablename);
			
			return m_dataset.Tables[tablename];
		}

		/// <summary>
		/// Keeps an extractor when any item type equals its InputType or derives from it.
		/// Type.IsSubclassOf does not consider interfaces, so an interface InputType matches only
		/// by equality. Null inputs return null.
		/// </summary>
		protected IDxPropertyExtractors GetValidExtractors(IDxPropertyExtractors extractors, IDxDwgObjectEnumerator iter)
		{
			if (null != iter 
				&& null != iter.ItemTypes
				&& null != extractors)
			{
				IDxPropertyExtractors valid = new DxPropertyExtractors(extractors.Count);
				foreach (IDxPropertyExtractor e in extractors)
				{
					foreach (System.Type t in iter.ItemTypes)
					{
						if (t == e.InputType || t.IsSubclassOf(e.InputType))
						{
							valid.Add(e);
							break;
						}
					}
				}
				return valid;
			}
			return null;
		}

		/// <summary>
		/// Skips model space, layouts, anonymous blocks that are not dynamic, and names already
		/// mapped. Across drawings, the first preview found for a block name wins.
		/// </summary>
		protected void PopulateBlockPreviewMap(EvnoTec.ZaldeLix.DatabaseServices.Database db)
		{
			// Render the block previews to the HashTable

			ReadOnlyTransaction trans = null;

			try
			{
				trans = new ReadOnlyTransaction(db);
				if (null != trans)
				{
					ObjectId blockTableId = db.BlockTableId;
					BlockTable bt = (EvnoTec.ZaldeLix.DatabaseServices.BlockTable) trans.GetObject(blockTableId);
					foreach (ObjectId btrId in bt)
					{
						if (SymbolUtilityServices.GetBlockModelSpaceId(db) == btrId)
							continue;
						BlockTableRecord btr = trans.GetObject(btrId) as BlockTableRecord;
						if (null == btr
							|| (btr.IsAnonymous
								&& btr.IsDynamicBlock == false)
							|| btr.IsLayout
							|| BlockToImageMap.ContainsKey(btr.Name))
						{
							continue;
						}
						Bitmap bmp = null;
						if (btr.HasPreviewIcon)
							bmp = btr.PreviewIcon;
						if (null != bmp)
						{
							BlockToImageMap.Add(btr.Name, bmp);
						}
					}
				}
			}
			finally
			{
				if (null != trans)
				{
					trans.Dispose();
				}
			}
		}

		/// <summary>
		/// Layout records never pass. Records from external references need IncludeModelInternals,
		/// and dependent records need AllSubBlockRef.
		/// </summary>
		private bool isDesirableBlockRef(BlockReference blockRef, ReadOnlyTransaction trans)
		{
			ObjectId oIdRecord = blockRef.BlockTableRecord;
			BlockTableRecord record = trans.GetObject(oIdRecord) as BlockTableRecord;
			if (null == record)
				return false;

			bool bIncludeModel;
			bool bAllSubBlockRefs;

			ExtractFlags eflags = m_template.ExtractSettings.ExtractFlags;
			bIncludeModel = (0 != (eflags & ExtractFlags.IncludeModelInternals));
			bAllSubBlockRefs = (0 != (eflags & ExtractFlags.AllSubBlockRef));

			if (record.IsLayout
				|| (!bIncludeModel && record.IsFromExternalReference)
				|| (!bAllSubBlockRefs && record.IsDependent))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Compares aliases case-insensitively and stores each suffixed form. For example, "Name",
		/// "name", "NAME" become "Name", "name(1)", "NAME(2)". The block alias column is excluded
		/// from both the check and the table.
		/// </summary>
		private void AppendCountForDuplicateColumns(IDxColumns columns)
		{
			Hashtable ht = new Hashtable ();
			
			foreach (IDxColumn dxCol in columns)
			{
				if (null != dxCol && "AcDxPropName_BlockAlias" != dxCol.ColumnName)
				{
					int i = 0;
					string s = dxCol.DisplayNameAlias.ToUpper();
					
					while (ht.Contains(s))
					{
						s = dxCol.DisplayNameAlias.ToUpper() + "(" + (++i).ToString() + ")";
					}

					ht[s] = 0;

					if (i > 0)
						dxCol.DisplayNameAlias = dxCol.DisplayNameAlias + "(" + i.ToString() + ")";
				}
			}
		}

		/// <summary>
		/// Builds the handle text and joins it to the last item with a space, or starts the first
		/// item when the list is empty. For an object from another database, the owning external
		/// block's handle is prefixed with "|". For example, item "1A" plus handle 2B becomes "1A
		/// 2B".
		/// </summary>
		private string appendHandleToLastItem(ArrayList items, ObjectId objId)
		{
			if (null == items)
				return "";

			string sHandle;

			int last = items.Count - 1;
			sHandle = objId.Handle.ToString();

			if (null != m_dbWrapper)
			{
				/////////////////
				if (m_dbWrapper.db != objId.Database)
				{
					string xsName;
					ObjectId oIdOwnerXrefBlock = DxUtil.GetOwnerXrefBtrId(objId, m_dbWrapper.db);
					if (oIdOwnerXrefBlock != ObjectId.Null)
					{
						xsName = oIdOwnerXrefBlock.Handle.ToString();
						if (null != xsName && xsName.Length > 0)
							sHandle = xsName + "|" + sHandle;
					}
				}

				if (last < 0)
				{
					items.Add(sHandle);
					return sHandle;
				}
				else
				{
					if (items[last] != null)
					{
						items[last] = items[last].ToString() + " " + sHandle;
					}
				}
			}

			return (string) items[last];
		}

		/// <summary>
		/// Returns the runtime type name of the opened object, or "" when it cannot be opened.
		/// </summary>
		private string GetClassName (ObjectId objId)
		{
			ReadOnlyTransaction trans = null;
			
			try
			{
				trans = new ReadOnlyTransaction(objId.Database);
				if (null != trans)
				{
					DBObject obj = trans.GetObject(objId);
					if (obj != null && null != obj.GetType())
					{
						return obj.GetType().Name;
					}
				}
			}
			finally
			{
				if (null != trans)
				{
					trans.Dispose();
				}
			}

			return "";
		}

		/// <summary>
		/// Only objects whose exact type is BlockReference are traced through their owners. Every
		/// other object gives one item, its id text. A reference that fails isDesirableBlockRef
		/// gives an empty list, so no rows are written for it.
		/// </summary>
		private ArrayList GetKeyHandles(ObjectId objId)
		{
			ArrayList items = new ArrayList();
			
			ReadOnlyTransaction trans = null;
			try
			{
				trans = new ReadOnlyTransaction(objId.Database);

				DBObject obj = trans.GetObject(objId);
				if (null != obj)
				{
					/////////////////
					if (obj.GetType() == typeof(BlockReference))
					{
						BlockReference br = obj as BlockReference;
						if (isDesirableBlockRef(br, trans))
						{
							Hashtable processed = new Hashtable(10);
							RecurseOwnership(objId, items, processed, trans);
						}
						return items;
					}
					
					/////////////////
					items.Add(objId.ToString());
				}
			}
			finally
			{
				if (null != trans)
				{
					trans.Dispose();
				}
			}
			return items;
		}

		/// <summary>
		/// Applies the same external-reference and dependency checks as isDesirableBlockRef, but to
		/// the block that owns a reference.
		/// </summary>
		private bool isDesirableOwnerBlock(BlockTableRecord btr)
		{
			ExtractFlags eflags = m_template.ExtractSettings.ExtractFlags;
			bool bIncludeModel = (0 != (eflags & ExtractFlags.IncludeModelInternals));
			bool bAllSubBlockRefs = (0 != (eflags & ExtractFlags.AllSubBlockRef));
			bool bIncludePaperSpaces = (0 != (eflags & ExtractFlags.IncludePaperSpace));

			if ((!bIncludeModel && btr.IsFromExternalReference)
				|| (!bAllSubBlockRefs && btr.IsDependent))
			{
				return false;
			}
			
			// Without the paper space flag, a layout owner passes only when it is model space.
			// Block owners of nested references still pass.
			if (! bIncludePaperSpaces && btr.IsLayout)
			{
				return DxUtil.IsModelSpaceId(btr.ObjectId);
			}

			return true;
		}

		private bool NotifyProgress(ExportProgressEventArgs ea)
		{
			bool ret = true;

			try
			{
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
			return ret;
		}

		/// <summary>
		/// Walks up the ownership chain depth first, appending each visible reference's handle to
		/// the current item. processedItems stops a reference from being followed twice, which also
		/// breaks cycles.
		/// </summary>
		private void RecurseOwnership(ObjectId blockRefId, ArrayList items, Hashtable processedItems, ReadOnlyTransaction trans)
		{
			if (null == items || null == processedItems || null == trans)
				return;
			
			if (processedItems.Contains(blockRefId))
				return;

			processedItems[blockRefId] = blockRefId;

			bool bDiffDb = false;
			if (null != m_dbWrapper)
			{
				if (blockRefId.Database != m_dbWrapper.db)
					bDiffDb = true;
			}

			ObjectId oIdOwnerBlock;
			BlockReference br = trans.GetObject(blockRefId) as BlockReference;
			if (null != br && br.Visible)
			{
				string prevItem = appendHandleToLastItem(items, blockRefId);

				oIdOwnerBlock = br.OwnerId;
				BlockTableRecord btrOwner = trans.GetObject(oIdOwnerBlock) as BlockTableRecord;
				if (null != btrOwner && isDesirableOwnerBlock(btrOwner))
				{
					// A layout owner in the drawing's own database is the top of the path: its
					// handle is appended and the walk stops. Inside an external drawing, only
					// model space continues, switching to the host's external block record so its
					// references are followed.
					if (btrOwner.IsLayout) // paperspace or modelspace
					{
						// check model space to see if it lives inside an xref
						if (bDiffDb)
						{
							if (! DxUtil.IsModelSpaceId(oIdOwnerBlock))
							{
								RemoveLastItem(items);
								return;
							}

							ObjectId oIdOwnerXref = DxUtil.GetOwnerXrefBtrId(blockRefId, m_dbWrapper.db);
							btrOwner = trans.GetObject(oIdOwnerXref) as BlockTableRecord;
						}
						else
						{
							appendHandleToLastItem(items, oIdOwnerBlock);
							return; // we have now reached the top of the hierarchy, it only remains to append handle parts
						}
					}

					ObjectIdCollection ids = btrOwner.GetBlockReferenceIds(true, true);
					if (null != ids && ids.Count > 0)
					{
						for (int i = 0; i < ids.Count; i++)
						{
							ObjectId oIdNext = ids[i];
							RecurseOwnership(oIdNext, items, processedItems, trans);

							// prevItem is the path up to and including this reference. A copy is
							// pushed before each further branch. For example, with owner
							// references R1 and R2, the items become "A1 R1…" and "A1 R2…".
							if ((i + 1) < ids.Count) // we need to create a new item for each block reference id
							{
								items.Add(prevItem);
							}
						}
					}
					else
					{
						// An owner block that nothing references drops this path.
						RemoveLastItem(items);
					}
				}
				else
				{
					RemoveLastItem(items);
				}
			}
		}

		private static void RemoveLastItem(ArrayList items)
		{
			if (items != null && items.Count > 0)
			{
				items.RemoveAt(items.Count - 1);
			}
		}
		#endregion



		#region Properties

		public System.Data.DataSet DataSet
		{
			get
			{
				return m_dataset;
			}
		}


		public Template Template
		{
			get
			{
				return m_template;
			}

			// Only a different template triggers Clear, and Clear runs before the new value is
			// stored. Assigning the same template keeps the extracted data.
			set
			{
				if (m_template != value)
				{
					Clear();
					m_template = value;
				}
			}
		}

		public bool Extracted
		{
            get
            {
				return m_bExtracted;
			}
		}


		public DxDataReport DataReport {
			get { return m_report; }
			set { m_report = value; }
		}

		//=======================================================
		// Keys and columns

		public System.Data.DataTable KeyTable
		{
			get
			{
				return m_keyTable;
			}
		}


		public System.Data.DataTable ExtractedDataTable
		{
			get
			{
				return m_extractedDataTable;
			}
		}


		public System.Data.DataTable PropertyInfoTable
		{
			get
			{
				return m_propertyInfoTable;
			}
		}


		/// <summary>
		/// Created on first access. Clear nulls the field, so the next access gives an empty map.
		/// </summary>
		public Hashtable BlockToImageMap
		{
			get
			{
				if (m_blockNameToImageMap == null)
					m_blockNameToImageMap = new Hashtable();

				return m_blockNameToImageMap;
			}
		}


		#endregion Properties


		#region Member variables

		/// <summary>
		/// Set by Extract after its file loop and reset by Clear.
		/// </summary>
		protected bool m_bExtracted = false;
		protected bool m_bExtractAll = false;

		protected int m_keycount = 0;

		protected Template m_template;

		protected System.Data.DataSet m_dataset;
		
		protected System.Data.DataTable m_keyTable;
		protected System.Data.DataTable m_propertyInfoTable;
		protected System.Data.DataTable m_extractedDataTable;
		
		protected DxPropertyExtractors m_usedPropExtractors; // temporary storage for extractors needed after the objectEnumerator
        protected DxColumns m_usedPropColumns;

		protected string[] m_propNames; // used propnames for IDxObjectDefinition
		protected Hashtable m_iterToExtractorMap; // caches extractors valid for each enumerator so we don't do this many, many times

		private delegate void ExportProgress(object sender, ExportProgressEventArgs ea);

		protected DxDataReport m_report;

		//===========================
		// files/block name mapping to block images

		protected Hashtable m_blockNameToImageMap;

		//===========================
		// database and wrapper objects  used to get objects during the extraction process

		protected DatabaseWrapper m_dbWrapper;


		#endregion Member variables


		#region Interop imports
		[DllImport("GDI32.DLL")]
		public extern static int DeleteObject(IntPtr hObject);
		#endregion
		   
		 
		/// <summary>
		/// m_dbWrapper is disposed per drawing in ExtractFromOneFile, not here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				ReleaseManaged();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( (object)this );
		}
	}
}
