/*
 * Lets a logged-in member publish a house for sale, with optional photos. On first load Page_Load
 * enforces a monthly listing quota for personal and agent members. LoadPageData then fills the
 * area and property-type lists and prefills the contact fields from the member record.
 * btnPost_Click copies the form into a House with sourcetype 2 and saves it to get its hid. It
 * then saves each acceptable uploaded image with a 100x75 thumbnail, records it as a HousePhoto
 * and marks one as the cover. Finally it refreshes the agent's or broker's sale count and
 * last-update time and redirects to the result page.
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
using System.IO;
using BraleBex.Core.Common;

namespace BraleBex.Web.member
{
    public class sell : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected siteheader siteheader1;
        protected membernav membernav1;
        protected DropDownList ddlarea;
        protected DropDownList ddlhouseclass;
        protected TextBox txtzone;
        protected RequiredFieldValidator rfvForZone;
        protected TextBox txtbuildingarea;
        protected RequiredFieldValidator rfvbuildingarea;
        protected RegularExpressionValidator revbuildingarea;
        protected RadioButtonList rbldecorate;
        protected DropDownList ddlroomcount;
        protected DropDownList ddlhallcount;
        protected DropDownList ddltoiletcount;
        protected TextBox txtsellmoney;
        protected RequiredFieldValidator rfvsellmoney;
        protected TextBox txttitle;
        protected RequiredFieldValidator rfvtitle;
        protected TextBox txtdetail;
        protected TextBox txtlinkman;
        protected RequiredFieldValidator rfvlinkman;
        protected TextBox txtlinktel;
        protected RequiredFieldValidator rfvlinktel;
        protected TextBox txtfloorno;
        protected TextBox txttotalfloor;
        protected RadioButtonList rbtorientation;
        protected TextBox txtaddress;
        protected TextBox txtmaplnglat;
        protected TextBox txtfurnishings;
        protected Button btnPost;
        protected ValidationSummary ValidationSummary1;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();
            if (loginMember == null)
            {
                // Redirect ends the response here, so loginMember is non-null in the code below.
                Response.Redirect("/login.aspx");
            }

            if (!Page.IsPostBack)
            {
                MemberStat model = MemberStatFactory.GetMemberStat(loginMember.uid);

                // Personal members are capped at 10 listings a month and agents at 150; brokers
                // and other roles have no cap here. Reaching the limit, for example a person who
                // already has 10, sends them to a result page keyed by t.
                if ((loginMember.IsPerson && model.MonthHouseCount >= 10))
                {
                    Response.Redirect("opresult.aspx?t=housecountforperson");
                    Response.End();
                }
                else if ((loginMember.IsAgent && model.MonthHouseCount >= 150))
                {
                    Response.Redirect("opresult.aspx?t=housecountforagent");
                    Response.End();
                }

                LoadPageData();
            }
        }

        private void LoadPageData()
        {
            // 区域
            ddlarea.DataSource = AreaFactory.GetAll();
            ddlarea.DataBind();

            // 物业类型
            ddlhouseclass.DataSource = HouseClassFactory.GetAll();
            ddlhouseclass.DataBind();

            LoginMember loginMember = Security.Check();
            // The contact name and phone are only defaults; the member can edit them before
            // posting.
            Member member = MemberFactory.GetMemberByUid(loginMember.uid);
            txtlinkman.Text = member.realname;
            txtlinktel.Text = member.tel;
        }

        protected void btnPost_Click(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();

            House house = new House();
            house.address = txtaddress.Text.Trim();
            // Area and class are stored both as an id, from the item value, and as a name, from
            // the item text.
            house.areaid = int.Parse(ddlarea.SelectedItem.Value);
            house.areaname = ddlarea.SelectedItem.Text;
            // 建筑面积
            int buildingArea = 0;
            // A blank or non-numeric area becomes 0 through TryParse instead of failing; floor,
            // total floors and sale price below work the same way.
            int.TryParse(txtbuildingarea.Text.Trim(), out buildingArea);
            house.buildingarea = buildingArea;
            house.classid = int.Parse(ddlhouseclass.SelectedItem.Value);
            house.houseclass = ddlhouseclass.SelectedItem.Text;
            house.datecreated = DateTime.Now;
            house.dateupdated = DateTime.Now;
            house.decorate = rbldecorate.SelectedItem.Text;
            house.detail = txtdetail.Text.Trim();
            // 楼层
            int floorNo = 0;
            int.TryParse(txtfloorno.Text.Trim(), out floorNo);
            house.floorno = floorNo;
            // 总楼幢
            int totalfloor = 0;
            int.TryParse(txttotalfloor.Text.Trim(), out totalfloor);
            house.totalfloor = totalfloor;
            house.furnishings = txtfurnishings.Text.Trim();
            // Room, hall and toilet counts use int.Parse, so these lists must hold only numeric
            // values.
            house.roomcount = int.Parse(ddlroomcount.Text.Trim());
            house.hallcount = int.Parse(ddlhallcount.Text.Trim());
            house.toiletcount = int.Parse(ddltoiletcount.Text.Trim());
            house.internalno = string.Empty;
            // Every member who is not a personal member, agents and brokers alike, is flagged as
            // an agent listing.
            house.isagent = !loginMember.IsPerson;
            house.linkman = txtlinkman.Text.Trim();
            house.linktel = txtlinktel.Text.Trim();
            // Sale listings carry rent 0 and sourcetype 2, which is the value the sell tab in
            // house.aspx filters on.
            house.rentmoney = 0;
            decimal sellMoney = 0;
            decimal.TryParse(txtsellmoney.Text.Trim(), out sellMoney);
            house.sellmoney = sellMoney;
            house.sourcetype = 2;
            house.title = txttitle.Text.Trim();
            house.uid = loginMember.uid;
            house.views = 0;
            house.zone = txtzone.Text.Trim();

            house.orientation = rbtorientation.SelectedValue; // 房屋朝向
            house.maplnglat = txtmaplnglat.Text.Trim();

            // The house is stored first because each photo record and the cover update need its
            // hid.
            int hid = HouseFactory.AddHouse(house);

            // The count must exceed 1, so a request that posts only one file adds no photos.
            if (Request.Files.Count > 1)
            {
                DateTime now = DateTime.Now;
                string strYear = now.Year.ToString();
                string strMonth = now.Month.ToString();
                string strDay = now.Day.ToString();
                // Photos go under /attachments/<year><month>/<day>/, with month and day not
                // zero-padded.
                string savePath = string.Format("/attachments/{0}/{1}/", strYear.ToString() + strMonth.ToString(), strDay);
                if (!Directory.Exists(Server.MapPath(savePath)))
                    Directory.CreateDirectory(Server.MapPath(savePath));

                string relativeSaveFilePath = string.Empty;
                string relativeSaveFilePath_Thumb = string.Empty;
                // One tick value is shared by all files in the request, and the loop index keeps
                // their names apart, for example "<ticks>_42_0.jpg" and "<ticks>_42_1.jpg".
                string str_time = DateTime.Now.Ticks.ToString();
                string fileExt = string.Empty;
                string strFilename = string.Empty;
                HttpPostedFile uploadFile = null;
                HousePhoto housePhoto = null;

                int reqFilesCount = Request.Files.Count;
                for (int i = 0; i < reqFilesCount; i++)
                {
                    uploadFile = Request.Files[i];
                    // Empty upload fields are skipped, as are files whose reported content type is
                    // not JPEG or GIF and files that fail the extension check.
                    if (uploadFile.ContentLength == 0)
                        continue;

                    if (uploadFile.ContentType != "image/pjpeg" && uploadFile.ContentType != "image/jpeg" && uploadFile.ContentType != "image/gif")
                        continue;

                    // 获取上传文件的扩展名
                    fileExt = Path.GetExtension(uploadFile.FileName).ToLower();
                    if (!this.IsAllowExtension(fileExt))
                        continue;

                    strFilename = String.Format("{0}_{1}_{2}", str_time, loginMember.uid.ToString(), i.ToString());

                    relativeSaveFilePath = savePath + strFilename + fileExt;
                    // The thumbnail sits beside the original, with "_100x75" placed before the
                    // extension.
                    relativeSaveFilePath_Thumb = savePath + strFilename + "_100x75" + fileExt;

                    if (this.UploadPic(uploadFile, Server.MapPath(relativeSaveFilePath), Server.MapPath(relativeSaveFilePath_Thumb)))
                    {
                        // 如果该图片为封面图片，则1；非则为0
                        if (i == (reqFilesCount - 1))
                        {
                            // i counts raw upload fields, so only a file from the last field takes
                            // this branch; if that field was empty or rejected, the check after
                            // the loop makes the last saved photo the cover.
                            housePhoto = new HousePhoto(relativeSaveFilePath, relativeSaveFilePath_Thumb, string.Empty, true, hid);
                            // 更新楼盘的封面信息
                            HouseFactory.UpdateCoverPhoto(hid, relativeSaveFilePath_Thumb);
                        }
                        else
                        {
                            housePhoto = new HousePhoto(relativeSaveFilePath, relativeSaveFilePath_Thumb, string.Empty, false, hid);
                        }

                        // 添加图片信息
                        HousePhotoFactory.AddHousePhoto(housePhoto);
                    }
                }
                // 最后一个上传框的图片未保存时，最后保存的图片作为封面
                if (housePhoto != null && !housePhoto.iscover) HouseFactory.UpdateCoverPhoto(hid, housePhoto.thumbfullpath);
            }

            // Only agents and brokers have sale counters and last-update times to refresh;
            // personal members skip this step.
            if (loginMember.IsAgent)
            {
                // 更新卖房数量统计
                AgentFactory.UpdateSellCount(house.uid);

                // 更新最后发布时间
                AgentFactory.UpdateDateUpdated(house.uid);
            }
            else if (loginMember.IsBroker)
            {
                // 更新卖房数量统计
                BrokerFactory.UpdateSellCount(house.uid);

                // 更新最后发布时间
                BrokerFactory.UpdateDateUpdated(house.uid);
            }

            Response.Redirect("opresult.aspx?t=sell");
        }

        /// <summary>
        /// Any exception while saving or thumbnailing returns false, so that image gets no
        /// HousePhoto record and the loop moves on.
        /// </summary>
        private bool UploadPic(HttpPostedFile postedFile, string savePath, string thumbSavePath)
        {
            try
            {
                postedFile.SaveAs(savePath);

                // 生成缩略图
                Thumbnail tb = new Thumbnail(savePath, thumbSavePath, 100, 75, 1);
                // Make reads the original from savePath, so it must run after SaveAs has written
                // the file.
                tb.Make();

                return true;
            }
            catch
            { }

            return false;
        }

        private void UploadPic(out string picpath, out string picthumbpath)
        {
            BraleBex.Core.Business.LoginMember loginMember = Security.Check();

            HttpPostedFile postedFile = Request.Files[0];
            string fileExt = System.IO.Path.GetExtension(postedFile.FileName).ToLower();
            if (!this.IsAllowExtension(fileExt))
            {
                picpath = string.Empty;
                picthumbpath = string.Empty;
                return;
            }

            string fileName = Utils.GetRandomFilenameEx(postedFile.FileName, "_" + loginMember.uid);
            string fileThumbName = Utils.GetRandomFilenameEx(postedFile.FileName, "_" + loginMember.uid + "_100x75");

            string strYear = DateTime.Now.Year.ToString();
            string strMonth = DateTime.Now.Month.ToString();

            // 生成上传目录
            string uploadPath = System.IO.Path.Combine("/attachments", strYear.ToString() + strMonth.ToString());
            uploadPath = Server.MapPath(uploadPath);
            if (!Directory.Exists(uploadPath))
                Directory.CreateDirectory(uploadPath);

            // 原始图片保存路径
            string originalFile = System.IO.Path.Combine(uploadPath, fileName);

            // 保存上传附件文件
            postedFile.SaveAs(originalFile);

            // 缩略图保存路径
            string thumbnailFile = System.IO.Path.Combine(uploadPath, fileThumbName);

            // 生成缩略图
            Thumbnail tb = new Thumbnail(originalFile, thumbnailFile, 100, 75, 1);

            picpath = string.Format("/{0}/{1}{2}/{3}", "attachments", strYear, strMonth, fileName);
            picthumbpath = string.Format("/{0}/{1}{2}/{3}", "attachments", strYear, strMonth, fileThumbName);
        }

        private bool IsAllowExtension(string ext)
        {
            // Matching is exact and lower-case; unlike the banner page, .png is not accepted here.
            string[] allowExtensions = { ".jpg", ".jpeg", ".gif" };

            foreach (string extension in allowExtensions)
            {
                if (extension == ext)
                    return true;
            }

            return false;
        }

    }
}
