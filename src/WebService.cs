/*
 * Starts Unity WWW requests and polls them until they finish. Each Call overload resolves a
 * leading-slash URL against the server field, creates the WWW and appends a WebCall to a static
 * list. UpdateCalls, run from Update, hands each finished request to its callback, then disposes
 * the WWW and removes it from the list.
 */
using System;
using System.Collections.Generic;
using Inspector;
using UnityEngine;

[ExecuteInEditMode]
[AdvancedInspector]
public class WebService : Manager<WebService>
{
    [Inspect]
    [SerializeField]
    private string server = string.Empty;
    [Inspect]
    [SerializeField]
    private string localServer = string.Empty;

    /// <summary>
    /// Static list of pending requests shared by all Call overloads and UpdateCalls; an entry stays
    /// until its WWW is done and its callback has run.
    /// </summary>
    private static List<WebCall> calls = new List<WebCall>();

    #region Methods calls void

    /// <summary>
    /// Void overloads forward to the five-argument Call and discard the WWW; with no callback,
    /// nothing reads the response before it is disposed.
    /// </summary>
    public static void Call(string url)
    {
        Call(url,null,null,null,null);
    }
    public static void Call(string url, byte[] data)
    {
        Call(url, null, data, null, null);
    }
    public static void Call(string url, Dictionary<string, string> header, byte[] data)
    {
        Call(url, header, data, null, null);
    }
    
    #endregion

    #region Methods calls void with callback

    public static void Call(string url, WebServiceCallback callback, object tag = null)
    {
        Call(url, null, null, callback, tag);
    }
    public static void Call(string url, byte[] data, WebServiceCallback callback, object tag = null)
    {
        Call(url, null, data, callback, tag);
    }
    public static void Call(string url, Dictionary<string, string> header, WebServiceCallback callback, object tag = null)
    {
        Call(url, header, null, callback, tag);
    }

    #endregion
    
    #region Methods calls

    /// <summary>
    /// Example: with url "/scores", the request goes to the server value followed by "/scores"; a
    /// url without a leading slash is used as given.
    /// </summary>
    public static WWW Call(string url, Dictionary<string, string> header, byte[] data, WebServiceCallback callback, object tag = null)
    {
        if (url.StartsWith("/"))
        {
            url = Manager<WebService>.Instance.server + url;
        }
        // A caller-supplied dictionary is changed in place and gains the defaults below.
        header = (header == null) ? new Dictionary<string, string>() : header;
        // Defaults are added only when missing, so a caller's own Accept or Content-Type wins, and
        // Add never meets an existing key.
        if (!header.ContainsKey ("Accept"))
        	header.Add("Accept", "application/json");
        	
        if (!header.ContainsKey ("Content-Type"))
        	header.Add("Content-Type", "application/json");
        	
        WWW www = new WWW(url, data, header);
        // The WWW is queued before it is returned, so UpdateCalls disposes it once it is done.
        calls.Add(new WebCall(www, callback, tag));
        return www;
    }
    /// <summary>
    /// Headers and body come from the form; here callback comes before form and tag has no default.
    /// </summary>
    public static WWW Call(string url, WebServiceCallback callback, WWWForm form, object tag)
    {
        if (url.StartsWith("/"))
        {
            url = Manager<WebService>.Instance.server + url;
        }
        
        Dictionary<string, string> header = form.headers;
        if (!header.ContainsKey ("Accept"))
            header.Add ("Accept", "application/json");
            
        if (!header.ContainsKey ("Content-Type"))
            header.Add ("Content-Type", "application/json");
        
        // The form's headers are a copy, so the request is sent with the form's data and this copy.
        WWW www = new WWW(url, form.data, header);
        calls.Add(new WebCall(www, callback, tag));
        return www;
    }
	/// <summary>
	/// Goes through LoadFromCacheOrDownload with a version, so no headers or body are set; the
	/// request is queued like the others.
	/// </summary>
	public static WWW Call(string url, int version, WebServiceCallback callback, object tag = null)
	{
		if (url.StartsWith("/"))
		{
			url = Manager<WebService>.Instance.server + url;
		}
		WWW www = WWW.LoadFromCacheOrDownload(url, version);
		calls.Add(new WebCall(www, callback, tag));
		return www;
	}
	
	public static WWW Call(string url, int version, uint crc, WebServiceCallback callback, object tag = null)
	{
		if (url.StartsWith("/"))
		{
			url = Manager<WebService>.Instance.server + url;
		}
		WWW www = WWW.LoadFromCacheOrDownload(url, version, crc);
		calls.Add(new WebCall(www, callback, tag));
		return www;
	}

    #endregion
    
    // Unity function performed every frame. Used to update the components of the manager.
	void Update()
	{
	    // Only UpdateCalls drains the list, so callbacks fire only when it runs.
	    UpdateCalls();
	}
	
	/// <summary>
	/// Walks backwards so RemoveAt(i) shifts only entries already visited; a call queued from a
	/// callback lands past i and is handled on a later pass.
	/// </summary>
	public static void UpdateCalls()
	{
	    for (int i = calls.Count - 1; i >= 0; i--)
	    {
            if (calls[i].WWW.isDone)
            {
                #region Accesible Version
                // finally disposes and removes the request even if the callback throws; the
                // exception then ends this pass, and lower indices wait for the next call.
                try
                {
                    if (calls[i].Callback != null)
                    {
                        // The WWW is still undisposed here, so the callback must read the response
                        // before returning.
                        calls[i].Callback(calls[i]);
                    }
			    }
			    finally
			    {
			        calls[i].WWW.Dispose();
			        calls.RemoveAt(i);
			    }
                #endregion
            }
	    }
	}
}
