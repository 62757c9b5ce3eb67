/*
 * Member page for editing one of the logged-in member's own sale listings, chosen by hid. On the
 * first request it fills the area and class lists and copies the listing's fields into the form.
 * When the listing has photos, it also builds a script that seeds the client-side photo list. On
 * post it rechecks ownership, saves the form back and deletes the photos whose ids the client
 * collected in a hidden field. It then uploads new images with 100x75 thumbnails, updates the
 * cover when needed and redirects to a result page. Anyone who does not own the listing is sent to
 * the member home.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using System.IO;

namespace BraleBex.Web.member
{
    public partial class editsell : System.Web.UI.Page
    {

        /// <summary>
        /// Written out by the markup to restore previously uploaded photos in the browser; stays
        /// empty when the listing has no photos.
        /// </summary>
        private string _housePhotoInitJs = string.Empty;

        public string HousePhotoInitJs
        {

            set { _housePhotoInitJs = value; }
            get { return _housePhotoInitJs; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember member = Security.Check();
            // Redirect with a single argument ends the response, so LoadPageData never runs for an
            // anonymous visitor.
            if (member == null)
            {
                Response.Redirect("/login.aspx");
            }
            if (!this.Page.IsPostBack)
            {
                LoadPageData();
            }
        }

        //加载页面数据
        private void LoadPageData()
        {

            // Both lists are bound before selection is set below, because FindByValue needs their
            // items to exist.
            this.ddlarea.DataSource = AreaFactory.GetAll();
            this.ddlarea.DataBind();

            this.ddlhouseclass.DataSource = HouseClassFactory.GetAll();
            this.ddlhouseclass.DataBind();

            LoginMember member = Security.Check();

            int hid = HYRequest.GetQueryInt("hid", 0);

            House htInfo = HouseFactory.GetHouseByHid(hid);

            // Existence and ownership are both checked, so another member's hid gets the same
            // redirect as a missing one.
            if (htInfo != null && htInfo.uid == member.uid)
            {
                // IndexOf returns -1 for a null item, so an unknown area id leaves no item chosen.
                this.ddlarea.SelectedIndex = this.ddlarea.Items.IndexOf(this.ddlarea.Items.FindByValue(htInfo.areaid.ToString()));
                this.txtzone.Text = htInfo.zone;
                this.txtaddress.Text = htInfo.address;
                this.ddlhouseclass.SelectedIndex = this.ddlhouseclass.Items.IndexOf(this.ddlhouseclass.Items.FindByValue(htInfo.classid.ToString()));
                this.txtfloorno.Text = htInfo.floorno.ToString();
                this.txttotalfloor.Text = htInfo.totalfloor.ToString();
                // Precondition: the stored room, hall and toilet counts must each match an option
                // value, because FindByValue's result is used directly.
                this.ddlroomcount.Items.FindByValue(htInfo.roomcount.ToString()).Selected = true;
                this.ddlhallcount.Items.FindByValue(htInfo.hallcount.ToString()).Selected = true;
                this.ddltoiletcount.Items.FindByValue(htInfo.toiletcount.ToString()).Selected = true;
                this.txtbuildingarea.Text = htInfo.buildingarea.ToString();
                // The decorate option is matched by its displayed text, which is also what
                // btnPost_Click saves.
                this.rbldecorate.Items.FindByText(htInfo.decorate).Selected = true;
                this.txtfurnishings.Text = htInfo.furnishings;
                this.txtsellmoney.Text = htInfo.sellmoney.ToString();
                this.txttitle.Text = htInfo.title;
                this.txtdetail.Text = htInfo.detail;
                this.txtlinkman.Text = htInfo.linkman;
                this.txtlinktel.Text = htInfo.linktel;
                this.txtmaplnglat.Text = htInfo.maplnglat;

                // Orientation is optional: an empty or unmatched value leaves no option selected.
                if (htInfo.orientation != string.Empty)
                {
                    if (this.rbtorientation.Items.FindByValue(htInfo.orientation) != null)
                    {
                        this.rbtorientation.Items.FindByValue(htInfo.orientation).Selected = true;
                    }
                }

                //只有在有图片的情况下，加载图片
                if (htInfo.isphoto)
                {
                    //图片列表
                    List<HousePhoto> photoList = HousePhotoFactory.GetHousePhotosByHid(hid);
                    // Tracks the highest photo id, which is written out as uploadPicNo.
                    int maxPid = 0;
                    string js = string.Empty;
                    HousePhoto photoInfo = null;
                    for (int i = 0; i < photoList.Count; i++)
                    {
                        photoInfo = photoList[i];
                        // Writes one line per photo; for example, pid 42 with thumbnail /a/t.jpg
                        // at index 0 gives uploadPicArray[0] = new Array(42,'/a/t.jpg');
                        js += string.Format("uploadPicArray[{0}] = new Array({1},'{2}');\r\n", i, photoInfo.pid, photoInfo.thumbfullpath);
                        if (photoInfo.pid > maxPid) maxPid = photoInfo.pid;
                    }
                    js += string.Format("uploadPicCount = {0} ;\r\n", photoList.Count);
                    // With photos 42, 17 and 58, uploadPicCount gets 3 and uploadPicNo gets 58,
                    // the largest id regardless of order.
                    js += string.Format("uploadPicNo = {0} ; \r\n", maxPid);
                    // Called last so the arrays and counters above are set before it runs.
                    js += "renderPhotoHtml() ;";
                    HousePhotoInitJs = js;
                }

            }
            else
            {
                //非本人修改的信息，调回首页
                Response.Redirect("/member/");
            }

        }

        protected void btnPost_Click(object sender, EventArgs e)
        {

            LoginMember member = Security.Check();
            int hid = HYRequest.GetQueryInt("hid", 0);
            House htInfo = HouseFactory.GetHouseByHid(hid);
            // Ownership is rechecked on post because hid comes from the query string and can name
            // any listing.
            if (htInfo != null && htInfo.uid == member.uid)
            {
                htInfo.address = this.txtaddress.Text.Trim();
                htInfo.areaid = int.Parse(this.ddlarea.SelectedItem.Value);
                htInfo.areaname = this.ddlarea.SelectedItem.Text;

                // TryParse leaves 0 for blank or non-numeric input, so the field saves as 0
                // instead of failing; the floor and price fields below follow the same rule.
                int buildingarea = 0;
                int.TryParse(this.txtbuildingarea.Text.Trim(), out buildingarea);
                htInfo.buildingarea = buildingarea;

                htInfo.classid = int.Parse(this.ddlhouseclass.SelectedItem.Value);
                htInfo.houseclass = this.ddlhouseclass.SelectedItem.Text;
                // Both the creation and update timestamps are reset to now on every edit.
                htInfo.datecreated = System.DateTime.Now;
                htInfo.dateupdated = System.DateTime.Now;
                htInfo.decorate = this.rbldecorate.SelectedItem.Text;
                htInfo.detail = this.txtdetail.Text.Trim();

                int floorno = 0;
                int.TryParse(this.txtfloorno.Text.Trim(), out floorno);
                htInfo.floorno = floorno;
                int totalfloor = 0;
                int.TryParse(this.txttotalfloor.Text.Trim(), out totalfloor);
                htInfo.totalfloor = totalfloor;
                htInfo.furnishings = this.txtfurnishings.Text.Trim();
                // The count lists are parsed with int.Parse, so their Text, which is the selected
                // value, must be numeric.
                htInfo.roomcount = int.Parse(this.ddlroomcount.Text.Trim());
                htInfo.hallcount = int.Parse(this.ddlhallcount.Text.Trim());
                htInfo.toiletcount = int.Parse(this.ddltoiletcount.Text.Trim());

                htInfo.internalno = string.Empty;

                // A listing is flagged as an agent listing whenever the member is not a private
                // person.
                htInfo.isagent = !member.IsPerson;
                htInfo.linkman = this.txtlinkman.Text.Trim();
                htInfo.linktel = this.txtlinktel.Text.Trim();
                // Rent is reset to 0 on every save from this form.
                htInfo.rentmoney = 0;
                decimal sellmoney = 0;
                decimal.TryParse(this.txtsellmoney.Text.Trim(), out sellmoney);
                htInfo.sellmoney = sellmoney;
                htInfo.title = this.txttitle.Text.Trim();
                htInfo.zone = this.txtzone.Text.Trim();
                htInfo.maplnglat = this.txtmaplnglat.Text.Trim();
                htInfo.orientation = this.rbtorientation.SelectedValue;

                // The house row is saved before any photo changes, so the form edits persist even
                // if a later file step throws.
                HouseFactory.UpdateHouse(htInfo);

                // Ids of photos the user removed in the browser, passed with hid to
                // GetHousePhotosByPids; empty when nothing was removed.
                string pids = this.txtNeedDeletedPicPids.Value;
                // Starts as the current cover and changes only when the cover is deleted or a new
                // last image is uploaded.
                string coverPhoto = htInfo.coverphoto;
                bool isDeleteCoverPhoto = false;

                if (pids != string.Empty)
                {
                    List<HousePhoto> delList = HousePhotoFactory.GetHousePhotosByPids(pids, hid);
                    foreach (HousePhoto photoInfo in delList)
                    {
                        // Compared case-insensitively with the cover, which stores a thumbnail
                        // path.
                        if (photoInfo.thumbfullpath.ToLower() == htInfo.coverphoto.ToLower()) isDeleteCoverPhoto = true;
                        // Files are deleted before the record; File.Delete does not throw for a
                        // file that does not exist.
                        File.Delete(Server.MapPath(photoInfo.fullpath));
                        File.Delete(Server.MapPath(photoInfo.thumbfullpath));
                        HousePhotoFactory.DeleteByPid(photoInfo.pid);
                    }
                    if (isDeleteCoverPhoto)
                    {
                        // Re-read after the deletions, so the first remaining photo becomes the
                        // cover, or the cover is cleared when none remain.
                        List<HousePhoto> list = HousePhotoFactory.GetHousePhotosByHid(hid);
                        if (list.Count > 0)
                        {
                            coverPhoto = list[0].thumbfullpath;
                        }
                        else
                        {
                            coverPhoto = string.Empty;
                        }
                    }
                }


                //上传图片
                if (Request.Files.Count > 1)
                {
                    // Reached only when the request carries more than one file entry; empty
                    // entries are skipped inside the loop.
                    System.DateTime dt = System.DateTime.Now;
                    string year = dt.Year.ToString();
                    string month = dt.Month.ToString();
                    string day = dt.Day.ToString();

                    //存储路径
                    string folderPath = string.Format("/attachments/{0}/{1}/", year + month, day);
                    //文件夹
                    if (!Directory.Exists(Server.MapPath(folderPath))) Directory.CreateDirectory(Server.MapPath(folderPath));

                    string fullFileName = string.Empty;
                    string fullThumbFileName = string.Empty;

                    // ticks + uid + index 构成一张图片名称
                    string ticks = System.DateTime.Now.Ticks.ToString();

                    string fileExt = string.Empty;

                    string fileNameNoExt = string.Empty;


                    System.Web.HttpPostedFile postedFile = null;

                    HousePhoto photoInfo = null;

                    //遍历图片
                    int iLen = Request.Files.Count;
                    for (int i = 0; i < iLen; i++)
                    {
                        postedFile = Request.Files[i];
                        // Empty file inputs are skipped but i still advances, so file names and
                        // the cover rule use the position in Request.Files.
                        if (postedFile.ContentLength == 0) continue;
                        // Both the declared content type and the extension must pass; image/pjpeg
                        // covers the type some browsers send for JPEG.
                        if (postedFile.ContentType != "image/pjpeg" && postedFile.ContentType != "image/jpeg" && postedFile.ContentType != "image/gif" && postedFile.ContentType != "image/png") continue;


                        fileExt = Path.GetExtension(postedFile.FileName);
                        if (!IsAllowExtension(fileExt.ToLower())) continue;

                        // All files in one post share the same ticks, so the index i keeps names
                        // unique; for example, ticks 123, uid 9 and i 2 give 123_9_2.
                        fileNameNoExt = string.Format("{0}_{1}_{2}", ticks, member.uid.ToString(), i.ToString());

                        fullFileName = folderPath + fileNameNoExt + fileExt;

                        // The thumbnail suffix matches the 100x75 size used in UploadPic.
                        fullThumbFileName = folderPath + fileNameNoExt + "_100x75" + fileExt;

                        if (UploadPic(postedFile, Server.MapPath(fullFileName), Server.MapPath(fullThumbFileName)))
                        {
                            // The cover goes to the file at the last index in Request.Files, and
                            // only if that entry uploaded; if it was empty or rejected, this batch
                            // sets no new cover.
                            if (i == (iLen - 1))
                            {
                                //既是最后一个图片，又设置为封面
                                photoInfo = new HousePhoto(fullFileName, fullThumbFileName, string.Empty, true, hid);
                                // Reusing this flag makes the final cover update run for the new
                                // upload as well.
                                isDeleteCoverPhoto = true;
                                coverPhoto = fullThumbFileName;
                            }
                            else
                            {
                                photoInfo = new HousePhoto(fullFileName, fullThumbFileName, string.Empty, false, hid);
                            }
                            HousePhotoFactory.AddHousePhoto(photoInfo);
                        }

                    }
                }
                // One update covers both cases: a deleted cover replaced by a remaining photo or
                // cleared, and a new upload cover, which wins because it is assigned later.
                if (isDeleteCoverPhoto)
                    HouseFactory.UpdateCoverPhoto(hid, coverPhoto);


                // The result page receives t=editsell to identify which action finished.
                Response.Redirect("opresult.aspx?t=editsell");
            }
            else
            {
                Response.Redirect("/member/");
            }
        }


        /// <summary>
        /// 图片上传
        /// </summary>
        /// <param name="postedFile"></param>
        /// <param name="savePath"></param>
        /// <param name="thumbSavePath"></param>
        /// <returns></returns>
        private bool UploadPic(System.Web.HttpPostedFile postedFile, string savePath, string thumbSavePath)
        {
            // Saves the original first because the thumbnail is built from the saved file; any
            // exception returns false, and the caller then skips the photo record.
            try
            {
                //保存原图
                postedFile.SaveAs(savePath);
                //缩略图使用的框架类
                Thumbnail thumbnail = new Thumbnail(savePath, thumbSavePath, 100, 75, 1);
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
            // This is a case-sensitive match; callers lowercase the extension first.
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
