/*
 * Member page for editing one of the member's own rental listings and its photos. The first GET
 * fills the form from the house and, if it has photos, builds a script exposed as HousePhotoInitJs
 * that seeds the client-side photo list. On post, the listing is reloaded and ownership
 * re-checked. The fields are copied back and the house is saved. Photos whose pids arrive in the
 * hidden field are then removed from disk and the database. Newly uploaded JPEG or GIF files are
 * saved with thumbnails. Last, the cover is updated if a deletion removed it or an upload replaced
 * it.
 */
using System;
using System.Web;
using BraleBex.Core.Business;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using System.Collections.Generic;

namespace BraleBex.Web.member
{
    public partial class editrental : System.Web.UI.Page
    {
        /// <summary>
        /// Stays empty unless the house has photos; the markup writes the value out as script.
        /// </summary>
        private string _housePhotoInitJs = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            if (loginMember == null)
            {
                Response.Redirect("/login.aspx");
            }
            if (!Page.IsPostBack)
            {
                LoadPageData();
            }
        }

        private void LoadPageData()
        {
            this.ddlarea.DataSource = AreaFactory.GetAll();
            this.ddlarea.DataBind();

            this.ddlhouseclass.DataSource = HouseClassFactory.GetAll();
            this.ddlhouseclass.DataBind();


            LoginMember loginMember = Security.Check();
            int hid = HYRequest.GetQueryInt("hid", 0);
            House house = HouseFactory.GetHouseByHid(hid);

            
            if (house != null && house.uid == loginMember.uid)
            {
                this.ddlarea.SelectedIndex = this.ddlarea.Items.IndexOf(this.ddlarea.Items.FindByValue(house.areaid.ToString()));
                this.txtzone.Text = house.zone;
                this.txtaddress.Text = house.address;
                this.ddlhouseclass.SelectedIndex = this.ddlhouseclass.Items.IndexOf(this.ddlhouseclass.Items.FindByValue(house.classid.ToString()));
                this.txtfloorno.Text = house.floorno.ToString();
                this.txttotalfloor.Text = house.totalfloor.ToString();
                // These three lookups require the stored counts to be present among the list
                // values, because Selected is set on the lookup result directly.
                this.ddlroomcount.Items.FindByValue(house.roomcount.ToString()).Selected = true;
                this.ddlhallcount.Items.FindByValue(house.hallcount.ToString()).Selected = true;
                this.ddltoiletcount.Items.FindByValue(house.toiletcount.ToString()).Selected = true;
                this.txtbuildingarea.Text = house.buildingarea.ToString();
                // Decoration is matched by text, because btnPost stores SelectedItem.Text rather
                // than a value.
                this.rbldecorate.Items.FindByText(house.decorate).Selected = true;
                this.txtfurnishings.Text = house.furnishings;
                this.txtrentmoney.Text = house.rentmoney.ToString();
                this.txttitle.Text = house.title;
                this.txtdetail.Text = house.detail;
                this.txtlinkman.Text = house.linkman;
                this.txtlinktel.Text = house.linktel;
                this.txtmaplnglat.Text = house.maplnglat;
                // Orientation is preselected only when it is non-empty and matches a list value.
                if (house.orientation != string.Empty)
                {
                    if(rbtorientation.Items.FindByValue(house.orientation) != null)
                    {
                        rbtorientation.Items.FindByValue(house.orientation).Selected = true;
                    }
                }

                if (house.isphoto)
                {
                    List<HousePhoto> photoList = HousePhotoFactory.GetHousePhotosByHid(hid);                    
                    // maxPid stays 0 if the photo list is empty.
                    int maxPid = 0;
                    string jshtml = string.Empty;
                    HousePhoto photo = null;
                    for (int i = 0; i < photoList.Count; i++)
                    {
                        photo = photoList[i];
                        // For photos with pids 7 and 12, the script gets two array entries, then
                        // "uploadPicCount = 2", then "uploadPicNo = 12". uploadPicNo is the
                        // largest pid, not the count.
                        jshtml += string.Format("uploadPicArray[{0}] = new Array({1},'{2}');\r\n",
                                        i, photo.pid, photo.thumbfullpath);
                        if (photo.pid > maxPid) maxPid = photo.pid;
                    }
                    jshtml += string.Format("uploadPicCount = {0} ;\r\n", photoList.Count);
                    jshtml += string.Format("uploadPicNo = {0} ; \r\n", maxPid);
                    jshtml += "renderPhotoHtml() ;";
                    this.HousePhotoInitJs = jshtml;
                }
            }
            else
            {
                Response.Redirect("/member/");
            }
        }

        protected void btnPost_Click(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            int hid = HYRequest.GetQueryInt("hid", 0);
            House house = HouseFactory.GetHouseByHid(hid);
            if (house != null && house.uid == loginMember.uid)
            {
                house.address = this.txtaddress.Text.Trim();
                house.areaid = int.Parse(this.ddlarea.SelectedItem.Value);
                house.areaname = this.ddlarea.SelectedItem.Text;
                int nBuildingarea=0;
                // Each TryParse leaves 0 when the input is empty or not numeric.
                int.TryParse(this.txtbuildingarea.Text.Trim(), out nBuildingarea);
                house.buildingarea = nBuildingarea;
                house.classid = int.Parse(this.ddlhouseclass.SelectedItem.Value);
                house.houseclass = this.ddlhouseclass.SelectedItem.Text;
                // Both the creation and update dates are reset to now on every edit.
                house.datecreated = DateTime.Now;
                house.dateupdated = DateTime.Now;
                house.decorate = this.rbldecorate.SelectedItem.Text;
                house.detail = this.txtdetail.Text.Trim();
                int floorno=0;
                int.TryParse(this.txtfloorno.Text.Trim(), out floorno);
                house.floorno = floorno;
                int totalfloor=0;
                int.TryParse(this.txttotalfloor.Text.Trim(), out totalfloor);
                house.totalfloor = totalfloor;
                house.furnishings = this.txtfurnishings.Text.Trim();
                // A DropDownList's Text is its selected value, so int.Parse receives the chosen
                // option's value.
                house.roomcount = int.Parse(this.ddlroomcount.Text.Trim());
                house.hallcount = int.Parse(this.ddlhallcount.Text.Trim());
                house.toiletcount = int.Parse(this.ddltoiletcount.Text.Trim());
                house.internalno = string.Empty;
                // Members who are not individuals are stored as agents.
                house.isagent = !loginMember.IsPerson;
                house.linkman = this.txtlinkman.Text.Trim();
                house.linktel = this.txtlinktel.Text.Trim();
                int rentmoney = 0;
                int.TryParse(this.txtrentmoney.Text.Trim(), out rentmoney);
                house.rentmoney = rentmoney;
                // Rental listings always carry a sell price of 0.
                house.sellmoney = 0;
                house.title = this.txttitle.Text.Trim();
                house.zone = this.txtzone.Text.Trim();
                house.maplnglat = this.txtmaplnglat.Text.Trim();
                house.orientation = this.rbtorientation.SelectedValue;
                HouseFactory.UpdateHouse(house);


                // The hidden field's value is passed as-is, with the house id, to the factory that
                // looks up the photos to delete.
                string needDeletedPids = this.txtNeedDeletedPicPids.Value ;
                string newCoverPhoto = house.coverphoto;
                bool isNeedUpdateCoverPhoto = false;
                //--删除相应的照片
                if (needDeletedPids != string.Empty)
                {
                    List<HousePhoto> hpList = HousePhotoFactory.GetHousePhotosByPids(needDeletedPids, hid);
                    foreach (HousePhoto photo in hpList)
                    {
                        // The cover holds a thumbnail path, so it is compared with the thumbnail,
                        // ignoring case.
                        if (photo.thumbfullpath.ToLower() == house.coverphoto.ToLower()) isNeedUpdateCoverPhoto = true ;
                        // The full image and its thumbnail are removed from disk before the
                        // database row is deleted.
                        System.IO.File.Delete(Server.MapPath(photo.fullpath));
                        System.IO.File.Delete(Server.MapPath(photo.thumbfullpath));
                        HousePhotoFactory.DeleteByPid(photo.pid);
                    }
                    //-如果删除的照片为房源的封面照片，重新选择
                    if (isNeedUpdateCoverPhoto)
                    {
                        // Fetched after the deletions, so only surviving photos are candidates.
                        // The first becomes the cover, or the cover is cleared when none remain.
                        List<HousePhoto> remainPhotoList = HousePhotoFactory.GetHousePhotosByHid(hid);
                        if (remainPhotoList.Count > 0)
                        {
                            newCoverPhoto = remainPhotoList[0].thumbfullpath;
                        }
                        else
                        {
                            newCoverPhoto = string.Empty;
                        }
                    }
                }

                //--保存新传入的图片
                if (Request.Files.Count > 1)
                {
                    
                    DateTime now = System.DateTime.Now;
                    string year = now.Year.ToString();
                    string month = now.Month.ToString();
                    string day = now.Day.ToString();
                    // Month and day are not zero-padded. With month 3 and day 7, the folder is the
                    // year followed by "3", then "7".
                    string pathForGenerate = string.Format("/attachments/{0}/{1}/", year + month, day);
                    // Creates the dated folder on first use.
                    if (!System.IO.Directory.Exists(Server.MapPath(pathForGenerate))) System.IO.Directory.CreateDirectory(Server.MapPath(pathForGenerate));

                    string fullPath = string.Empty;
                    string thumbPath = string.Empty;
                    // Ticks are captured once for the whole batch, so file names differ only by
                    // the index appended below.
                    string ticks = System.DateTime.Now.Ticks.ToString();
                    string fileExtension = string.Empty;
                    string fileNameNoExt = string.Empty;
                    System.Web.HttpPostedFile postedFile = null;
                    HousePhoto newPhoto = null;

                    int fileCount = Request.Files.Count;                   

                    for (int i = 0; i < fileCount; i++)
                    {
                        postedFile = Request.Files[i];
                        // Empty file inputs are skipped.
                        if (postedFile.ContentLength == 0) continue;
                        // A file must pass both this content-type check and the extension check
                        // below to be saved.
                        if (postedFile.ContentType != "image/pjpeg"
                                && postedFile.ContentType != "image/jpeg"
                                && postedFile.ContentType != "image/gif")
                        {
                            continue;
                        }


                        fileExtension = System.IO.Path.GetExtension(postedFile.FileName);
                        string lowerExtension = fileExtension.ToLower();
                        if (lowerExtension != ".jpg" && lowerExtension != ".jpeg"
                                && lowerExtension != ".jpe" && lowerExtension != ".gif")
                        {
                            continue;
                        }
                        // For uid 42 and index 1, the names are "<ticks>_42_1.jpg" and
                        // "<ticks>_42_1_100x75.jpg", with the original extension kept.
                        fileNameNoExt = String.Format("{0}_{1}_{2}", ticks, loginMember.uid.ToString(), i.ToString());
                        fullPath = pathForGenerate + fileNameNoExt + fileExtension;
                        thumbPath = pathForGenerate + fileNameNoExt + "_100x75" + fileExtension;

                        if (UploadPic(postedFile, Server.MapPath(fullPath), Server.MapPath(thumbPath)))
                        {
                            // Only a file at the last input index becomes the cover. If that input
                            // is empty or rejected, uploads do not change the cover, and any cover
                            // choice from the deletions stands.
                            if (i == fileCount - 1)
                            {
                                //最后一个作为封面
                                newPhoto = new HousePhoto(fullPath, thumbPath, string.Empty, true, hid);
                                isNeedUpdateCoverPhoto = true;
                                newCoverPhoto = thumbPath;
                            }
                            else
                            {
                                newPhoto = new HousePhoto(fullPath, thumbPath, string.Empty, false, hid);
                            }

                            // A row is added only after both the image and its thumbnail were
                            // written.
                            HousePhotoFactory.AddHousePhoto(newPhoto);
                        }
                    }
                }


                //--更新封面照片
                if(isNeedUpdateCoverPhoto) HouseFactory.UpdateCoverPhoto(hid, newCoverPhoto);
                Response.Redirect("opresult.aspx?t=editrental");
            }
            else
            {
                Response.Redirect("/member/");
            }
        }

        /// <summary>
        /// 图片保存为缩略图和正常图
        /// </summary>
        private bool UploadPic(System.Web.HttpPostedFile postedFile, string savePath, string thumbSavePath)
        {
            try
            {
                // The original is saved first because the thumbnail is made from the saved file at
                // 100x75.
                postedFile.SaveAs(savePath);
                Thumbnail thumb = new Thumbnail(savePath, thumbSavePath, 100, 75, 1);
                thumb.Make();
                return true;
            }
            catch
            {
                // Any exception yields false. If the thumbnail step failed, the saved original is
                // left on disk without a database row.
                return false;
            }
        }

        public string HousePhotoInitJs
        {
            get
            {
                return _housePhotoInitJs;
            }
            set
            {
                _housePhotoInitJs = value;
            }
        }
    }
}
