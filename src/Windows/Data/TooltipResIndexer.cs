/*
 * Maps menu macro IDs to a tooltip resource key and to a pair of image names by scanning one
 * static table of string rows. Each row holds four columns: the macro ID to match, the string that
 * getExtTipString returns, and the image names that getExtTipImgName returns when its light flag
 * is false or true. Both lookups walk the table from the top, compare column 0 by exact string
 * equality and stop at the first match, so row order decides which row wins when an ID appears
 * more than once. Neither method caches anything or changes any state; they only read the shared
 * array, and they return an empty string when no row matches.
 */
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// Has no instance state: the table and both lookups are static, so callers use the class name
    /// directly and all callers share the same table.
    /// </summary>
    public class TooltipResIndexer
    {
        /// <summary>
        /// Each row is read by position: [0] is the key, [1] is the tooltip string, [2] is the
        /// normal image name and [3] is the light image name. Every row scanned has its [0] read,
        /// but [1], [2] or [3] is read only on the row that matches. Keys repeat, for example
        /// ID_Dimlinear at ID_RB4769 and again at ID_RB4869, and only the first row is ever
        /// returned. Values in column 1 also repeat: four revcloud rows share ID_RB4915. Many rows
        /// hold "" in columns 2 and 3. The field is public and not readonly, so any code that
        /// reassigns it or edits a row changes what later lookups return.
        /// </summary>
        public static string[][] G_ZaldeLixExtTip = new string[][]{
                new string[]{  "ID_Line", "ID_RB4700", "ZWRC_LINE_TIP", "ZWRC_LINE_TIP_LIGHT" },
                new string[]{  "ID_Ray", "ID_RB4701", "ZWRC_RAY_TIP", "ZWRC_RAY_TIP_LIGHT" },
                new string[]{  "ID_Xline", "ID_RB4702", "ZWRC_XLINE_TIP", "ZWRC_XLINE_TIP_LIGHT" },
                new string[]{  "ID_Pline", "ID_RB4703", "ZWRC_PLINE_TIP", "ZWRC_PLINE_TIP_LIGHT" },
                new string[]{  "ID_Rectang", "ID_RB4704", "ZWRC_RECTANG_TIP", "ZWRC_RECTANG_TIP_LIGHT" },
                new string[]{  "ID_Polygon", "ID_RB4705", "ZWRC_POLYGON_TIP", "ZWRC_POLYGON_TIP_LIGHT" },
                new string[]{  "ID_3dpoly", "ID_RB4706", "ZWRC_3DPOLY_TIP", "ZWRC_3DPOLY_TIP_LIGHT" },
                new string[]{  "ID_CircleRad", "ID_RB4707", "ZWRC_CIRCLERAD_TIP", "ZWRC_CIRCLERAD_TIP_LIGHT" },
                new string[]{  "ID_CircleDia", "ID_RB4708", "ZWRC_CIRCLEDIA_TIP", "ZWRC_CIRCLEDIA_TIP_LIGHT" },
                new string[]{  "ID_Circle_2P", "ID_RB4709", "ZWRC_CIRCLE2P_TIP", "ZWRC_CIRCLE2P_TIP_LIGHT" },
                new string[]{  "ID_Circle_3P", "ID_RB4710", "ZWRC_CIRCLE3P_TIP", "ZWRC_CIRCLE3P_TIP_LIGHT" },
                new string[]{  "ID_Circle_TTR", "ID_RB4711", "ZWRC_CIRCLETTR_TIP", "ZWRC_CIRCLETTR_TIP_LIGHT" },
                new string[]{  "ID_Circle_3P_TTT", "ID_RB4712", "ZWRC_CIRCLE3PTTT_TIP", "ZWRC_CIRCLE3PTTT_TIP_LIGHT" },
                new string[]{  "ID_Arc", "ID_RB4713", "ZWRC_ARC_TIP", "ZWRC_ARC_TIP_LIGHT" },
                new string[]{  "ID_ArcStCeEn", "ID_RB4714", "ZWRC_ARCSTCEEN_TIP", "ZWRC_ARCSTCEEN_TIP_LIGHT" },
                new string[]{  "ID_ArcStCeAn", "ID_RB4715", "ZWRC_ARCSTCEAN_TIP", "ZWRC_ARCSTCEAN_TIP_LIGHT" },
                new string[]{  "ID_ArcStCeLe", "ID_RB4716", "ZWRC_ARCSTCELE_TIP", "ZWRC_ARCSTCELE_TIP_LIGHT" },
                new string[]{  "ID_ArcStEnAg", "ID_RB4717", "ZWRC_ARCSTENAG_TIP", "ZWRC_ARCSTENAG_TIP_LIGHT" },
                new string[]{  "ID_ArcStEnDi", "ID_RB4718", "ZWRC_ARCSTENDI_TIP", "ZWRC_ARCSTENDI_TIP_LIGHT" },
                new string[]{  "ID_ArcStEnRa", "ID_RB4719", "ZWRC_ARCSTENRA_TIP", "ZWRC_ARCSTENRA_TIP_LIGHT" },
                new string[]{  "ID_ArcCeStEn", "ID_RB4720", "ZWRC_ARCCESTEN_TIP", "ZWRC_ARCCESTEN_TIP_LIGHT" },
                new string[]{  "ID_ArcCeStAn", "ID_RB4721", "ZWRC_ARCCESTAN_TIP", "ZWRC_ARCCESTAN_TIP_LIGHT" },
                new string[]{  "ID_ArcCeStLe", "ID_RB4722", "ZWRC_ARCCESTLE_TIP", "ZWRC_ARCCESTLE_TIP_LIGHT" },
                new string[]{  "ID_ArcContin", "ID_RB4723", "ZWRC_ARCCONTIN_TIP", "ZWRC_ARCCONTIN_TIP_LIGHT" },
                new string[]{  "ID_Ellipse_C", "ID_RB4724", "ZWRC_ELLIPSEC_TIP", "ZWRC_ELLIPSEC_TIP_LIGHT" },
                new string[]{  "ID_Ellipse", "ID_RB4725", "ZWRC_ELLIPSE_TIP", "ZWRC_ELLIPSE_TIP_LIGHT" },
                new string[]{  "ID_Ellipse_A", "ID_RB4726", "ZWRC_ELLIPSEA_TIP", "ZWRC_ELLIPSEA_TIP_LIGHT" },
                new string[]{  "ID_Point_M", "ID_RB4727", "ZWRC_POINTM_TIP", "ZWRC_POINTM_TIP_LIGHT" },
                new string[]{  "ID_Measure", "ID_RB4728", "ZWRC_MEASURE_TIP", "ZWRC_MEASURE_TIP_LIGHT" },
                new string[]{  "ID_Divide", "ID_RB4729", "ZWRC_DIVIDE_TIP", "ZWRC_DIVIDE_TIP_LIGHT" },
                new string[]{  "ID_Hatch", "ID_RB4730", "ZWRC_HATCH_TIP", "ZWRC_HATCH_TIP_LIGHT" },
                new string[]{  "ID_Gradient", "ID_RB4731", "ZWRC_GRADIENT_TIP", "ZWRC_GRADIENT_TIP_LIGHT" },
                new string[]{  "ID_Boundary", "ID_RB4732", "ZWRC_BOUNDARY_TIP", "ZWRC_BOUNDARY_TIP_LIGHT" },
                new string[]{  "ID_Spline", "ID_RB4733", "ZWRC_SPLINE_TIP", "ZWRC_SPLINE_TIP_LIGHT" },
                new string[]{  "ID_SplineCV", "ID_RB4735", "ZWRC_SPLINECV_TIP", "ZWRC_SPLINECV_TIP_LIGHT" },
                new string[]{  "ID_Sketch", "ID_RB4734", "ZWRC_SKETCH_TIP", "ZWRC_SKETCH_TIP_LIGHT" },
                new string[]{  "ID_Revcloud_Rectangle", "ID_RB4915", "ZWRC_REVCLOUD_RECTANGLE_TIP", "ZWRC_REVCLOUD_RECTANGLE_TIP_LIGHT" },
                new string[]{  "ID_Revcloud_Polygon", "ID_RB4915", "ZWRC_REVCLOUD_POLYGON_TIP", "ZWRC_REVCLOUD_POLYGON_TIP_LIGHT" },
                new string[]{  "ID_Revcloud", "ID_RB4916", "ZWRC_REVCLOUD_TIP", "ZWRC_REVCLOUD_TIP_LIGHT" },
                new string[]{  "ID_Revcloud_Ellipse", "ID_RB4915", "ZWRC_REVCLOUD_ELLIPSE_TIP", "ZWRC_REVCLOUD_ELLIPSE_TIP_LIGHT" },
                new string[]{  "ID_Revcloud_Circle", "ID_RB4915", "ZWRC_REVCLOUD_CIRCLE_TIP", "ZWRC_REVCLOUD_CIRCLE_TIP_LIGHT" },
                new string[]{  "ID_Rectang_Oblique", "ID_RB3900", "ZWRC_RECTANGOBL_TIP", "ZWRC_RECTANGOBL_TIP_LIGHT" },
                new string[]{  "ID_Rectang_Concentric", "ID_RB3901", "ZWRC_RECTANGCON_TIP", "ZWRC_RECTANGCON_TIP_LIGHT" },
                new string[]{  "ID_Polygon_Concentric", "ID_RB3902", "ZWRC_POLYGONCON_TIP", "ZWRC_POLYGONCON_TIP_LIGHT" },
                new string[]{  "ID_Circle_Concentric", "", "ZWRC_CIRCLECON_TIP", "ZWRC_CIRCLECON_TIP_LIGHT" },
                new string[]{  "ID_Ellipse_Concentric", "ID_RB3903", "ZWRC_ELLIPSECON_TIP", "ZWRC_ELLIPSECON_TIP_LIGHT" },
                new string[]{  "ID_Region", "ID_RB4736", "ZWRC_REGION_TIP", "ZWRC_REGION_TIP_LIGHT" },
                new string[]{  "ID_Wipeout", "ID_RB4737", "ZWRC_WIPEOUT_TIP", "ZWRC_WIPEOUT_TIP_LIGHT" },
                new string[]{  "ID_Donut", "ID_RB4738", "ZWRC_DONUT_TIP", "ZWRC_DONUT_TIP_LIGHT" },
                new string[]{  "ID_Move", "ID_RB4739", "ZWRC_MOVE_TIP", "ZWRC_MOVE_TIP_LIGHT" },
                new string[]{  "ID_Rotate", "ID_RB4740", "ZWRC_ROTATE_TIP", "ZWRC_ROTATE_TIP_LIGHT" },
                new string[]{  "ID_Copy", "ID_RB4741", "ZWRC_COPY_TIP", "ZWRC_COPY_TIP_LIGHT" },
                new string[]{  "ID_Mirror", "ID_RB4742", "ZWRC_MIRROR_TIP", "ZWRC_MIRROR_TIP_LIGHT" },
                new string[]{  "ID_Stretch", "ID_RB4743", "ZWRC_STRETCH_TIP", "ZWRC_STRETCH_TIP_LIGHT" },
                new string[]{  "ID_Scale", "ID_RB4744", "ZWRC_SCALE_TIP", "ZWRC_SCALE_TIP_LIGHT" },
                new string[]{  "ID_Lengthen", "ID_RB4745", "ZWRC_LENGTHEN_TIP", "ZWRC_LENGTHEN_TIP_LIGHT" },
                new string[]{  "ID_Fillet", "ID_RB4746", "ZWRC_FILLET_TIP", "ZWRC_FILLET_TIP_LIGHT" },
                new string[]{  "ID_Chamfer", "ID_RB4747", "ZWRC_CHAMFER_TIP", "ZWRC_CHAMFER_TIP_LIGHT" },
                new string[]{  "ID_Blend", "ID_RB3904", "ZWRC_BLEND_TIP", "ZWRC_BLEND_TIP_LIGHT" },
                new string[]{  "ID_RectangularArray", "ID_RB4748", "ZWRC_RECTANGULARARRAY_TIP", "ZWRC_RECTANGULARARRAY_TIP_LIGHT" },
                new string[]{  "ID_PathArray", "ID_RB4749", "ZWRC_PATHARRAY_TIP", "ZWRC_PATHARRAY_TIP_LIGHT" },
                new string[]{  "ID_PolarArray", "ID_RB4750", "ZWRC_POLARARRAY_TIP", "ZWRC_POLARARRAY_TIP_LIGHT" },
                new string[]{  "ID_Trim", "ID_RB4751", "ZWRC_TRIM_TIP", "ZWRC_TRIM_TIP_LIGHT" },
                new string[]{  "ID_Extend", "ID_RB4752", "ZWRC_EXTEND_TIP", "ZWRC_EXTEND_TIP_LIGHT" },
                new string[]{  "ID_Break", "ID_RB4753", "ZWRC_BREAK_TIP", "ZWRC_BREAK_TIP_LIGHT" },
                new string[]{  "ID_Break_F", "ID_RB4754", "ZWRC_BREAKF_TIP", "ZWRC_BREAKF_TIP_LIGHT" },
                new string[]{  "ID_Join", "ID_RB4755", "ZWRC_JOIN_TIP", "ZWRC_JOIN_TIP_LIGHT" },
                new string[]{  "ID_Draworder_F", "ID_RB4756", "", "" },
                new string[]{  "ID_Draworder_B", "ID_RB4757", "", "" },
                new string[]{  "ID_Draworder_A", "ID_RB4758", "", "" },
                new string[]{  "ID_Draworder_U", "ID_RB4759", "", "" },
                new string[]{  "ID_Offset", "ID_RB4760", "ZWRC_OFFSET_TIP", "ZWRC_OFFSET_TIP_LIGHT" },
                new string[]{  "ID_Align", "ID_RB4761", "ZWRC_ALIGN_TIP", "ZWRC_ALIGN_TIP_LIGHT" },
                new string[]{  "ID_Explode", "ID_RB4762", "ZWRC_EXPLODE_TIP", "ZWRC_EXPLODE_TIP_LIGHT" },
                new string[]{  "ID_Pedit", "ID_RB4763", "", "" },
                new string[]{  "ID_Splinedit", "ID_RB4764", "", "" },
                new string[]{  "ID_Hatchedit", "ID_RB4765", "", "" },
                new string[]{  "ID_Erase", "ID_RB4766", "ZWRC_ERASE_TIP", "ZWRC_ERASE_TIP_LIGHT" },
                new string[]{  "ID_Mtext", "ID_RB4767", "", "" },
                new string[]{  "ID_Text", "ID_RB4768", "", "" },
                new string[]{  "ID_Dimlinear", "ID_RB4769", "ZWRC_DIMLINEAR_TIP", "ZWRC_DIMLINEAR_TIP_LIGHT" },
                new string[]{  "ID_Dimaligned", "ID_RB4770", "ZWRC_DIMALIGNED_TIP", "ZWRC_DIMALIGNED_TIP_LIGHT" },
                new string[]{  "ID_Dimangular", "ID_RB4771", "ZWRC_DIMANGULAR_TIP", "ZWRC_DIMANGULAR_TIP_LIGHT" },
                new string[]{  "ID_Dimarc", "ID_RB4772", "ZWRC_DIMARC_TIP", "ZWRC_DIMARC_TIP_LIGHT" },
                new string[]{  "ID_Dimradius", "ID_RB4773", "ZWRC_DIMRADIUS_TIP", "ZWRC_DIMRADIUS_TIP_LIGHT" },
                new string[]{  "ID_Dimdiameter", "ID_RB4774", "ZWRC_DIMDIAMETER_TIP", "ZWRC_DIMDIAMETER_TIP_LIGHT" },
                new string[]{  "ID_Dimordinate", "ID_RB4775", "ZWRC_DIMORDINATE_TIP", "ZWRC_DIMORDINATE_TIP_LIGHT" },
                new string[]{  "ID_Mleader", "ID_RB4776", "ZWRC_MLEADER_TIP", "ZWRC_MLEADER_TIP_LIGHT" },
                new string[]{  "ID_Aimleadereditadd", "ID_RB4777", "ZWRC_AIMLEADEREDITADD_TIP", "ZWRC_AIMLEADEREDITADD_TIP_LIGHT" },
                new string[]{  "ID_Aimleadereditremove", "ID_RB4778", "ZWRC_AIMLEADEREDITREMOVE_TIP", "ZWRC_AIMLEADEREDITREMOVE_TIP_LIGHT" },
                new string[]{  "ID_Mleader_Align", "ID_RB4779", "ZWRC_MLEADERALIGN_TIP", "ZWRC_MLEADERALIGN_TIP_LIGHT" },
                new string[]{  "ID_Table", "ID_RB4780", "ZWRC_TABLE_TIP", "ZWRC_TABLE_TIP_LIGHT" },
                new string[]{  "ID_Field", "ID_RB4781", "ZWRC_FIELD_TIP", "ZWRC_FIELD_TIP_LIGHT" },
                new string[]{  "ZwLayerManagerToggleButton", "ID_RB4782", "", "" },
                new string[]{  "ID_ET_Layiso", "ID_RB4783", "", "" },
                new string[]{  "ID_ET_Layuniso", "ID_RB4784", "", "" },
                new string[]{  "ID_ET_Layoff", "ID_RB4785", "", "" },
                new string[]{  "ID_ET_Layfrz", "ID_RB4786", "", "" },
                new string[]{  "ID_ET_Laylck", "ID_RB4787", "", "" },
                new string[]{  "ID_ET_Layulk", "ID_RB4788", "", "" },
                new string[]{  "ID_ET_Layon", "ID_RB4789", "", "" },
                new string[]{  "ID_ET_Lythw", "ID_RB4790", "", "" },
                new string[]{  "ID_ET_Layerbrowser", "ID_RB4791", "", "" },
                new string[]{  "ID_Layvpi", "ID_RB4931", "", "" },
                new string[]{  "ID_ET_Layerstate", "ID_RB4792", "", "" },
                new string[]{  "ID_ET_Laywalk", "ID_RB4793", "", "" },
                new string[]{  "ID_ET_Laymcur", "ID_RB4794", "", "" },
                new string[]{  "ID_ET_Laycur", "ID_RB4795", "", "" },
                new string[]{  "ID_Layerp", "ID_RB4796", "", "" },
                new string[]{  "ID_ET_Copytolayer", "ID_RB4797", "", "" },
                new string[]{  "ID_ET_Laymrg", "ID_RB4798", "", "" },
                new string[]{  "ID_ET_Laymch", "ID_RB4799", "", "" },
                new string[]{  "ID_ET_Laydel", "ID_RB4800", "", "" },
                new string[]{  "ID_Insert", "ID_RB4801", "", "" },
                new string[]{  "ID_Block", "ID_RB4802", "", "" },
                new string[]{  "ID_Refedit", "ID_RB4803", "", "" },
                new string[]{  "ID_Attdef", "ID_RB4804", "", "" },
                new string[]{  "ID_Properties", "ID_RB4805", "", "" },
                new string[]{  "ID_Pasteclip", "ID_RB4806", "", "" },
                new string[]{  "ID_Pastebloc", "ID_RB4807", "", "" },
                new string[]{  "ID_Pasteorig", "ID_RB4808", "", "" },
                new string[]{  "ID_Pastespec", "ID_RB4809", "", "" },
                new string[]{  "ID_Cutclip", "ID_RB4810", "", "" },
                new string[]{  "ID_Copyclip", "ID_RB4811", "", "" },
                new string[]{  "ID_CopyclipSettings", "ID_RB4429", "", "" },
                new string[]{  "ID_Changebase", "ID_RB4434", "", "" },
                new string[]{  "ID_Matchprop", "ID_RB4812", "", "" },
                new string[]{  "ID_Box", "ID_RB4813", "ZWRC_BOX_TIP", "ZWRC_BOX_TIP_LIGHT" },
                new string[]{  "ID_Cylinder", "ID_RB4814", "ZWRC_CYLINDER_TIP", "ZWRC_CYLINDER_TIP_LIGHT" },
                new string[]{  "ID_Sphere", "ID_RB4815", "ZWRC_SPHERE_TIP", "ZWRC_SPHERE_TIP_LIGHT" },
                new string[]{  "ID_Wedge", "ID_RB4816", "ZWRC_WEDGE_TIP", "ZWRC_WEDGE_TIP_LIGHT" },
                new string[]{  "ID_Cone", "ID_RB4817", "ZWRC_CONE_TIP", "ZWRC_CONE_TIP_LIGHT" },
                new string[]{  "ID_Torus", "ID_RB4818", "ZWRC_TORUS_TIP", "ZWRC_TORUS_TIP_LIGHT" },
                new string[]{  "ID_Extrude", "ID_RB4819", "ZWRC_EXTRUDE_TIP", "ZWRC_EXTRUDE_TIP_LIGHT" },
                new string[]{  "ID_Revolve", "ID_RB4820", "ZWRC_REVOLVE_TIP", "ZWRC_REVOLVE_TIP_LIGHT" },
                new string[]{  "ID_Sweep", "ID_RB4821", "ZWRC_SWEEP_TIP", "ZWRC_SWEEP_TIP_LIGHT" },
                new string[]{  "ID_Loft", "ID_RB4822", "ZWRC_LOFT_TIP", "ZWRC_LOFT_TIP_LIGHT" },
                new string[]{  "ID_Union", "ID_RB4823", "ZWRC_UNION_TIP", "ZWRC_UNION_TIP_LIGHT" },
                new string[]{  "ID_Subtract", "ID_RB4824", "ZWRC_SUBTRACT_TIP", "ZWRC_SUBTRACT_TIP_LIGHT" },
                new string[]{  "ID_Intersect", "ID_RB4825", "ZWRC_INTERSECT_TIP", "ZWRC_INTERSECT_TIP_LIGHT" },
                new string[]{  "ID_Render", "ID_RB4826", "", "" },
                new string[]{  "ID_Light", "ID_RB4827", "", "" },
                new string[]{  "ID_Material", "ID_RB4828", "", "" },
                new string[]{  "ID_Solidedit_B_S", "ID_RB4829", "ZWRC_SOLIDEDITBS_TIP", "ZWRC_SOLIDEDITBS_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_B_P", "ID_RB4830", "ZWRC_SOLIDEDITBP_TIP", "ZWRC_SOLIDEDITBP_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_B_I", "ID_RB4831", "ZWRC_SOLIDEDITBI_TIP", "ZWRC_SOLIDEDITBI_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_B_C", "ID_RB4832", "", "" },
                new string[]{  "ID_Solidedit_B_L", "ID_RB4833", "ZWRC_SOLIDEDITBL_TIP", "ZWRC_SOLIDEDITBL_TIP_LIGHT" },
                new string[]{  "ID_Slice", "ID_RB4834", "ZWRC_SLICE_TIP", "ZWRC_SLICE_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_F_M", "ID_RB4835", "ZWRC_SOLIDEDITFM_TIP", "ZWRC_SOLIDEDITFM_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_F_T", "ID_RB4836", "ZWRC_SOLIDEDITFT_TIP", "ZWRC_SOLIDEDITFT_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_F_E", "ID_RB4837", "ZWRC_SOLIDEDITFE_TIP", "ZWRC_SOLIDEDITFE_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_F_C", "ID_RB4838", "ZWRC_SOLIDEDITFC_TIP", "ZWRC_SOLIDEDITFC_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_F_O", "ID_RB4839", "ZWRC_SOLIDEDITFO_TIP", "ZWRC_SOLIDEDITFO_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_F_R", "ID_RB4840", "ZWRC_SOLIDEDITFR_TIP", "ZWRC_SOLIDEDITFR_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_F_L", "ID_RB4841", "ZWRC_SOLIDEDITFL_TIP", "ZWRC_SOLIDEDITFL_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_F_D", "ID_RB4842", "ZWRC_SOLIDEDITFD_TIP", "ZWRC_SOLIDEDITFD_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_E_C", "ID_RB4843", "ZWRC_SOLIDEDITEC_TIP", "ZWRC_SOLIDEDITEC_TIP_LIGHT" },
                new string[]{  "ID_Solidedit_E_L", "ID_RB4844", "ZWRC_SOLIDEDITEL_TIP", "ZWRC_SOLIDEDITEL_TIP_LIGHT" },
                new string[]{  "ID_Rotate3d", "ID_RB4845", "ZWRC_ROTATE3D_TIP", "ZWRC_ROTATE3D_TIP_LIGHT" },
                new string[]{  "ID_3dArray", "ID_RB4846", "ZWRC_3DARRAY_TIP", "ZWRC_3DARRAY_TIP_LIGHT" },
                new string[]{  "ID_Mirror3d", "ID_RB4847", "ZWRC_MIRROR3D_TIP", "ZWRC_MIRROR3D_TIP_LIGHT" },
                new string[]{  "ID_Solid", "ID_RB4848", "ZWRC_SOLID_TIP", "ZWRC_SOLID_TIP_LIGHT" },
                new string[]{  "ID_3dFace", "ID_RB4849", "ZWRC_3DFACE_TIP", "ZWRC_3DFACE_TIP_LIGHT" },
                new string[]{  "ID_Ai_box", "ID_RB4850", "ZWRC_AIBOX_TIP", "ZWRC_AIBOX_TIP_LIGHT" },
                new string[]{  "ID_Ai_wedge", "ID_RB4851", "ZWRC_AIWEDGE_TIP", "ZWRC_AIWEDGE_TIP_LIGHT" },
                new string[]{  "ID_Ai_pyrami", "ID_RB4852", "ZWRC_AIPYRAMI_TIP", "ZWRC_AIPYRAMI_TIP_LIGHT" },
                new string[]{  "ID_Ai_cone", "ID_RB4853", "ZWRC_AICONE_TIP", "ZWRC_AICONE_TIP_LIGHT" },
                new string[]{  "ID_Ai_sphere", "ID_RB4854", "ZWRC_AISPHERE_TIP", "ZWRC_AISPHERE_TIP_LIGHT" },
                new string[]{  "ID_Ai_dome", "ID_RB4855", "ZWRC_AIDOME_TIP", "ZWRC_AIDOME_TIP_LIGHT" },
                new string[]{  "ID_Ai_dish", "ID_RB4856", "ZWRC_AIDISH_TIP", "ZWRC_AIDISH_TIP_LIGHT" },
                new string[]{  "ID_Ai_torus", "ID_RB4857", "ZWRC_AITORUS_TIP", "ZWRC_AITORUS_TIP_LIGHT" },
                new string[]{  "ID_3dMesh", "ID_RB4858", "ZWRC_3DMESH_TIP", "ZWRC_3DMESH_TIP_LIGHT" },
                new string[]{  "ID_Rulesurf", "ID_RB4859", "ZWRC_RULESURF_TIP", "ZWRC_RULESURF_TIP_LIGHT" },
                new string[]{  "ID_Revsurf", "ID_RB4860", "ZWRC_REVSURF_TIP", "ZWRC_REVSURF_TIP_LIGHT" },
                new string[]{  "ID_Tabsurf", "ID_RB4861", "ZWRC_TABSURF_TIP", "ZWRC_TABSURF_TIP_LIGHT" },
                new string[]{  "ID_Edgesurf", "ID_RB4862", "ZWRC_EDGESURF_TIP", "ZWRC_EDGESURF_TIP_LIGHT" },
                new string[]{  "ID_3dOrbit", "ID_RB4863", "", "" },
                new string[]{  "ID_PCEX_ORBIT", "ID_RB4863", "", "" },
                new string[]{  "ID_Mtext", "ID_RB4864", "", "" },
                new string[]{  "ID_Text", "ID_RB4865", "", "" },
                new string[]{  "ID_Spell", "ID_RB4866", "", "" },
                new string[]{  "ID_Style", "ID_RB4867", "", "" },
                new string[]{  "ID_Qdim", "ID_RB4868", "", "" },
                new string[]{  "ID_Dimlinear", "ID_RB4869", "ZWRC_DIMLINEAR_TIP", "ZWRC_DIMLINEAR_TIP_LIGHT" },
                new string[]{  "ID_Dimaligned", "ID_RB4870", "ZWRC_DIMALIGNED_TIP", "ZWRC_DIMALIGNED_TIP_LIGHT" },
                new string[]{  "ID_Dimangular", "ID_RB4871", "ZWRC_DIMANGULAR_TIP", "ZWRC_DIMANGULAR_TIP_LIGHT" },
                new string[]{  "ID_Dimarc", "ID_RB4872", "ZWRC_DIMARC_TIP", "ZWRC_DIMARC_TIP_LIGHT" },
                new string[]{  "ID_Dimradius", "ID_RB4873", "ZWRC_DIMRADIUS_TIP", "ZWRC_DIMRADIUS_TIP_LIGHT" },
                new string[]{  "ID_Dimdiameter", "ID_RB4874", "ZWRC_DIMDIAMETER_TIP", "ZWRC_DIMDIAMETER_TIP_LIGHT" },
                new string[]{  "ID_Dimordinate", "ID_RB4875", "ZWRC_DIMORDINATE_TIP", "ZWRC_DIMORDINATE_TIP_LIGHT" },
                new string[]{  "ID_Dimcontinue", "ID_RB4876", "ZWRC_DIMCONTINUE_TIP", "ZWRC_DIMCONTINUE_TIP_LIGHT" },
                new string[]{  "ID_Dimbaseline", "ID_RB4877", "ZWRC_DIMBASELINE_TIP", "ZWRC_DIMBASELINE_TIP_LIGHT" },
                new string[]{  "ID_Dimjogline", "ID_RB4878", "ZWRC_DIMJOGLINE_TIP", "ZWRC_DIMJOGLINE_TIP_LIGHT" },
                new string[]{  "ID_Dimjogged", "ID_RB4879", "ZWRC_DIMJOGGED_TIP", "ZWRC_DIMJOGGED_TIP_LIGHT" },
                new string[]{  "ID_Tolerance", "ID_RB4880", "ZWRC_TOLERANCE_TIP", "ZWRC_TOLERANCE_TIP_LIGHT" },
                new string[]{  "ID_Dimreassociate", "ID_RB4881", "", "" },
                new string[]{  "ID_Dimcenter", "ID_RB4882", "ZWRC_DIMCENTER_TIP", "ZWRC_DIMCENTER_TIP_LIGHT" },
                new string[]{  "ID_Dimoverride", "ID_RB4883", "", "" },
                new string[]{  "ID_Diminspect", "ID_RB4884", "ZWRC_DIMINSPECT_TIP", "ZWRC_DIMINSPECT_TIP_LIGHT" },
                new string[]{  "ID_Dimspace", "ID_RB4885", "ZWRC_DIMSPACE_TIP", "ZWRC_DIMSPACE_TIP_LIGHT" },
                new string[]{  "ID_Dimstyle_A", "ID_RB4886", "", "" },
                new string[]{  "ID_Dimedit", "ID_RB4887", "", "" },
                new string[]{  "ID_Dimtedit", "ID_RB4888", "", "" },
                new string[]{  "ID_Dimbreak", "ID_RB4889", "", "" },
                new string[]{  "ID_Dimstyle", "ID_RB4890", "", "" },
                new string[]{  "ID_Mleader", "ID_RB4891", "ZWRC_MLEADER_TIP", "ZWRC_MLEADER_TIP_LIGHT" },
                new string[]{  "ID_Aimleadereditadd", "ID_RB4892", "ZWRC_AIMLEADEREDITADD_TIP", "ZWRC_AIMLEADEREDITADD_TIP_LIGHT" },
                new string[]{  "ID_Aimleadereditremove", "ID_RB4893", "ZWRC_AIMLEADEREDITREMOVE_TIP", "ZWRC_AIMLEADEREDITREMOVE_TIP_LIGHT" },
                new string[]{  "ID_Mleader_Align", "ID_RB4894", "ZWRC_MLEADERALIGN_TIP", "ZWRC_MLEADERALIGN_TIP_LIGHT" },
                new string[]{  "ID_Mleadstyle", "ID_RB4895", "", "" },
                new string[]{  "ID_Table", "ID_RB4896", "ZWRC_TABLE_TIP", "ZWRC_TABLE_TIP_LIGHT" },
                new string[]{  "ID_Tableexport", "ID_RB4897", "ZWRC_TABLEEXPORT_TIP", "ZWRC_TABLEEXPORT_TIP_LIGHT" },
                new string[]{  "ID_Tablestyle", "ID_RB4898", "", "" },
                new string[]{  "ID_Field", "ID_RB4899", "ZWRC_FIELD_TIP", "ZWRC_FIELD_TIP_LIGHT" },
                new string[]{  "ID_Updatefield", "ID_RB4900", "", "" },
                new string[]{  "ZwFielddisplayToggleButton", "ID_RB4901", "ZWRC_FIELDDISPLAY_TIP", "ZWRC_FIELDDISPLAY_TIP_LIGHT" },
                new string[]{  "ID_Fieldeval", "ID_RB4902", "", "" },
                new string[]{  "ID_Aiobjectscaleadd", "ID_RB4903", "", "" },
                new string[]{  "ID_Aiobjectscaleremove", "ID_RB4904", "", "" },
                new string[]{  "ID_Scalelistedit", "ID_RB4905", "", "" },
                new string[]{  "ID_Objectscale", "ID_RB4906", "", "" },
                new string[]{  "ID_Xref", "ID_RB4907", "", "" },
                new string[]{  "ID_Image", "ID_RB4908", "", "" },
                new string[]{  "ID_Battman", "ID_RB4909", "", "" },
                new string[]{  "ID_Arrayclassic", "ID_RB4910", "ZWRC_ARRAYCLASSIC_TIP", "ZWRC_ARRAYCLASSIC_TIP_LIGHT" },
                new string[]{  "ID_Helix", "ID_RB4911", "ZWRC_HELIX_TIP", "ZWRC_HELIX_TIP_LIGHT" },
                new string[]{  "ID_Solprof", "ID_RB4912", "", "" },
                new string[]{  "ID_Flatshot", "ID_RB4913", "ZWRC_FLATSHOT_TIP", "ZWRC_FLATSHOT_TIP_LIGHT" },
                new string[]{  "ID_Mleader_Collect", "ID_RB4914", "ZWRC_MLEADERCOLLECT_TIP", "ZWRC_MLEADERCOLLECT_TIP_LIGHT" },
                new string[]{  "ID_Interfere", "ID_RB4927", "ZWRC_INTERFERE_TIP", "ZWRC_INTERFERE_TIP_LIGHT" },
                new string[]{  "ID_Planesurf", "ID_RB4930", "ZWRC_PLANESUR_TIP", "ZWRC_PLANESUR_TIP_LIGHT" },
                new string[]{  "ID_Pyramid", "ID_RB4929", "ZWRC_PYRAMID_TIP", "ZWRC_PYRAMID_TIP_LIGHT" },
                new string[]{  "ID_Section", "ID_RB4928", "ZWRC_SECTION_TIP", "ZWRC_SECTION_TIP_LIGHT" },
                new string[]{  "ID_Ai_cylinder", "ID_RB4922", "ZWRC_AICYLIND_TIP", "ZWRC_AICYLIND_TIP_LIGHT" },
                new string[]{  "ID_MeshSmooth", "ID_RB4923", "ZWRC_MESHOBJ_TIP", "ZWRC_MESHOBJ_TIP_LIGHT" },
                new string[]{  "ID_MeshSmoothMore", "ID_RB4924", "ZWRC_MESHMORE_TIP", "ZWRC_MESHMORE_TIP_LIGHT" },
                new string[]{  "ID_MeshSmoothLess", "ID_RB4925", "ZWRC_MESHLESS_TIP", "ZWRC_MESHLESS_TIP_LIGHT" },
                new string[]{  "ID_MeshRefine", "ID_RB4926", "ZWRC_MESHREFI_TIP", "ZWRC_MESHREFI_TIP_LIGHT" },
                new string[]{  "ID_3dFOrbit", "ID_RB4917", "", "" },
                new string[]{  "ID_3dCOrbit", "ID_RB4918", "", "" },
                new string[]{  "ID_3dWalk", "ID_RB4919", "", "" },
                new string[]{  "ID_3dFly", "ID_RB4920", "", "" },
                new string[]{  "ID_3dSwivel", "ID_RB4921", "", "" },
                new string[]{  "ID_Obround", "ID_RB4932", "ZWRC_OBROUND_TIP", "ZWRC_OBROUND_TIP_LIGHT" },
        };

        //获取二级提示
        public static string getExtTipString(string sMenuMacroID)
        {
            // For a jagged array, GetLength(0) gives the number of outer rows, the same value as
            // Length. nCount is taken once before the loop. If the table is empty, nCount is 0,
            // the loop body never runs, and the method falls through to the empty-string return.
            int i, nCount = G_ZaldeLixExtTip.GetLength(0);
            // This is a plain linear scan, so the cost grows with the number of rows and with how
            // far down the table the key sits. The method returns from inside the loop on the
            // first hit, so later rows with the same key are never reached.
            for (i = 0; i < nCount; ++i)
            {
                // String == compares by value with ordinal, case-sensitive rules, so "id_line"
                // does not match "ID_Line". A null sMenuMacroID matches none of the non-null keys
                // shown, so it throws nothing and ends at the empty-string return. No trimming or
                // other normalisation is applied, so a key with extra spaces does not match
                // either.
                if (G_ZaldeLixExtTip[i][0] == sMenuMacroID)
                {
                    // Returns the second column of the first matching row. For example, "ID_Ray"
                    // is found at row 1 and yields "ID_RB4701". For "ID_Dimlinear" the scan stops
                    // at the earlier row and yields "ID_RB4769", not "ID_RB4869". For
                    // "ID_Circle_Concentric" the row matches but its column 1 is "", so the result
                    // is "".
                    return G_ZaldeLixExtTip[i][1];
                }
            }

            // Reached only when no row's key equals sMenuMacroID, including when the input is null
            // or the table is empty. The value is the same "" that a matched row with an empty
            // column 1 returns, so a caller cannot tell the two cases apart from the return value
            // alone.
            return "";
        }

        //获取二级提示图片
        public static string getExtTipImgName(string sMenuMacroID, bool bLight)
        {
            // Counts rows in the same way as getExtTipString. The two methods share the table and
            // scan it identically. They differ only in which column they return, and here the
            // column also depends on bLight.
            int i, nCount = G_ZaldeLixExtTip.GetLength(0);
            // Walks the rows from the top and returns inside the loop on the first key match.
            // Because of this, row order decides the answer when a key is repeated. The worst
            // case, a missing key, checks every row before giving up.
            for (i = 0; i < nCount; ++i)
            {
                // The flag does not change during a call, yet it is tested again on every row.
                // Both branches run the same key comparison, so bLight never changes which row
                // matches; it only picks between columns 2 and 3 of that row.
                if (!bLight)
                {
                    // Uses the same exact, case-sensitive string equality as getExtTipString. A
                    // null or unknown ID matches nothing and leads to the empty-string return.
                    if (G_ZaldeLixExtTip[i][0] == sMenuMacroID)
                    {
                        // Returns column 2, the non-light image name. For example, ("ID_Line",
                        // false) yields "ZWRC_LINE_TIP". A matched row whose column 2 is "", such
                        // as ID_Pedit, also yields "". For the repeated keys shown, such as
                        // ID_Dimlinear and ID_Table, both rows carry the same image names, so the
                        // first-match rule does not change this result for them.
                        return G_ZaldeLixExtTip[i][2];
                    }
                }
                else
                {
                    // This is the light branch. It matches on column 0 exactly as the other branch
                    // does, so the same row is found for the same ID whatever the flag is.
                    if (G_ZaldeLixExtTip[i][0] == sMenuMacroID)
                    {
                        // Returns column 3, the light image name. For example, ("ID_Line", true)
                        // yields "ZWRC_LINE_TIP_LIGHT", and ("ID_Draworder_F", true) yields ""
                        // because that row's columns 2 and 3 are empty.
                        return G_ZaldeLixExtTip[i][3];
                    }
                }
            }

            // Reached when no row matches, whatever the value of bLight. The result is the same ""
            // that a matched row with an empty image column returns.
            return "";
        }
    }
}
