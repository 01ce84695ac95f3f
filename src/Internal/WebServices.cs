using System.Runtime.CompilerServices;
using System.Security;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Shares its name with the System.Net.Http.HttpMethod class, so files that import both
    /// namespaces must qualify it.
    /// </summary>
    public enum HttpMethod { Get, Post, Head, Put, Delete }

    public enum WebServiceRequestParsingMode 
    {
        ParseForRequestContent,     // Query URL is encoded in content without method and http version string.
        ParseForInlineQuery,        // Query URL is encoded inline to create a complete URL string.
        ParseForHeaderArguments,    // Query URL is encored in header arguments.
        ParseForSignatureBaseString // Query URL is used only to generate signature base string.
    };

    /// <summary>
    /// Members are unnumbered, so AccountServerUrl is 0 and later ones follow by position.
    /// </summary>
    public enum WebServicesRequestUrlCode 
    { 
        AccountServerUrl,        
        LoggedInUrlEndPoint,
        RegisterEndPoint,
        UpdateProfileEndPoint,
        StorageOnlineUrl,
        StorageApiUrl,
        StorageRoot,
        ShareUrl,
        NitrogenStorageEndPoint,
        NitrousStorageEndPoint,
        ExchangeUrl
    };
}
