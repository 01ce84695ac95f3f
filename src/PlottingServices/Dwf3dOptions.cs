/*
 * Holds the DsdData it was built from; only code in this assembly can create one.
 */
namespace EvnoTec.ZaldeLix.PlottingServices
{
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPublish3DDwfOptions")]
    public class Dwf3dOptions
    {
        private DsdData m_dsdData;

        internal Dwf3dOptions(DsdData value)
        {
            m_dsdData = value;
        }
    }
}
