/*
 * Compresses responses with gzip when the request's Accept-Encoding header mentions gzip. The
 * existing response filter is wrapped in a GZipStream and a Content-Encoding header is added.
 * Requests without the header, or without gzip in it, pass through unchanged.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Web;
using System.Web.SessionState;

public class CompressionModule : IHttpModule
{
	void IHttpModule.Dispose()
    {
        
    }

    void IHttpModule.Init(HttpApplication context)
    {
        // Hooking BeginRequest installs the filter before the page writes any output, so the whole
        // body passes through it.
        context.BeginRequest += new EventHandler(context_BeginRequest);
    }

    private void context_BeginRequest(object sender, EventArgs e)
    {  
        HttpApplication app = (HttpApplication)sender;
        string acceptEncoding = app.Request.Headers.Get("Accept-Encoding");
        if (acceptEncoding == null)
        {
            return;
        }
        // GZipStream writes its compressed bytes into this previous filter, so any filter already
        // in place still receives the output.
        Stream prevUncompressedStream = app.Response.Filter;
       
        // Lowercasing makes the check case-insensitive, so "GZIP, deflate" also matches.
        acceptEncoding = acceptEncoding.ToLower();

        if (acceptEncoding.Contains("gzip"))
        {
            app.Response.Filter = new GZipStream(prevUncompressedStream, CompressionMode.Compress);
            app.Response.AppendHeader("Content-Encoding", "gzip");
            app.Context.Trace.Warn("GZIP Compression on");
        }
        
    }

}
