/*
 * Plot settings holding a quality level and a copy count.
 */
namespace EvnoTec.ZaldeLix.Internal
{
  public class HPPrinterPlotOption
  {
    public HPPrinterPlotOption()
    {
      // Defaults are one copy at Normal quality. The Copies setter stores zero or negative values
      // unchanged.
      this.m_copies = 1;
      this.m_quality = HPPrinterPlotQuality.Normal;
    }

    public HPPrinterPlotQuality Quality
    {
      get
      {
        return this.m_quality;
      }
      set
      {
        this.m_quality = value;
      }
    }

    public int Copies
    {
      get
      {
        return this.m_copies;
      }
      set
      {
        this.m_copies = value;
      }
    }

    private int m_copies;

    private HPPrinterPlotQuality m_quality;
  }
}
