/*
 * Declares the state for a multipart HTTP request body: the wrapped HttpWebRequest, a text
 * encoding, the request stream, a boundary string and its line form, and a table of named
 * parameters.
 */
using System.Text;
using System.Net;
using System.IO;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.Internal
{
  public class WebServiceMultipartRequest
  {
    #region Private member variables
    private HttpWebRequest mRequest;
    private Encoding mEncoding;
    private Stream mRequestStream;
    private string mBoundary;
    private string mBoundaryLine;

    /// <summary>
    /// Keyed by parameter name, so each name can hold only one value at a time.
    /// </summary>
    private Dictionary<string, string> mParameters;
    #endregion

    #region Private methods
    private void InitRequest(HttpWebRequest request, string boundary)
    {
    }

    private void WriteParameter(string name, string value)
    {
    }
    #endregion

    #region Constructors and destructors
    public WebServiceMultipartRequest(HttpWebRequest request, string boundary)
    {
    }

    /// <summary>
    /// Unlike the other constructor, this one takes no boundary from the caller.
    /// </summary>
    public WebServiceMultipartRequest(HttpWebRequest request)
    {
    }
    #endregion

    #region Public methods
    /// <summary>
    /// The four-argument overload takes a content type that the three-argument overload does not
    /// accept.
    /// </summary>
    public void AddFileContentPart(Stream fileStream, string paramName, string fileName,
                                                        string contentType)
    {
    }

    public void AddFileContentPart(Stream fileStream, string name, string fileName)
    {
    }

    public void BeginMultipartContent()
    {
    }

    public void EndMultipartContent()
    {
    }
    #endregion
  }
}
