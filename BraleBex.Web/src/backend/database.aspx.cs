/*
 * Gives administrators two ways to back up the database to a file under ~/backupfiles, named by
 * the current date as yyyyMMdd. One way uses the server, user, password and database name typed
 * into the form. The other uses the configured site connection string and reads only the database
 * name. Both report the outcome through a client-side alert registered under the same key.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;
using BraleBex.Core.Business;

namespace BraleBex.Web.backend
{
    public class database : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected TextBox txtservername;
        protected TextBox txtuserid;
        protected TextBox txtpassword;
        protected TextBox txtdbname;
        protected Button btnBackup;
        protected Button btnBackupWithCmd;

        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();
            if (!Page.IsPostBack)
            {

            }
        }

        /// <summary>
        /// The path built here has no extension, unlike the connection-string variant, which
        /// appends .bak. Two backups on the same day use the same path.
        /// </summary>
        protected void btnBackup_Click(object sender, EventArgs e)
        {
            string servername = txtservername.Text.Trim();
            string userid = txtuserid.Text.Trim();
            string pwd = txtpassword.Text.Trim();
            string dbname = txtdbname.Text.Trim();
            // DateTime.Now is local server time, so the date in the file name follows the server's
            // clock.
            DateTime curDate = DateTime.Now;
            string path = "~/backupfiles/" + curDate.ToString("yyyyMMdd");
            path = System.Web.HttpContext.Current.Server.MapPath(path);
            string msg = string.Empty;
            if (GlobalFactory.BackupToFile(servername, userid, pwd, dbname, path))
            {
                msg = "成功备份数据库！";
            }
            else
            {
                msg = "备份数据库失败，请坚持参数是否正确！";
            }
            // The message is placed inside a JavaScript string literal, so it must contain no
            // single quote; both possible messages are fixed text.
            ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('" + msg + "');</script>");
        }

        /// <summary>
        /// Takes the site's configured connection string instead of the typed credentials; of the
        /// form fields, only the database name is read.
        /// </summary>
        protected void btnBackupWithCmd_Click(object sender, EventArgs e)
        {
            string dbname = txtdbname.Text.Trim();
            DateTime curDate = DateTime.Now;
            string path = "~/backupfiles/" + curDate.ToString("yyyyMMdd") + ".bak";
            path = System.Web.HttpContext.Current.Server.MapPath(path);
            string msg = string.Empty;
            if (GlobalFactory.BackupToFile(SiteConfig.Instance().DBConnectionstring
                , dbname, path))
            {
                msg = "成功备份数据库！";
            }
            else
            {
                msg = "备份数据库失败，请坚持参数是否正确！";
            }
            ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('" + msg + "');</script>");
        }

    }
}
