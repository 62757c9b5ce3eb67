/*
 * Runs URL rewriting at the start of each request. Init subscribes a BeginRequest handler that
 * passes the current HttpContext to UrlRewriter.Rewrite.
 */
using System;
using System.Web;
using BraleBex.Core.Common;

namespace BraleBex.Core
{
    public class HttpModule : IHttpModule
    {
        public void Init(System.Web.HttpApplication context)
        {
            context.BeginRequest += new EventHandler(this.ReUrl_BeginRequest);
        }
        private void ReUrl_BeginRequest(Object sender, System.EventArgs e)
        {
            // The sender of BeginRequest is the HttpApplication, so the cast reaches its Context.
            UrlRewriter.Rewrite(((HttpApplication)sender).Context);
        }
        public void Dispose()
        {
        }
    }
}
