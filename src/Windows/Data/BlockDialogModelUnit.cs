using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// This class contains all the members required to manage Block Data
    /// </summary>
    public class BlockDialogModelUnit
    {
        #region Constructors

        /// <summary>
        /// This constructor instantiates this class
        /// </summary>
        /// <param name="host"></param>
        public BlockDialogModelUnit(BlockDialogModelBase host)
        {
            // Each value is created with a name and the same host, so both report to one dialog
            // model.
            const string UNIT_VALUE = "Unit_Value";
            this.mUnitValue = new BlockDialogModelValueString(UNIT_VALUE, host);

            // The scale factor is a string value, like the unit, not a number.
            const string SCALE_FACTOR = "Unit_ScaleFactor";
            this.mScaleFactor = new BlockDialogModelValueString(SCALE_FACTOR, host);
        }
        #endregion
        #region Fields

        private BlockDialogModelValueString mUnitValue;

        private BlockDialogModelValueString mScaleFactor;
        #endregion
    }
}
