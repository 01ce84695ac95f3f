/*
 * A plain data holder with four string properties: printer id and name plus two user ids. All four
 * start as null.
 */
namespace EvnoTec.ZaldeLix.Internal
{
  public class HPPrinter
  {
    /// <summary>
    /// Each setter stores the value as given, without any check, so null and empty strings are
    /// kept.
    /// </summary>
    public string WSUserId
    {
      get
      {
        return this.m_WSUserId;
      }
      set
      {
        this.m_WSUserId = value;
      }
    }

    public string HPUserId
    {
      get
      {
        return this.m_HPUserId;
      }
      set
      {
        this.m_HPUserId = value;
      }
    }

    public string PrinterName
    {
      get
      {
        return this.m_PrinterName;
      }
      set
      {
        this.m_PrinterName = value;
      }
    }

    public string PrinterId
    {
      get
      {
        return this.m_PrinterId;
      }
      set
      {
        this.m_PrinterId = value;
      }
    }

    public HPPrinter()
    {
    }

    private string m_PrinterId;

    private string m_PrinterName;

    private string m_HPUserId;

    private string m_WSUserId;
  }
}
