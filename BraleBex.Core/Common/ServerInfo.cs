/*
 * Exposes machine and runtime facts as read-only properties that are looked up again on every
 * read, for display.
 */
using System;
using System.Web;

namespace BraleBex.Core.Common
{
    /// <summary>
    /// 服务器信息, 供后台首页显示
    /// </summary>
    public class ServerInfo
    {
        public string MachineName { get { return Environment.MachineName; } }

        public string OSVersion { get { return Environment.OSVersion.ToString(); } }

        public string FrameworkVersion { get { return Environment.Version.ToString(); } }

        public int ProcessorCount { get { return Environment.ProcessorCount; } }

        /// <summary>
        /// Unlike the others this reads the current request, so it fails outside an HTTP request.
        /// </summary>
        public string ServerSoftware { get { return HttpContext.Current.Request.ServerVariables["SERVER_SOFTWARE"]; } }

        public string PhysicalPath { get { return HttpRuntime.AppDomainAppPath; } }

        public DateTime ServerTime { get { return DateTime.Now; } }
    }
}
