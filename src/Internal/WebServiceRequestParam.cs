/*
 * Holds a parameter name and value as byte arrays, either as given or converted from strings.
 */
using System.Text;

namespace EvnoTec.ZaldeLix.Internal
{
  public class WebServiceRequestParam
  {
    #region Private member variables

    internal byte[] mName = null;
    internal byte[] mValue = null;
    #endregion

    #region Constructors and destructors

    public WebServiceRequestParam(byte[] name, byte[] value)
    {
      mName = name;
      mValue = value;
    }

    public WebServiceRequestParam(string name, string value)
    {
      // ASCII encoding turns each non-ASCII character into '?', and a null string throws.
      mName = Encoding.ASCII.GetBytes(name);
      mValue = Encoding.ASCII.GetBytes(value);
    }

    #endregion
  }
}
