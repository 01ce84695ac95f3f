/*
 * Wraps an HttpWebRequest with a table of form parameters and a flag for skipping parameter
 * encoding; both constructors go through InitRequest, which sets all three fields.
 */
using System;
using System.Net;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.Internal
{
  public class WebServicePostRequest
  {
    #region Private member variables

    private HttpWebRequest mRequest;
    private Dictionary<string, string> mParameters;
    private bool mSkipParameterEncoding;

    #endregion

    #region Private methods

    private void InitRequest(HttpWebRequest request, bool mSkipUrlEncoding)
    {
      // A null request is rejected before any field is set, so every constructed object holds a
      // request.
      if (null == request)
        throw new ArgumentNullException("Request");

      mRequest = request;
      mParameters = new Dictionary<string, string>();
      mSkipParameterEncoding = mSkipUrlEncoding;
    }

    #endregion

    #region Constructors and destructors

    public WebServicePostRequest(HttpWebRequest request,
                                    bool skipParameterFormatting)
    {
      InitRequest(request, skipParameterFormatting);
    }

    public WebServicePostRequest(HttpWebRequest request)
    {
      // The single-argument form sets the skip flag to false.
      InitRequest(request, false);
    }
    #endregion

    #region Properties
    public Dictionary<string, string> Parameters
    {
      // Returns the table itself, not a copy, so callers add parameters by changing it.
      get { return mParameters; }
    }

    public HttpWebRequest Request
    {
      get { return mRequest; }
    }
    #endregion

  }
}
