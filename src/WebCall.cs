/*
 * Pairs a Unity WWW request with the callback and optional tag to hand back once it completes, and
 * reports whether the request ended without an error.
 */
using UnityEngine;

public class WebCall
{
    private WWW www;
    private WebServiceCallback callback;
    private object tag;

    #region Add-ons

    public WWW WWW { get { return www; } }
    public WebServiceCallback Callback { get { return callback; } }
    public object Tag { get { return tag; } }

    #endregion

    #region Methods

    public WebCall(WWW www, WebServiceCallback callback): this(www, callback, null)
    {}

    public WebCall(WWW www, WebServiceCallback callback, object tag)
    {
        this.www = www;
        this.callback = callback;
        this.tag = tag;
    }

    public bool CheckCall()
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            return false;
        }
        return true;
    }

    #endregion
}
