/*
 * Lets a logged-in broker upload or replace the top banner image of their shop. Page_Load turns
 * away anyone who is not a logged-in broker and, on first load, previews the image path stored in
 * the broker's topad field. btnPost_Click checks the first posted file's extension and size, then
 * deletes the old image file. It saves the new image under a year-month folder in /attachments,
 * writes its site-relative path back to topad and reloads the page through a client-side alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraleBex.Core.Business;
using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;
using System.IO;

namespace BraleBex.Web.member
{
    public class brokertopbanner : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected FileUpload fuBrokerPhoto;
        protected Button btnPost;
        protected HtmlImage imgBrokerPhoto;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            if (loginMember == null)
            {
                // Anonymous visitors and members without the broker role both go to the login
                // page.
                Response.Redirect("/login.aspx");
            }
            else if (!loginMember.IsBroker)
            {
                Response.Redirect("/login.aspx");
            }
            else if (!Page.IsPostBack)
            {
                Broker model = BrokerFactory.GetBrokerByUid(loginMember.uid);
                // An empty topad means no banner has been uploaded yet, so the image keeps
                // whatever Src it already has.
                if (model.topad != string.Empty)
                {
                    imgBrokerPhoto.Src = model.topad;
                }
            }
        }

        protected void btnPost_Click(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            if (Request.Files.Count > 0)
            {
                HttpPostedFile postedFile = Request.Files[0];
                // The extension is lower-cased so that ".JPG" matches the lower-case list in
                // IsAllowExtension.
                string fileExt = Path.GetExtension(postedFile.FileName).ToLower();

                if (!this.IsAllowExtension(fileExt))
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('不允许的图片格式！');" + "window.location='brokertopbanner.aspx';</script>");
                }
                else
                {
                    // Integer division truncates to whole KB: 513,023 bytes gives 500 and is
                    // accepted, while 513,024 bytes gives 501 and is rejected.
                    int fileSize = postedFile.ContentLength / 1024;
                    if (fileSize > 500)
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('图片大小超过了500K限制！');" + "window.location='brokertopbanner.aspx';</script>");
                    }
                    else
                    {
                        // 查询经纪人信息
                        Broker model = BrokerFactory.GetBrokerByUid(loginMember.uid);
                        string oldFile = string.Empty;
                        if (model.topad != string.Empty)
                        {
                            // topad holds a site-relative path, so MapPath turns it into the disk
                            // location before the old file is deleted.
                            oldFile = Server.MapPath(model.topad);
                            if (File.Exists(oldFile))
                            {
                                File.Delete(oldFile);
                            }
                        }

                        string str_time = DateTime.Now.Ticks.ToString();
                        string strYear = DateTime.Now.Year.ToString();
                        string strMonth = DateTime.Now.Month.ToString();
                        // The name combines the current tick count, the member's uid and the
                        // original extension, for example "<ticks>_42_top.png".
                        string saveFilename = string.Format("{0}_{1}_top{2}", str_time, loginMember.uid.ToString(), fileExt);

                        // 生成上传目录
                        string uploadPath = System.IO.Path.Combine("/attachments", strYear.ToString() + strMonth.ToString());

                        // The month is not zero-padded, so single-digit months give a shorter
                        // folder name; relativeSaveFilePath below uses the same unpadded form.
                        uploadPath = Server.MapPath(uploadPath);
                        if (!Directory.Exists(uploadPath))
                            Directory.CreateDirectory(uploadPath);

                        // 上传图片路径
                        string uploadFile = System.IO.Path.Combine(uploadPath, saveFilename);

                        // 保存上传附件文件
                        postedFile.SaveAs(uploadFile);

                        // This is rebuilt by hand because uploadPath now holds the physical path;
                        // it must match the folder used above for the stored link to resolve.
                        string relativeSaveFilePath = string.Format("/{0}/{1}{2}/{3}", "attachments", strYear, strMonth, saveFilename);

                        // 更新经纪人的头部广告字段
                        model.topad = relativeSaveFilePath;
                        BrokerFactory.UpdateBroker(model);

                        // The script reloads brokertopbanner.aspx after the alert, so a fresh GET
                        // shows the new image through Page_Load.
                        ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('您已经成功上传店铺顶部广告图片！');" + "window.location='brokertopbanner.aspx';</script>");
                    }
                }
            }
        }

        private bool IsAllowExtension(string ext)
        {
            // Matching is exact and case-sensitive, which is why the caller lower-cases first; a
            // file with no extension gives "" and is refused.
            string[] allowExtensions = { ".jpg", ".jpeg", ".png", ".gif" };

            foreach (string extension in allowExtensions)
            {
                if (extension == ext)
                    return true;
            }

            return false;
        }

    }
}
