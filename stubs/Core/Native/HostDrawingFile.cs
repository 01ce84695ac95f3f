// Stand-in for the host CAD's drawing file: a plain XML file that Read loads into a new database
// and Write writes a database to. The format (angles in degrees, handles in hexadecimal, points as
// "x,y" or "x,y,z"):
//   <drawing clayer="0">                     the current layer is optional ("0")
//     <layer name="Walls" color="1" off="false" frozen="false" locked="false" plottable="true"
//            description="" handle="10"/>    layer "0" is added when the file has none
//     <blockdef name="DOOR" origin="0,0,0" handle="11"> entities, and
//       <attdef tag="WIDTH" prompt="Width" value="900" position=".." height="1" rotation="0"
//               invisible="false" constant="false"/>
//     </blockdef>
//     <line start="0,0" end="10,0"/>  <circle center="5,5" radius="2"/>
//     <text position="0,10" height="2.5" rotation="0" widthfactor="1" value="Hello"/>
//     <insert name="DOOR" position="20,0" scale="1" rotation="90">   scale: "s" or "x,y,z"
//       <attribute tag="WIDTH" value="800" position=".." height=".." rotation=".." invisible="false"/>
//     </insert>
//     <paperspace> entities </paperspace>
//   </drawing>
// Entities directly under <drawing> are in model space. Every entity (and <attribute>) may have
// handle, layer (default "0"; a layer the file does not list is added), color ("bylayer", the
// default, "byblock", a palette index 1-255 or "r,g,b"), linetype ("ByLayer") and visible
// ("true"). An attribute's placement defaults to its definition's under the insert's transform.
// Objects without a handle get free handles above the highest one in the file.
// Data extraction adds (all optional):
//   <drawing insunits="Millimeters" lunits="2" luprec="4" aunits="0" auprec="0" editingtime="90">
//     insunits is a UnitsValue name or number; editingtime (TDINDWG) is in minutes
//   <summary title="" subject="" author="" keywords="" comments="" hyperlinkbase=""
//            lastsavedby="" revisionnumber="">  the drawing's properties, with
//     <custom name="Project" value="P-12"/>    custom properties, in order
//   </summary>
//   <blockdef name="DOOR"> ... <dynprop name="Width" type="distance" value="900" show="true"
//            readonly="false" description=""/>  a dynamic block: type is distance, angular
//   </blockdef>                                   (value in degrees), area or text
//   <insert name="DOOR" ...><dynprop name="Width" value="1000"/></insert>  the reference's own
//   <xref name="SITE" path="site.dwg" handle=".."/>  an external reference (path relative to this
//     file): a block holding the lines, circles and texts of that drawing's model space; a file
//     not found leaves the block unresolved. <insert name="SITE"> places it.
//   <mleader block="TAG" position="x,y"><attribute tag="NO" value="7"/></mleader>  a multileader
//     showing a block, with its attributes' values
//   any entity may have hyperlink="url" (and hyperlinkdescription="text").
// Tables and data links (data extraction's linked tables):
//   <drawing dxeval="33">  when data extraction tables are checked and updated (DXEVAL bits)
//   <datalink name="Doors" adapter="adapter id" connection="doors.dxe" description="" tooltip=""
//             updateoption="0" handle=".."/>  a data link, filed under its name in the named
//     objects dictionary's ACAD_DATALINK dictionary
//   <table position="x,y" datalink="Doors" linkcell="0,0">  a table (an entity), linked from the
//     <row><cell value="Count"/><cell/></row>               cell on to the data link; each <row>
//   </table>          lists its cells, a cell without value is empty; values are read as text
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

internal static class HostDrawingFile
{
    private static readonly string[] EntityAttributes = { "handle", "layer", "color", "linetype", "visible", "hyperlink", "hyperlinkdescription" };

    /// <summary>
    /// A drawing file that cannot be read; the message tells where and why.
    /// </summary>
    internal sealed class FormatException : System.Exception
    {
        public FormatException(XObject node, string message)
            : base(Where(node) + message)
        {
        }

        private static string Where(XObject node)
        {
            IXmlLineInfo info = node;
            return info != null && info.HasLineInfo() ? "line " + info.LineNumber + ": " : "";
        }
    }

    #region reading
    /// <summary>
    /// A new database holding the drawing in the file; a file not in the format throws
    /// FormatException.
    /// </summary>
    public static Database Read(string path)
    {
        Database db = new Database(false, false);
        Read(db, path);
        return db;
    }

    /// <summary>
    /// Reads the drawing in the file into the database, which must be empty.
    /// </summary>
    internal static void Read(Database db, string path)
    {
        XDocument document;
        try
        {
            document = XDocument.Load(path, LoadOptions.SetLineInfo);
        }
        catch (XmlException e)
        {
            throw new FormatException(null, e.Message);
        }
        XElement root = document.Root;
        if (root.Name != "drawing")
        {
            throw new FormatException(root, "the root element must be <drawing>");
        }
        CheckAttributes(root, "clayer", "insunits", "lunits", "luprec", "aunits", "auprec", "editingtime", "dxeval");

        long highest = 0;
        HashSet<long> handles = new HashSet<long>();
        foreach (XElement element in root.DescendantsAndSelf())
        {
            if (element.Attribute("handle") != null)
            {
                long handle = ParseHandle(element.Attribute("handle"));
                if (!handles.Add(handle))
                {
                    throw new FormatException(element, "handle " + element.Attribute("handle").Value + " is used twice");
                }
                highest = Math.Max(highest, handle);
            }
        }

        db.SetHandseed(highest + 1);
        db.CreateTables();
        foreach (XElement element in root.Elements("layer"))
        {
            ReadLayer(db, element);
        }
        if (db.FindLayer("0") == null)
        {
            AddLayer(db, "0", 0);
        }
        BlockTableRecord modelSpace = AddBlock(db, BlockTableRecord.ModelSpace, 0);
        BlockTableRecord paperSpace = AddBlock(db, BlockTableRecord.PaperSpace, 0);
        List<KeyValuePair<XElement, BlockTableRecord>> blocks = new List<KeyValuePair<XElement, BlockTableRecord>>();
        foreach (XElement element in root.Elements("blockdef"))
        {
            CheckAttributes(element, "name", "origin", "handle");
            string name = Required(element, "name");
            if (BlockTableRecord.IsLayoutName(name) || db.FindBlock(name) != null)
            {
                throw new FormatException(element, "block \"" + name + "\" is defined twice");
            }
            BlockTableRecord block = AddBlock(db, name, OptionalHandle(element));
            block.Origin = OptionalPoint(element, "origin", Point3d.Origin);
            blocks.Add(new KeyValuePair<XElement, BlockTableRecord>(element, block));
        }
        foreach (XElement element in root.Elements("xref"))
        {
            CheckAttributes(element, "name", "path", "handle");
            string name = Required(element, "name");
            if (BlockTableRecord.IsLayoutName(name) || db.FindBlock(name) != null)
            {
                throw new FormatException(element, "block \"" + name + "\" is defined twice");
            }
            ReadXref(db, AddBlock(db, name, OptionalHandle(element)), element, path);
        }
        foreach (XElement element in root.Elements("datalink"))
        {
            ReadDataLink(db, element);
        }
        foreach (KeyValuePair<XElement, BlockTableRecord> block in blocks)
        {
            ReadDynamicProperties(block.Key, block.Value);
            ReadEntities(db, block.Key, block.Value, true);
        }
        ReadHeader(db, root);
        foreach (XElement element in root.Elements())
        {
            string kind = element.Name.LocalName;
            if (kind == "paperspace")
            {
                CheckAttributes(element);
                ReadEntities(db, element, paperSpace, false);
            }
            else if (kind != "layer" && kind != "blockdef" && kind != "xref" && kind != "summary" && kind != "datalink")
            {
                ReadEntity(db, element, modelSpace, false);
            }
        }
        XAttribute clayer = root.Attribute("clayer");
        if (clayer != null)
        {
            LayerTableRecord layer = db.FindLayer(clayer.Value);
            if (layer == null)
            {
                throw new FormatException(clayer, "no layer named \"" + clayer.Value + "\"");
            }
            db.SetClayer(layer.ObjectId);
        }
        else
        {
            db.SetClayer(db.FindLayer("0").ObjectId);
        }
        db.CreateDictionaries();
        DataLink[] links = db.Objects().OfType<DataLink>().ToArray();
        if (links.Length > 0)
        {
            DBDictionary dictionary = new DBDictionary();
            ((DBDictionary)Database.ObjectFromId(db.NamedObjectsDictionaryId)).AddEntry("ACAD_DATALINK", dictionary);
            dictionary.SetOpen(OpenMode.ForWrite);
            foreach (DataLink link in links)
            {
                dictionary.SetAt(link.Name, link);
            }
        }
        foreach (DBObject obj in db.Objects())
        {
            obj.SetClosed();
        }
        db.Filename = path;
    }

    /// <summary>
    /// The units, the editing time and the summary information.
    /// </summary>
    private static void ReadHeader(Database db, XElement root)
    {
        XAttribute insunits = root.Attribute("insunits");
        if (insunits != null)
        {
            UnitsValue units;
            if (!Enum.TryParse(insunits.Value.Trim(), true, out units) || !Enum.IsDefined(typeof(UnitsValue), units))
            {
                throw new FormatException(insunits, "insunits is a unit name or number, not \"" + insunits.Value + "\"");
            }
            db.Insunits = units;
        }
        try
        {
            db.Lunits = OptionalInteger(root, "lunits", db.Lunits);
            db.Luprec = OptionalInteger(root, "luprec", db.Luprec);
            db.Aunits = OptionalInteger(root, "aunits", db.Aunits);
            db.Auprec = OptionalInteger(root, "auprec", db.Auprec);
        }
        catch (EvnoTec.ZaldeLix.Runtime.Exception)
        {
            throw new FormatException(root, "lunits is 1-5, aunits 0-4, luprec and auprec 0-8");
        }
        db.DxEval = OptionalInteger(root, "dxeval", 0);
        if (root.Attribute("editingtime") != null)
        {
            db.SetTdindwg(TimeSpan.FromMinutes(ParseNumbers(root.Attribute("editingtime"), 1, 1)[0]));
        }
        XElement[] summaries = root.Elements("summary").ToArray();
        if (summaries.Length > 1)
        {
            throw new FormatException(summaries[1], "a drawing has one <summary>");
        }
        if (summaries.Length == 1)
        {
            XElement summary = summaries[0];
            CheckAttributes(summary, "title", "subject", "author", "keywords", "comments", "hyperlinkbase", "lastsavedby", "revisionnumber");
            DatabaseSummaryInfo info = db.SummaryInfo;
            info.Title = (string)summary.Attribute("title") ?? "";
            info.Subject = (string)summary.Attribute("subject") ?? "";
            info.Author = (string)summary.Attribute("author") ?? "";
            info.Keywords = (string)summary.Attribute("keywords") ?? "";
            info.Comments = (string)summary.Attribute("comments") ?? "";
            info.HyperlinkBase = (string)summary.Attribute("hyperlinkbase") ?? "";
            info.LastSavedBy = (string)summary.Attribute("lastsavedby") ?? "";
            info.RevisionNumber = (string)summary.Attribute("revisionnumber") ?? "";
            foreach (XElement custom in summary.Elements())
            {
                if (custom.Name != "custom")
                {
                    throw new FormatException(custom, "a <summary> holds only <custom> elements");
                }
                CheckAttributes(custom, "name", "value");
                try
                {
                    info.AddCustomSummaryInfo(Required(custom, "name"), (string)custom.Attribute("value") ?? "");
                }
                catch (EvnoTec.ZaldeLix.Runtime.Exception e)
                {
                    throw new FormatException(custom, "custom property " + e.Message + " is listed twice");
                }
            }
        }
    }

    /// <summary>
    /// The external reference's drawing, read on its own, and its model space's lines, circles and
    /// texts, copied into the block.
    /// </summary>
    private static void ReadXref(Database db, BlockTableRecord block, XElement element, string hostPath)
    {
        string xrefPath = Required(element, "path");
        string fullPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(hostPath)), xrefPath));
        if (!File.Exists(fullPath) || string.Equals(fullPath, Path.GetFullPath(hostPath), StringComparison.OrdinalIgnoreCase))
        {
            block.SetXref(xrefPath, null);
            return;
        }
        Database xrefDb = Read(fullPath);
        block.SetXref(xrefPath, xrefDb);
        XElement xrefRoot = XDocument.Load(fullPath).Root;
        // The copied entities keep their own layer names and go straight into this database's
        // block. A layer such as Walls in the xref therefore joins or creates this drawing's
        // Walls. The host keeps an xref's layers apart, under names prefixed with the xref's block
        // name.
        foreach (XElement entity in xrefRoot.Elements())
        {
            string kind = entity.Name.LocalName;
            if (kind == "line" || kind == "circle" || kind == "text")
            {
                XElement copy = new XElement(entity);
                copy.SetAttributeValue("handle", null);
                ReadEntity(db, copy, block, true);
            }
        }
    }

    /// <summary>
    /// The block's dynamic properties, in order.
    /// </summary>
    private static void ReadDynamicProperties(XElement element, BlockTableRecord block)
    {
        foreach (XElement child in element.Elements("dynprop"))
        {
            CheckAttributes(child, "name", "type", "value", "show", "readonly", "description");
            DynamicPropertyDefinition definition = new DynamicPropertyDefinition();
            definition.Name = Required(child, "name");
            if (block.DynamicProperties.Exists(d => string.Equals(d.Name, definition.Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new FormatException(child, "dynamic property \"" + definition.Name + "\" is defined twice");
            }
            string type = ((string)child.Attribute("type") ?? "text").Trim().ToLowerInvariant();
            switch (type)
            {
                case "distance": definition.UnitsType = DynamicBlockReferencePropertyUnitsType.Distance; break;
                case "angular": definition.UnitsType = DynamicBlockReferencePropertyUnitsType.Angular; break;
                case "area": definition.UnitsType = DynamicBlockReferencePropertyUnitsType.Area; break;
                case "text": definition.UnitsType = DynamicBlockReferencePropertyUnitsType.Undefined; break;
                default: throw new FormatException(child.Attribute("type"), "type is distance, angular, area or text, not \"" + type + "\"");
            }
            definition.DefaultValue = DynamicValue(child, definition, "0");
            definition.Show = OptionalBool(child, "show", true);
            definition.ReadOnly = OptionalBool(child, "readonly", false);
            definition.Description = (string)child.Attribute("description") ?? "";
            block.DynamicProperties.Add(definition);
        }
    }

    /// <summary>
    /// The value as the database keeps it: numbers in invariant text, angles in radians.
    /// </summary>
    private static string DynamicValue(XElement element, DynamicPropertyDefinition definition, string defaultNumber)
    {
        XAttribute value = element.Attribute("value");
        if (definition.UnitsType == DynamicBlockReferencePropertyUnitsType.Undefined)
        {
            return value == null ? "" : value.Value;
        }
        if (value == null)
        {
            return defaultNumber;
        }
        double number = ParseNumbers(value, 1, 1)[0];
        if (definition.UnitsType == DynamicBlockReferencePropertyUnitsType.Angular)
        {
            number = number * Math.PI / 180.0;
        }
        return number.ToString("R", CultureInfo.InvariantCulture);
    }

    private static int OptionalInteger(XElement element, string name, int defaultValue)
    {
        XAttribute attribute = element.Attribute(name);
        if (attribute == null)
        {
            return defaultValue;
        }
        double value = ParseNumbers(attribute, 1, 1)[0];
        if (value != Math.Floor(value))
        {
            throw new FormatException(attribute, name + " is a whole number");
        }
        return (int)value;
    }

    private static void ReadLayer(Database db, XElement element)
    {
        CheckAttributes(element, "name", "color", "off", "frozen", "locked", "plottable", "description", "handle");
        string name = Required(element, "name");
        try
        {
            SymbolTableRecord.CheckName(name);
        }
        catch (EvnoTec.ZaldeLix.Runtime.Exception e)
        {
            throw new FormatException(element, e.Message);
        }
        if (db.FindLayer(name) != null)
        {
            throw new FormatException(element, "layer \"" + name + "\" is listed twice");
        }
        LayerTableRecord layer = AddLayer(db, name, OptionalHandle(element));
        XAttribute color = element.Attribute("color");
        if (color != null)
        {
            Color value = ParseColor(color);
            if (value.IsByLayer || value.IsByBlock)
            {
                throw new FormatException(color, "a layer's color is an index or \"r,g,b\"");
            }
            layer.Color = value;
        }
        layer.IsOff = OptionalBool(element, "off", false);
        layer.IsFrozen = OptionalBool(element, "frozen", false);
        layer.IsLocked = OptionalBool(element, "locked", false);
        layer.IsPlottable = OptionalBool(element, "plottable", true);
        layer.Description = (string)element.Attribute("description") ?? "";
    }

    /// <summary>
    /// The record is written while it is still outside the database, then added.
    /// </summary>
    private static LayerTableRecord AddLayer(Database db, string name, long handle)
    {
        LayerTableRecord layer = new LayerTableRecord();
        layer.SetName(name);
        db.LayerTable.AddRecord(layer, handle);
        layer.SetOpen(OpenMode.ForWrite);
        return layer;
    }

    private static BlockTableRecord AddBlock(Database db, string name, long handle)
    {
        BlockTableRecord block = new BlockTableRecord();
        block.SetName(name);
        db.BlockTable.AddRecord(block, handle);
        block.SetOpen(OpenMode.ForWrite);
        return block;
    }

    private static void ReadEntities(Database db, XElement parent, BlockTableRecord block, bool inBlock)
    {
        foreach (XElement element in parent.Elements())
        {
            if (inBlock && element.Name == "dynprop")
            {
                continue;
            }
            ReadEntity(db, element, block, inBlock);
        }
    }

    private static void ReadEntity(Database db, XElement element, BlockTableRecord block, bool inBlock)
    {
        Entity entity;
        switch (element.Name.LocalName)
        {
            case "line":
                CheckAttributes(element, EntityAttributes, "start", "end");
                entity = new Line(RequiredPoint(element, "start"), RequiredPoint(element, "end"));
                break;
            case "circle":
                CheckAttributes(element, EntityAttributes, "center", "radius");
                Circle circle = new Circle();
                circle.Center = RequiredPoint(element, "center");
                circle.Radius = Positive(element, "radius", null);
                entity = circle;
                break;
            case "text":
                CheckAttributes(element, EntityAttributes, "position", "height", "rotation", "widthfactor", "value");
                DBText text = new DBText();
                ReadText(element, text, null);
                entity = text;
                break;
            case "attdef":
                if (!inBlock)
                {
                    throw new FormatException(element, "<attdef> belongs in a <blockdef>");
                }
                CheckAttributes(element, EntityAttributes, "tag", "prompt", "value", "position", "height", "rotation", "widthfactor", "invisible", "constant");
                AttributeDefinition definition = new AttributeDefinition();
                definition.Tag = Required(element, "tag");
                definition.Prompt = (string)element.Attribute("prompt") ?? "";
                ReadText(element, definition, null);
                definition.Invisible = OptionalBool(element, "invisible", false);
                definition.Constant = OptionalBool(element, "constant", false);
                entity = definition;
                break;
            case "insert":
                CheckAttributes(element, EntityAttributes, "name", "position", "scale", "rotation");
                ReadInsert(db, element, block);
                return;
            case "mleader":
                CheckAttributes(element, EntityAttributes, "block", "position");
                ReadMLeader(db, element, block);
                return;
            case "table":
                CheckAttributes(element, EntityAttributes, "position", "datalink", "linkcell");
                ReadTable(db, element, block);
                return;
            default:
                throw new FormatException(element, "unknown element <" + element.Name + ">");
        }
        if (element.HasElements)
        {
            throw new FormatException(element, "<" + element.Name + "> has no child elements");
        }
        ReadCommon(db, element, entity);
        block.AddEntity(entity, OptionalHandle(element));
        entity.SetOpen(OpenMode.ForWrite);
    }

    /// <summary>
    /// A data link, in the database but in no dictionary until the drawing's dictionaries exist.
    /// </summary>
    private static void ReadDataLink(Database db, XElement element)
    {
        CheckAttributes(element, "name", "adapter", "connection", "description", "tooltip", "updateoption", "handle");
        DataLink link = new DataLink();
        link.Name = Required(element, "name");
        if (FindDataLink(db, link.Name) != null)
        {
            throw new FormatException(element, "data link \"" + link.Name + "\" is listed twice");
        }
        link.DataAdapterId = Required(element, "adapter");
        link.ConnectionString = (string)element.Attribute("connection") ?? "";
        link.Description = (string)element.Attribute("description") ?? "";
        link.ToolTip = (string)element.Attribute("tooltip") ?? "";
        link.UpdateOption = OptionalInteger(element, "updateoption", 0);
        db.AddObject(link, ObjectId.Null, OptionalHandle(element));
        link.SetOpen(OpenMode.ForWrite);
    }

    private static DataLink FindDataLink(Database db, string name)
    {
        return db.Objects().OfType<DataLink>().FirstOrDefault(l => !l.IsErased && string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The table's size is its number of rows by its longest row's number of cells.
    /// </summary>
    private static void ReadTable(Database db, XElement element, BlockTableRecord owner)
    {
        XElement[] rows = element.Elements().ToArray();
        foreach (XElement child in rows.Concat(rows.SelectMany(r => r.Elements())))
        {
            if (child.Name != (child.Parent == element ? "row" : "cell") || child.Name == "cell" && child.HasElements)
            {
                throw new FormatException(child, "a <table> holds <row> elements of <cell> elements");
            }
            CheckAttributes(child, child.Name == "row" ? new string[0] : new[] { "value" });
        }
        int columns = rows.Length == 0 ? 0 : rows.Max(r => r.Elements().Count());
        if (columns == 0)
        {
            throw new FormatException(element, "a <table> has at least one cell");
        }
        Table table = new Table();
        table.Position = OptionalPoint(element, "position", Point3d.Origin);
        ReadCommon(db, element, table);
        owner.AddEntity(table, OptionalHandle(element));
        table.SetOpen(OpenMode.ForWrite);
        table.SetSize(rows.Length, columns);
        for (int r = 0; r < rows.Length; r++)
        {
            int c = 0;
            foreach (XElement cell in rows[r].Elements())
            {
                table.SetCellValue(r, c++, (string)cell.Attribute("value"));
            }
        }
        XAttribute name = element.Attribute("datalink");
        if (name != null)
        {
            DataLink link = FindDataLink(db, name.Value);
            if (link == null)
            {
                throw new FormatException(name, "no data link named \"" + name.Value + "\"");
            }
            double[] cell = element.Attribute("linkcell") == null ? new double[2] : ParseNumbers(element.Attribute("linkcell"), 2, 2);
            if (cell[0] < 0 || cell[1] < 0 || cell[0] >= rows.Length || cell[1] >= columns)
            {
                throw new FormatException(element.Attribute("linkcell"), "linkcell is the row and column of a cell of the table");
            }
            table.SetDataLink((int)cell[0], (int)cell[1], link.ObjectId, false);
        }
    }

    private static void ReadInsert(Database db, XElement element, BlockTableRecord owner)
    {
        string name = Required(element, "name");
        BlockTableRecord block = db.FindBlock(name);
        if (block == null || block.IsLayout)
        {
            throw new FormatException(element, "no block named \"" + name + "\"");
        }
        if (block == owner)
        {
            throw new FormatException(element, "block \"" + name + "\" cannot hold a reference to itself");
        }
        BlockReference reference = new BlockReference(RequiredPoint(element, "position"), block.ObjectId);
        XAttribute scale = element.Attribute("scale");
        if (scale != null)
        {
            double[] factors = ParseNumbers(scale, 1, 3);
            reference.ScaleFactors = factors.Length == 1 ? new Scale3d(factors[0]) : new Scale3d(factors[0], factors[1], factors.Length > 2 ? factors[2] : 1.0);
        }
        reference.Rotation = OptionalAngle(element, "rotation");
        ReadCommon(db, element, reference);
        owner.AddEntity(reference, OptionalHandle(element));
        reference.SetOpen(OpenMode.ForWrite);
        foreach (XElement child in element.Elements())
        {
            if (child.Name == "dynprop")
            {
                CheckAttributes(child, "name", "value");
                string property = Required(child, "name");
                DynamicPropertyDefinition dynamicDefinition = block.DynamicProperties.Find(d => string.Equals(d.Name, property, StringComparison.OrdinalIgnoreCase));
                if (dynamicDefinition == null)
                {
                    throw new FormatException(child, "block \"" + name + "\" has no dynamic property \"" + property + "\"");
                }
                reference.SetDynamicValue(dynamicDefinition.Name, DynamicValue(child, dynamicDefinition, dynamicDefinition.DefaultValue));
                continue;
            }
            if (child.Name != "attribute")
            {
                throw new FormatException(child, "an <insert> holds only <attribute> and <dynprop> elements");
            }
            CheckAttributes(child, EntityAttributes, "tag", "value", "position", "height", "rotation", "widthfactor", "invisible");
            AttributeReference attribute = new AttributeReference();
            string tag = Required(child, "tag");
            AttributeDefinition definition = block.Entities().OfType<AttributeDefinition>().FirstOrDefault(d => string.Equals(d.Tag, tag, StringComparison.OrdinalIgnoreCase));
            if (definition != null)
            {
                attribute.SetAttributeFromBlock(definition, reference.BlockTransform);
            }
            else
            {
                attribute.Position = reference.Position;
            }
            attribute.Tag = tag;
            attribute.SetLayerName(reference.Layer);
            ReadText(child, attribute, attribute);
            attribute.Invisible = OptionalBool(child, "invisible", attribute.Invisible);
            ReadCommon(db, child, attribute);
            reference.AttributeCollection.Append(attribute, OptionalHandle(child));
            attribute.SetOpen(OpenMode.ForWrite);
        }
    }

    private static void ReadMLeader(Database db, XElement element, BlockTableRecord owner)
    {
        string name = Required(element, "block");
        BlockTableRecord block = db.FindBlock(name);
        if (block == null || block.IsLayout)
        {
            throw new FormatException(element, "no block named \"" + name + "\"");
        }
        MLeader leader = new MLeader();
        leader.BlockContentId = block.ObjectId;
        leader.BlockPosition = RequiredPoint(element, "position");
        ReadCommon(db, element, leader);
        owner.AddEntity(leader, OptionalHandle(element));
        leader.SetOpen(OpenMode.ForWrite);
        foreach (XElement child in element.Elements())
        {
            if (child.Name != "attribute")
            {
                throw new FormatException(child, "an <mleader> holds only <attribute> elements");
            }
            CheckAttributes(child, "tag", "value");
            string tag = Required(child, "tag");
            AttributeDefinition definition = block.Entities().OfType<AttributeDefinition>().FirstOrDefault(d => string.Equals(d.Tag, tag, StringComparison.OrdinalIgnoreCase));
            if (definition == null)
            {
                throw new FormatException(child, "block \"" + name + "\" has no attribute \"" + tag + "\"");
            }
            AttributeReference value = new AttributeReference();
            value.TextString = (string)child.Attribute("value") ?? "";
            leader.SetBlockAttribute(definition.ObjectId, value);
        }
    }

    /// <summary>
    /// The text's attributes; those not given keep the defaults' values (or the text's own).
    /// </summary>
    private static void ReadText(XElement element, DBText text, DBText defaults)
    {
        text.TextString = (string)element.Attribute("value") ?? (defaults == null ? "" : defaults.TextString);
        text.Position = element.Attribute("position") != null || defaults == null ? RequiredPoint(element, "position") : defaults.Position;
        text.Height = Positive(element, "height", defaults == null ? 1.0 : defaults.Height);
        text.Rotation = element.Attribute("rotation") != null || defaults == null ? OptionalAngle(element, "rotation") : defaults.Rotation;
        text.WidthFactor = Positive(element, "widthfactor", defaults == null ? 1.0 : defaults.WidthFactor);
    }

    private static void ReadCommon(Database db, XElement element, Entity entity)
    {
        XAttribute layer = element.Attribute("layer");
        if (layer != null)
        {
            try
            {
                SymbolTableRecord.CheckName(layer.Value);
            }
            catch (EvnoTec.ZaldeLix.Runtime.Exception e)
            {
                throw new FormatException(layer, e.Message);
            }
            LayerTableRecord record = db.FindLayer(layer.Value) ?? AddLayer(db, layer.Value, 0);
            entity.SetLayerName(record.Name);
        }
        else if (!entity.HasLayer)
        {
            entity.SetLayerName("0");
        }
        XAttribute color = element.Attribute("color");
        if (color != null)
        {
            entity.Color = ParseColor(color);
        }
        entity.Linetype = (string)element.Attribute("linetype") ?? "ByLayer";
        entity.Visible = OptionalBool(element, "visible", true);
        XAttribute hyperlink = element.Attribute("hyperlink");
        if (hyperlink != null)
        {
            HyperLink link = new HyperLink();
            link.Name = hyperlink.Value;
            link.Description = (string)element.Attribute("hyperlinkdescription") ?? "";
            entity.Hyperlinks.Add(link);
        }
    }
    #endregion

    #region values
    private static void CheckAttributes(XElement element, params string[] allowed)
    {
        CheckAttributes(element, new string[0], allowed);
    }

    private static void CheckAttributes(XElement element, string[] common, params string[] allowed)
    {
        foreach (XAttribute attribute in element.Attributes())
        {
            string name = attribute.Name.LocalName;
            if (Array.IndexOf(common, name) < 0 && Array.IndexOf(allowed, name) < 0)
            {
                throw new FormatException(attribute, "<" + element.Name + "> has no attribute \"" + name + "\"");
            }
        }
    }

    private static string Required(XElement element, string name)
    {
        XAttribute attribute = element.Attribute(name);
        if (attribute == null || attribute.Value.Length == 0)
        {
            throw new FormatException(element, "<" + element.Name + "> needs " + name + "=\"...\"");
        }
        return attribute.Value;
    }

    private static long ParseHandle(XAttribute attribute)
    {
        long handle;
        if (!long.TryParse(attribute.Value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out handle) || handle <= 0)
        {
            throw new FormatException(attribute, "a handle is a hexadecimal number above 0, not \"" + attribute.Value + "\"");
        }
        return handle;
    }

    private static long OptionalHandle(XElement element)
    {
        XAttribute attribute = element.Attribute("handle");
        return attribute == null ? 0 : ParseHandle(attribute);
    }

    private static double[] ParseNumbers(XAttribute attribute, int min, int max)
    {
        string[] parts = attribute.Value.Split(',');
        double[] values = new double[parts.Length];
        bool valid = parts.Length >= min && parts.Length <= max;
        for (int i = 0; valid && i < parts.Length; i++)
        {
            valid = double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]) && !double.IsNaN(values[i]) && !double.IsInfinity(values[i]);
        }
        if (!valid)
        {
            throw new FormatException(attribute, attribute.Name + "=\"" + attribute.Value + "\" is not " + (max == 1 ? "a number" : min == 1 ? "a number or \"x,y,z\"" : "a point \"x,y\" or \"x,y,z\""));
        }
        return values;
    }

    private static Point3d RequiredPoint(XElement element, string name)
    {
        Required(element, name);
        return OptionalPoint(element, name, Point3d.Origin);
    }

    private static Point3d OptionalPoint(XElement element, string name, Point3d defaultValue)
    {
        XAttribute attribute = element.Attribute(name);
        if (attribute == null)
        {
            return defaultValue;
        }
        double[] xyz = ParseNumbers(attribute, 2, 3);
        return new Point3d(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0.0);
    }

    private static double Positive(XElement element, string name, double? defaultValue)
    {
        XAttribute attribute = element.Attribute(name);
        if (attribute == null && defaultValue.HasValue)
        {
            return defaultValue.Value;
        }
        Required(element, name);
        double value = ParseNumbers(attribute, 1, 1)[0];
        if (!(value > 0.0))
        {
            throw new FormatException(attribute, name + " must be above 0");
        }
        return value;
    }

    /// <summary>
    /// Degrees in the file, radians in the database.
    /// </summary>
    private static double OptionalAngle(XElement element, string name)
    {
        XAttribute attribute = element.Attribute(name);
        return attribute == null ? 0.0 : ParseNumbers(attribute, 1, 1)[0] * Math.PI / 180.0;
    }

    private static bool OptionalBool(XElement element, string name, bool defaultValue)
    {
        XAttribute attribute = element.Attribute(name);
        if (attribute == null)
        {
            return defaultValue;
        }
        switch (attribute.Value.Trim().ToLowerInvariant())
        {
            case "true":
            case "yes":
            case "1":
                return true;
            case "false":
            case "no":
            case "0":
                return false;
            default:
                throw new FormatException(attribute, name + " is \"true\" or \"false\", not \"" + attribute.Value + "\"");
        }
    }

    private static Color ParseColor(XAttribute attribute)
    {
        string text = attribute.Value.Trim();
        if (string.Equals(text, "bylayer", StringComparison.OrdinalIgnoreCase))
        {
            return Color.FromColorIndex(ColorMethod.ByLayer, 256);
        }
        if (string.Equals(text, "byblock", StringComparison.OrdinalIgnoreCase))
        {
            return Color.FromColorIndex(ColorMethod.ByBlock, 0);
        }
        string[] parts = text.Split(',');
        byte[] rgb = new byte[3];
        short index;
        if (parts.Length == 1 && short.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) && index >= 1 && index <= 255)
        {
            return Color.FromColorIndex(ColorMethod.ByAci, index);
        }
        if (parts.Length == 3 && byte.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out rgb[0]) &&
            byte.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out rgb[1]) &&
            byte.TryParse(parts[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out rgb[2]))
        {
            return Color.FromRgb(rgb[0], rgb[1], rgb[2]);
        }
        throw new FormatException(attribute, "a color is \"bylayer\", \"byblock\", 1-255 or \"r,g,b\", not \"" + attribute.Value + "\"");
    }
    #endregion

    #region writing
    /// <summary>
    /// Writes the database to the file in the format Read reads (erased objects are left out),
    /// and makes the file the database's.
    /// </summary>
    public static void Write(Database db, string path)
    {
        // Write keeps only what this format carries. Entities other than lines, circles, texts,
        // attribute definitions, tables, block references and multileaders that show a block are
        // left out. Texts keep only their value, position, height, rotation and width factor. A
        // drawing saved by the host keeps every object and every property.
        XElement root = new XElement("drawing");
        LayerTableRecord clayer = Database.ObjectFromId(db.Clayer) as LayerTableRecord;
        if (clayer != null && clayer.Name != "0")
        {
            root.Add(new XAttribute("clayer", clayer.Name));
        }
        WriteHeader(db, root);
        foreach (ObjectId id in db.LayerTable.Records())
        {
            LayerTableRecord layer = (LayerTableRecord)Database.ObjectFromId(id);
            XElement element = new XElement("layer", new XAttribute("name", layer.Name), new XAttribute("handle", layer.Handle.ToString()), new XAttribute("color", ColorText(layer.Color)));
            AddFlag(element, "off", layer.IsOff, false);
            AddFlag(element, "frozen", layer.IsFrozen, false);
            AddFlag(element, "locked", layer.IsLocked, false);
            AddFlag(element, "plottable", layer.IsPlottable, true);
            if (layer.Description.Length > 0)
            {
                element.Add(new XAttribute("description", layer.Description));
            }
            root.Add(element);
        }
        foreach (DataLink link in db.Objects().OfType<DataLink>().Where(l => !l.IsErased))
        {
            XElement element = new XElement("datalink", new XAttribute("name", link.Name), new XAttribute("adapter", link.DataAdapterId), new XAttribute("connection", link.ConnectionString));
            foreach (XAttribute attribute in new[] { new XAttribute("description", link.Description), new XAttribute("tooltip", link.ToolTip), new XAttribute("updateoption", link.UpdateOption) })
            {
                if (attribute.Value.Length > 0 && attribute.Value != "0")
                {
                    element.Add(attribute);
                }
            }
            element.Add(new XAttribute("handle", link.Handle.ToString()));
            root.Add(element);
        }
        // A table's block is made anew when the table is read.
        HashSet<ObjectId> tableBlocks = new HashSet<ObjectId>(db.Objects().OfType<Table>().Select(t => t.BlockTableRecord));
        foreach (ObjectId id in db.BlockTable.Records())
        {
            BlockTableRecord block = (BlockTableRecord)Database.ObjectFromId(id);
            if (tableBlocks.Contains(id))
            {
                continue;
            }
            if (block.IsFromExternalReference)
            {
                root.Add(new XElement("xref", new XAttribute("name", block.Name), new XAttribute("path", block.PathName), new XAttribute("handle", block.Handle.ToString())));
            }
            else if (!block.IsLayout)
            {
                XElement element = new XElement("blockdef", new XAttribute("name", block.Name), new XAttribute("handle", block.Handle.ToString()));
                if (block.Origin != Point3d.Origin)
                {
                    element.Add(new XAttribute("origin", PointText(block.Origin)));
                }
                foreach (DynamicPropertyDefinition definition in block.DynamicProperties)
                {
                    XElement dynprop = new XElement("dynprop", new XAttribute("name", definition.Name), new XAttribute("type", DynamicTypeText(definition.UnitsType)), new XAttribute("value", DynamicValueText(definition, definition.DefaultValue)));
                    AddFlag(dynprop, "show", definition.Show, true);
                    AddFlag(dynprop, "readonly", definition.ReadOnly, false);
                    if (definition.Description.Length > 0)
                    {
                        dynprop.Add(new XAttribute("description", definition.Description));
                    }
                    element.Add(dynprop);
                }
                WriteEntities(block, element);
                root.Add(element);
            }
        }
        WriteEntities(db.ModelSpace, root);
        BlockTableRecord paperSpace = db.FindBlock(BlockTableRecord.PaperSpace);
        if (paperSpace != null && paperSpace.Entities().Any())
        {
            XElement element = new XElement("paperspace");
            WriteEntities(paperSpace, element);
            root.Add(element);
        }
        new XDocument(root).Save(path);
        db.Filename = path;
    }

    private static void WriteEntities(BlockTableRecord block, XElement parent)
    {
        foreach (Entity entity in block.Entities())
        {
            XElement element = WriteEntity(entity);
            if (element != null)
            {
                parent.Add(element);
            }
        }
    }

    /// <summary>
    /// Null for a kind the format does not have.
    /// </summary>
    private static XElement WriteEntity(Entity entity)
    {
        XElement element;
        if (entity is Line)
        {
            Line line = (Line)entity;
            element = new XElement("line", new XAttribute("start", PointText(line.StartPoint)), new XAttribute("end", PointText(line.EndPoint)));
        }
        else if (entity is Circle)
        {
            Circle circle = (Circle)entity;
            element = new XElement("circle", new XAttribute("center", PointText(circle.Center)), new XAttribute("radius", Number(circle.Radius)));
        }
        else if (entity is AttributeDefinition)
        {
            AttributeDefinition definition = (AttributeDefinition)entity;
            element = new XElement("attdef", new XAttribute("tag", definition.Tag));
            if (definition.Prompt.Length > 0)
            {
                element.Add(new XAttribute("prompt", definition.Prompt));
            }
            WriteText(element, definition);
            AddFlag(element, "invisible", definition.Invisible, false);
            AddFlag(element, "constant", definition.Constant, false);
        }
        else if (entity is DBText)
        {
            element = new XElement("text");
            WriteText(element, (DBText)entity);
        }
        else if (entity is Table)
        {
            Table table = (Table)entity;
            element = new XElement("table", new XAttribute("position", PointText(table.Position)));
            for (int r = 0; r < table.NumRows; r++)
            {
                XElement row = new XElement("row");
                for (int c = 0; c < table.NumColumns; c++)
                {
                    object value = table.GetCellValue(r, c);
                    row.Add(value == null ? new XElement("cell") : new XElement("cell", new XAttribute("value", Convert.ToString(value, CultureInfo.InvariantCulture))));
                    // Only the first linked cell found is written as datalink and linkcell, so a
                    // table linked in more than one place keeps a single link after Write and
                    // Read. A cell value that is not text also comes back as text. The host keeps
                    // every link and the value's type.
                    DataLink link = Database.ObjectFromId(table.LinkedDataLink(r, c)) as DataLink;
                    if (link != null && element.Attribute("datalink") == null)
                    {
                        element.Add(new XAttribute("datalink", link.Name), new XAttribute("linkcell", r + "," + c));
                    }
                }
                element.Add(row);
            }
        }
        else if (entity is BlockReference)
        {
            BlockReference reference = (BlockReference)entity;
            element = new XElement("insert", new XAttribute("name", reference.Name), new XAttribute("position", PointText(reference.Position)));
            Scale3d scale = reference.ScaleFactors;
            if (scale.X != 1.0 || scale.Y != 1.0 || scale.Z != 1.0)
            {
                element.Add(new XAttribute("scale", scale.X == scale.Y && scale.Y == scale.Z ? Number(scale.X) : Number(scale.X) + "," + Number(scale.Y) + "," + Number(scale.Z)));
            }
            if (reference.Rotation != 0.0)
            {
                element.Add(new XAttribute("rotation", Degrees(reference.Rotation)));
            }
            BlockTableRecord block = Database.ObjectFromId(reference.BlockTableRecord) as BlockTableRecord;
            foreach (DynamicPropertyDefinition definition in block == null ? new List<DynamicPropertyDefinition>() : block.DynamicProperties)
            {
                string value;
                if (reference.TryGetDynamicValue(definition.Name, out value))
                {
                    element.Add(new XElement("dynprop", new XAttribute("name", definition.Name), new XAttribute("value", DynamicValueText(definition, value))));
                }
            }
            foreach (AttributeReference attribute in reference.Attributes())
            {
                XElement child = new XElement("attribute", new XAttribute("tag", attribute.Tag));
                WriteText(child, attribute);
                AddFlag(child, "invisible", attribute.Invisible, false);
                WriteCommon(child, attribute);
                element.Add(child);
            }
        }
        else if (entity is MLeader && !((MLeader)entity).BlockContentId.IsNull)
        {
            MLeader leader = (MLeader)entity;
            BlockTableRecord block = (BlockTableRecord)Database.ObjectFromId(leader.BlockContentId);
            element = new XElement("mleader", new XAttribute("block", block.Name), new XAttribute("position", PointText(leader.BlockPosition)));
            foreach (AttributeDefinition definition in block.Entities().OfType<AttributeDefinition>())
            {
                element.Add(new XElement("attribute", new XAttribute("tag", definition.Tag), new XAttribute("value", leader.GetBlockAttribute(definition.ObjectId).TextString)));
            }
        }
        else
        {
            return null;
        }
        WriteCommon(element, entity);
        return element;
    }

    private static void WriteText(XElement element, DBText text)
    {
        element.Add(new XAttribute("value", text.TextString), new XAttribute("position", PointText(text.Position)), new XAttribute("height", Number(text.Height)));
        if (text.Rotation != 0.0)
        {
            element.Add(new XAttribute("rotation", Degrees(text.Rotation)));
        }
        if (text.WidthFactor != 1.0)
        {
            element.Add(new XAttribute("widthfactor", Number(text.WidthFactor)));
        }
    }

    /// <summary>
    /// The handle and layer come first.
    /// </summary>
    private static void WriteCommon(XElement element, Entity entity)
    {
        List<XAttribute> attributes = element.Attributes().ToList();
        element.RemoveAttributes();
        element.Add(new XAttribute("handle", entity.Handle.ToString()), new XAttribute("layer", entity.Layer));
        element.Add(attributes);
        if (!entity.Color.IsByLayer)
        {
            element.Add(new XAttribute("color", ColorText(entity.Color)));
        }
        if (!string.Equals(entity.Linetype, "ByLayer", StringComparison.OrdinalIgnoreCase))
        {
            element.Add(new XAttribute("linetype", entity.Linetype));
        }
        AddFlag(element, "visible", entity.Visible, true);
        HyperLinkCollection hyperlinks = entity.Hyperlinks;
        if (hyperlinks.Count > 0)
        {
            // Only the first hyperlink is written, so an entity with several loses the rest on the
            // next Read. The host keeps all of an entity's hyperlinks.
            element.Add(new XAttribute("hyperlink", hyperlinks[0].Name));
            if (hyperlinks[0].Description.Length > 0)
            {
                element.Add(new XAttribute("hyperlinkdescription", hyperlinks[0].Description));
            }
        }
    }

    /// <summary>
    /// The units and editing time that differ from a new drawing's, and the summary information
    /// when there is any.
    /// </summary>
    private static void WriteHeader(Database db, XElement root)
    {
        if (db.Insunits != UnitsValue.Undefined)
        {
            root.Add(new XAttribute("insunits", db.Insunits.ToString()));
        }
        if (db.Lunits != 2)
        {
            root.Add(new XAttribute("lunits", db.Lunits));
        }
        if (db.Luprec != 4)
        {
            root.Add(new XAttribute("luprec", db.Luprec));
        }
        if (db.Aunits != 0)
        {
            root.Add(new XAttribute("aunits", db.Aunits));
        }
        if (db.Auprec != 0)
        {
            root.Add(new XAttribute("auprec", db.Auprec));
        }
        if (db.DxEval != 0)
        {
            root.Add(new XAttribute("dxeval", db.DxEval));
        }
        if (db.Tdindwg != TimeSpan.Zero)
        {
            root.Add(new XAttribute("editingtime", Number(db.Tdindwg.TotalMinutes)));
        }
        DatabaseSummaryInfo info = db.SummaryInfo;
        XElement summary = new XElement("summary");
        string[] names = { "title", "subject", "author", "keywords", "comments", "hyperlinkbase", "lastsavedby", "revisionnumber" };
        string[] values = { info.Title, info.Subject, info.Author, info.Keywords, info.Comments, info.HyperlinkBase, info.LastSavedBy, info.RevisionNumber };
        for (int i = 0; i < names.Length; i++)
        {
            if (!string.IsNullOrEmpty(values[i]))
            {
                summary.Add(new XAttribute(names[i], values[i]));
            }
        }
        System.Collections.IDictionaryEnumerator custom = info.CustomProperties;
        while (custom.MoveNext())
        {
            summary.Add(new XElement("custom", new XAttribute("name", custom.Key), new XAttribute("value", custom.Value)));
        }
        if (summary.HasAttributes || summary.HasElements)
        {
            root.Add(summary);
        }
    }

    private static string DynamicTypeText(DynamicBlockReferencePropertyUnitsType type)
    {
        switch (type)
        {
            case DynamicBlockReferencePropertyUnitsType.Distance: return "distance";
            case DynamicBlockReferencePropertyUnitsType.Angular: return "angular";
            case DynamicBlockReferencePropertyUnitsType.Area: return "area";
            default: return "text";
        }
    }

    /// <summary>
    /// The file's text for a value as the database keeps it (angles back to degrees).
    /// </summary>
    private static string DynamicValueText(DynamicPropertyDefinition definition, string value)
    {
        if (definition.UnitsType != DynamicBlockReferencePropertyUnitsType.Angular)
        {
            return value;
        }
        return Degrees(double.Parse(value, CultureInfo.InvariantCulture));
    }

    private static void AddFlag(XElement element, string name, bool value, bool defaultValue)
    {
        if (value != defaultValue)
        {
            element.Add(new XAttribute(name, value ? "true" : "false"));
        }
    }

    private static string ColorText(Color color)
    {
        if (color.IsByLayer)
        {
            return "bylayer";
        }
        if (color.IsByBlock)
        {
            return "byblock";
        }
        return color.IsByAci ? color.ColorIndex.ToString(CultureInfo.InvariantCulture) : color.Red + "," + color.Green + "," + color.Blue;
    }

    private static string Number(double value)
    {
        return value.ToString("R", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Rounded to 10 decimals, so that an angle read in degrees is written back as it was.
    /// </summary>
    private static string Degrees(double radians)
    {
        return Number(Math.Round(radians * 180.0 / Math.PI, 10));
    }

    private static string PointText(Point3d point)
    {
        return Number(point.X) + "," + Number(point.Y) + "," + Number(point.Z);
    }
    #endregion
}
