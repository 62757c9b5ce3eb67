/*
 * Lets a logged-in member view and replace their avatar image. On first load the image points at
 * the stored avatar path, or at a default picture when none is stored. An upload is checked for
 * extension and size, then saved under a folder named by the year and month the member was
 * created, with the uid as file name. The relative path is then stored, and an alert reloads the
 * page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web.member
{
    public class avatar : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected FileUpload fuAvatar;
        protected Button btnPost;
        protected HtmlImage imgAvatar;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so the code below runs only
            // for a logged-in member.
            LoginMember loginModel = Security.Check();
            if (loginModel == null)
            {
                Response.Redirect("/login.aspx");
            }
            if (!Page.IsPostBack)
            {
                Member member = MemberFactory.GetMemberByUid(loginModel.uid);
                // An empty stored avatar means none was uploaded, so the default image is shown.
                if (member.avatar != string.Empty)
                {
                    imgAvatar.Src = "/avatar/" + member.avatar;
                }
                else
                {
                    imgAvatar.Src = "/avatar/nophoto.gif";
                }
            }
        }


        protected void btnPost_Click(object sender, EventArgs e)
        {
            // Page_Load has already redirected anyone without a login on this postback, so the
            // result is used directly.
            LoginMember loginModel = Security.Check();
            if (Request.Files.Count > 0)
            {
                HttpPostedFile updFileimg = Request.Files[0];
                // The extension is lower-cased before the check, so "PHOTO.JPG" passes as ".jpg".
                string strTempExt = System.IO.Path.GetExtension(updFileimg.FileName).ToLower();
                if (!IsAllowExtension(strTempExt))
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('不允许的图片格式！');window.location='avatar.aspx';</script>");
                    return;
                }
                // Integer division to kilobytes: 512,511 bytes gives 500 and passes, 513,024 bytes
                // gives 501 and is rejected.
                int fileSize = updFileimg.ContentLength / 1024;
                if (fileSize > 500)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('图片大小超过了500K限制！');window.location='avatar.aspx';</script>");
                    return;
                }

                Member member = MemberFactory.GetMemberByUid(loginModel.uid);
                // Year and month are joined without padding, so month 3 and month 12 give folder
                // names of different lengths. The folder is created on first use.
                string strPath = string.Format("/avatar/{0}{1}", member.datecreated.Year, member.datecreated.Month);
                if (!System.IO.Directory.Exists(Server.MapPath(strPath))) System.IO.Directory.CreateDirectory(Server.MapPath(strPath));
                // The file name is the uid plus the extension, so a new upload with the same
                // extension replaces the earlier file.
                string strFilePath = System.IO.Path.Combine(strPath, loginModel.uid.ToString() + strTempExt);
                strFilePath = Server.MapPath(strFilePath);
                updFileimg.SaveAs(strFilePath);
                // The stored value omits the "/avatar/" prefix, which Page_Load adds back when it
                // builds the image source.
                MemberFactory.UpdateAvatar(string.Format("{0}{1}/{2}{3}", member.datecreated.Year, member.datecreated.Month, member.uid, strTempExt), member.uid);
                ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('您已经成功上传个人头像！');window.location='avatar.aspx';</script>");
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against four extensions, so callers pass a lower-cased
        /// value.
        /// </summary>
        private bool IsAllowExtension(string ext)
        {
            string[] arrExt = new string[] { ".jpg" ,".jpeg",".png" ,".gif" };
            foreach (string temp in arrExt)
            {
                if (temp == ext) return true;
            }
            return false;
        }
    }
}
