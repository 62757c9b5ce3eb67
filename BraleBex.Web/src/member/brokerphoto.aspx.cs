/*
 * Member page that lets a logged-in broker replace the shop image on their profile. The load
 * handler redirects anyone who is not logged in or not a broker and, on the first request,
 * previews the current image. The post handler accepts the first uploaded file if its extension is
 * allowed and its size is at most 500 KB. It then deletes the previous image file, saves the new
 * one in a year-month folder and stores its URL on the broker record, answering each outcome with
 * an alert script that reloads the page.
 */
using System;
using System.IO;
using System.Web;
using BraleBex.Core.Business;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web.member
{
    public partial class brokerphoto : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {

            LoginMember login = Security.Check();
            if (login == null)
            {
                Response.Redirect("/login.aspx");
            }
            else if (!login.IsBroker)
            {
                Response.Redirect("/login.aspx");
            }
            else if (!this.Page.IsPostBack)
            {
                Broker broker = BrokerFactory.GetBrokerByUid(login.uid);
                // An empty includepic means there is no image yet, so the img keeps the source set
                // in its markup.
                if (broker.includepic != string.Empty)
                {
                    this.imgBrokerPhoto.Src = broker.includepic;
                }
            }
        }


        protected void btnPost_Click(object sender, EventArgs e)
        {

            LoginMember login = Security.Check();


            if (this.Request.Files.Count > 0)
            {
                HttpPostedFile file = this.Request.Files[0];

                string fileext = Path.GetExtension(file.FileName).ToLower();

                if (!IsAllowExtension(fileext))
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('不允许的图片格式！');window.location='brokerphoto.aspx';</script>");
                }
                else
                {
                    // Integer division truncates, so files up to 513,023 bytes give 500 and pass,
                    // while 513,024 bytes gives 501 and is rejected.
                    int filesize = file.ContentLength / 1024;
                    if (filesize > 500)
                    {
                        this.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('图片大小超过了500K限制！');window.location='brokerphoto.aspx';</script>");
                    }
                    else
                    {
                        //删除以前的图片
                        Broker broker = BrokerFactory.GetBrokerByUid(login.uid);
                        if (broker.includepic != string.Empty)
                        {
                            string del_file_path = Server.MapPath(broker.includepic);
                            if (File.Exists(del_file_path))
                            {
                                // The old file is removed only if it exists on disk; the record's
                                // old URL is overwritten below either way.
                                File.Delete(del_file_path);
                            }
                        }

                        string ticks = DateTime.Now.Ticks.ToString();

                        string year = System.DateTime.Now.Year.ToString();
                        string month = System.DateTime.Now.Month.ToString();
                        //物理文件名
                        string filename = string.Format("{0}_{1}{2}", ticks, login.uid.ToString(), fileext);

                        //判断年月目录是否存在？ 不存在，新建。
                        string folder = System.IO.Path.Combine("/attachments", year + month);
                        folder = Server.MapPath(folder);
                        if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);

                        string filepath = System.IO.Path.Combine(folder, filename);

                        //保存文件
                        file.SaveAs(filepath);

                        // The URL is built separately from the physical path, with forward
                        // slashes, so it mirrors the folder and file name, for example
                        // /attachments/<year><month>/<ticks>_<uid>.jpg with the month not padded.
                        string url = string.Format("/{0}/{1}{2}/{3}", "attachments", year, month, filename);


                        broker.includepic = url;
                        BrokerFactory.UpdateBroker(broker);
                        this.ClientScript.RegisterStartupScript(this.GetType(), "AddEditTips", "<script language=\"javascript\">alert('您已经成功上传店铺形象图片！');window.location='brokerphoto.aspx';</script>");

                    }

                }
            }

        }


        private bool IsAllowExtension(string ext)
        {

            // This is a case-sensitive match; the caller lowercases the extension first.
            string[] allow = { ".jpg", ".jpeg", ".png", ".gif" };

            foreach (string v in allow)
            {
                if (v == ext)
                    return true;
            }

            return false;
        }
    }
}
