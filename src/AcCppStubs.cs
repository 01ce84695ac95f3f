/// <summary>
/// Defines a callback that takes one JSON string and returns any object.
/// </summary>
internal delegate object JavascriptInvokeHandler(string json);
