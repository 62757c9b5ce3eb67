/*
 * Administrator page for the photos of one new-house listing, identified by the hid query value.
 * The list reloads on the first request and after each save or delete. A save stores the first
 * uploaded file in a year-month/day folder with a 120x90 thumbnail beside it, then records both
 * paths along with the description and photo type. A delete removes both files from disk and then
 * removes the record.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using System.IO;
using BraleBex.Core.Business;


namespace BraleBex.Web.backend
{
    public partial class newhousephotolist : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            Security.CheckAdministerAndRedirect();

            if (!this.Page.IsPostBack)
            {
                LoadPageList();
            }


        }

        /// <summary>
        /// 加载列表
        /// </summary>
        private void LoadPageList()
        {

            // A missing or unparsable hid yields 0, which is passed straight to the photo lookup.
            int hid = HYRequest.GetQueryInt("hid", 0);

            this.dgPhotoList.DataSource = NewHousePhotoFactory.GetAllByHid(hid);
            this.dgPhotoList.DataBind();

        }


        /// <summary>
        /// 楼盘编号
        /// </summary>
        public int hid
        {
            // Re-read from the query string on every access, so it always matches the value
            // LoadPageList uses.
            get { return HYRequest.GetQueryInt("hid", 0); }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            //确定属性
            System.DateTime dt = System.DateTime.Now;
            // Month and day are concatenated without zero-padding, so month 1 and month 11 differ
            // only by the digits after the year.
            string year = dt.Year.ToString();
            string month = dt.Month.ToString();
            string day = dt.Day.ToString();

            //存储路径
            string folderPath = string.Format("/attachments/{0}/{1}/", year + month, day);
            //文件夹
            if (!Directory.Exists(Server.MapPath(folderPath))) Directory.CreateDirectory(Server.MapPath(folderPath));

            string fullFileName = string.Empty;
            string fullThumbFileName = string.Empty;

            // ticks + hid 构成一张图片名称
            string ticks = System.DateTime.Now.Ticks.ToString();

            string fileExt = string.Empty;

            string fileNameNoExt = string.Empty;

            // Only the first file in the request is used.
            System.Web.HttpPostedFile postedFile = this.Request.Files[0];

            fileExt = Path.GetExtension(postedFile.FileName);
            // The extension is lowercased before the check, so .JPG passes; a rejected file just
            // redisplays the list with no message.
            if (!IsAllowExtension(fileExt.ToLower()))
            {
                LoadPageList();
                return;
            }

            // The name is built from ticks, the literal nh and the listing id; for example, ticks
            // 123 and hid 5 give 123_nh_5.
            fileNameNoExt = string.Format("{0}_{1}_{2}", ticks, "nh", this.hid.ToString());

            fullFileName = folderPath + fileNameNoExt + fileExt;

            // The thumbnail shares the base name with a _120x90 suffix, for example
            // 123_nh_5_120x90.jpg.
            fullThumbFileName = folderPath + fileNameNoExt + "_120x90" + fileExt;

            //界面输入
            if (UploadPic(postedFile, Server.MapPath(fullFileName), Server.MapPath(fullThumbFileName)))
            {
                // The record is added only when UploadPic reports success; otherwise nothing is
                // stored, but the list is still reloaded.
                NewHousePhoto newHousePhoto = new NewHousePhoto();
                newHousePhoto.fullpath = fullFileName;
                newHousePhoto.thumbfullpath = fullThumbFileName;
                newHousePhoto.hid = this.hid;
                newHousePhoto.photodesc = this.txtphotodesc.Text.Trim();
                // The selected radio value must be an integer for this parse to succeed.
                newHousePhoto.phototype =int.Parse( this.rblphototype.SelectedValue);
                NewHousePhotoFactory.AddNewHousePhoto(newHousePhoto);
            }          

            LoadPageList();
        }


        /// <summary>
        /// Saves the original first, because the 120x90 thumbnail is built from the saved file. Any
        /// exception from either step is swallowed and reported as false.
        /// </summary>
        private bool UploadPic(System.Web.HttpPostedFile postedFile, string savePath, string thumbSavePath)
        {
            try
            {
                //保存原图
                postedFile.SaveAs(savePath);
                //缩略图使用的框架类
                Thumbnail thumbnail = new Thumbnail(savePath, thumbSavePath, 120, 90, 1);
                //生成缩略图
                thumbnail.Make();
                return true;
            }
            catch
            {
            }
            return false;
        }

        private bool IsAllowExtension(string ext)
        {
            // This is an exact, case-sensitive match, so the caller passes a lowercased extension.
            string[] allow = { ".jpg", ".jpeg", ".png", ".gif" };
            foreach (string v in allow)
            {
                if (v == ext)
                    return true;
            }
            return false;
        }

        protected void dgPhotoList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandArgument.ToString() == "DeleteInfo")
            {

                int pid = Convert.ToInt32(dgPhotoList.DataKeys[e.Item.ItemIndex]);

                // Files are deleted only when the record is found; file-deletion errors are
                // ignored so that the record delete below still runs.
                NewHousePhoto photoInfo = NewHousePhotoFactory.Get(pid);
                if (photoInfo != null)
                {
                    try
                    {
                        System.IO.File.Delete(System.Web.HttpContext.Current.Server.MapPath(photoInfo.fullpath));
                        System.IO.File.Delete(System.Web.HttpContext.Current.Server.MapPath(photoInfo.thumbfullpath));
                    }
                    catch
                    {
                    }
                }

                // Runs whether or not the record was found.
                NewHousePhotoFactory.DeleteNewHousePhoto(pid);

                LoadPageList();
            }
        }

    }
}
