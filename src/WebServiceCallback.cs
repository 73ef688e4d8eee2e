/// <summary>
/// Callback that receives the WebCall whose request is done.
/// </summary>
public delegate void WebServiceCallback(WebCall www);
