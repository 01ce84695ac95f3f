/*
 * Plot outcome made of an integer status, a code string and a message. After construction, Status
 * is 0 and the strings are null.
 */
namespace EvnoTec.ZaldeLix.Internal
{
  public class HPPrinterPlotResult
  {
    public string Message
    {
      get
      {
        return this.m_message;
      }
      set
      {
        this.m_message = value;
      }
    }

    public string Code
    {
      get
      {
        return this.m_code;
      }
      set
      {
        this.m_code = value;
      }
    }

    public int Status
    {
      get
      {
        return this.m_status;
      }
      set
      {
        this.m_status = value;
      }
    }

    public HPPrinterPlotResult()
    {
    }

    private int m_status;

    private string m_code;

    private string m_message;
  }
}
