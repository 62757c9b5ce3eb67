/*
 * Posts a rental listing for a logged-in member. On the first GET, persons with 10 or more houses
 * this month and agents with 150 or more are sent to a limit page; otherwise the area and
 * house-type lists are bound and the contact fields are filled in. The post handler builds a House
 * from the form, saves it to get its id, stores the uploaded photos and their thumbnails under a
 * dated folder, and picks a cover photo. It then updates the agent or broker counters and
 * redirects to the result page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Business;

namespace BraleBex.Web.member
{
    public class rental : System.Web.UI.Page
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
        protected TextBox txtrentmoney;
        protected RequiredFieldValidator rfvrentmoney;
        protected RegularExpressionValidator revrentmoney;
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
        protected TextBox txtmaplnglat;
        protected TextBox txtaddress;
        protected TextBox txtfurnishings;
        protected Button btnPost;
        protected ValidationSummary ValidationSummary1;
        protected sitefooter sitefooter1;

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginMember loginMember = Security.Check();//判断是否登录
            if (loginMember == null)
            {
                // Response.Redirect ends the response, so anonymous users never reach the code
                // below.
                Response.Redirect("/login.aspx");
            }
            if (!Page.IsPostBack)
            {
                // The monthly limits are checked only when the form is first shown; members who
                // are neither persons nor agents have no limit here.
                MemberStat memberstat = MemberStatFactory.GetMemberStat(loginMember.uid);
                if (loginMember.IsPerson)
                {
                    if (memberstat.MonthHouseCount >= 10)
                  {
                    Response.Redirect("opresult.aspx?t=housecountforperson");
                    Response.End();
                 }
                }else if (loginMember.IsAgent)
                {
                    if (memberstat.MonthHouseCount >= 150)
                    {
                        Response.Redirect("opresult.aspx?t=housecountforagent");
                        Response.End();
                    }
                }
                LoadPageData();
            }
        }

        /// <summary>
        /// 加载页面数据
        /// </summary>
        private void LoadPageData()
        {
            //加载区域列表
            ddlarea.DataSource = AreaFactory.GetAll();
            ddlarea.DataBind();

            //户型列表
            ddlhouseclass.DataSource = HouseClassFactory.GetAll();
            ddlhouseclass.DataBind();

            //用户数据填充
            LoginMember userModel = Security.Check();
            Member memberInfo = MemberFactory.GetMemberByUid(userModel.uid);
            txtlinkman.Text = memberInfo.realname;
            txtlinktel.Text = memberInfo.tel;

        }

        protected void btnPost_Click(object sender, EventArgs e)
        {
            LoginMember userModel = Security.Check();

            House model = new House();
            model.address = txtaddress.Text.Trim();
            // int.Parse reads the selected list value, which the bound area list provides as an
            // id.
            model.areaid = int.Parse(ddlarea.SelectedItem.Value);
            model.areaname = ddlarea.SelectedItem.Text;
            int ibuildingarea = 0;
            // TryParse leaves 0 on bad input, so "85.5" or an empty box stores 0 instead of
            // throwing.
            int.TryParse(txtbuildingarea.Text.Trim(), out ibuildingarea);
            model.buildingarea = ibuildingarea;
            model.classid = int.Parse(ddlhouseclass.SelectedItem.Value);
            model.houseclass = ddlhouseclass.SelectedItem.Text;
            model.datecreated = DateTime.Now;
            model.dateupdated = DateTime.Now;
            model.decorate = rbldecorate.SelectedItem.Text;
            model.detail = txtdetail.Text.Trim();
            int ifloorno = 0;
            int.TryParse(txtfloorno.Text.Trim(), out ifloorno);
            model.floorno = ifloorno;
            int itotalfloor = 0;
            int.TryParse(txttotalfloor.Text.Trim(), out itotalfloor);
            model.totalfloor = itotalfloor;
            model.furnishings = txtfurnishings.Text.Trim();
            // A DropDownList's Text is its selected value, so the room, hall and toilet counts
            // come from the chosen options.
            model.roomcount = int.Parse(ddlroomcount.Text.Trim());
            model.hallcount = int.Parse(ddlhallcount.Text.Trim());
            model.toiletcount = int.Parse(ddltoiletcount.Text.Trim());
            model.internalno = string.Empty;
            // Any member who is not a person, agent or broker, has the listing marked as an agent
            // listing.
            model.isagent = !userModel.IsPerson;
            model.linkman = txtlinkman.Text.Trim();
            model.linktel = txtlinktel.Text.Trim();
            int irentmoney = 0;
            int.TryParse(txtrentmoney.Text.Trim(), out irentmoney);
            model.rentmoney = irentmoney;
            model.sellmoney = 0;
            model.sourcetype = 1;
            model.title = txttitle.Text.Trim();
            model.uid = userModel.uid;
            model.views = 0;
            model.zone = txtzone.Text.Trim();
            model.orientation = rbtorientation.SelectedValue;
            model.maplnglat = txtmaplnglat.Text.Trim();

            // The new house id ties every photo record and the cover update below to this listing.
            int hid = HouseFactory.AddHouse(model);
            

            //上传图片
            if (Request.Files.Count > 1)
            {
                DateTime dtNow = DateTime.Now;
                string year = dtNow.Year.ToString();
                string month = dtNow.Month.ToString();
                string day = dtNow.Day.ToString();
               //保存的路径
                string folderPath = string.Format("/attachments/{0}/{1}/", year + month,day);

                if (!System.IO.Directory.Exists(Server.MapPath(folderPath)))
                    System.IO.Directory.CreateDirectory(Server.MapPath(folderPath));

                string photoPath = string.Empty;
                string thumbnailPath = string.Empty;
                // One tick stamp is shared by the whole batch; the uid and field index keep the
                // names distinct, e.g. stamp_42_0 and stamp_42_1.
                string dateTicks = DateTime.Now.Ticks.ToString();
                string extendName = string.Empty;
                string fileName = string.Empty;

                System.Web.HttpPostedFile uploadFile = null;
                HousePhoto housephotoInfo = null;

                int fileCount = Request.Files.Count;
                for (int i = 0; i < fileCount; i++)
                {
                    uploadFile = Request.Files[i];
                    //空文件,跳过
                    if (uploadFile.ContentLength == 0)
                    {
                        // An empty file field is skipped but keeps its index, so later files keep
                        // their own numbers.
                        continue;
                    }

                    // Only JPEG (including the "pjpeg" type) and GIF content types are accepted;
                    // other files are skipped without a message.
                    if (uploadFile.ContentType != "image/pjpeg" 
                        && uploadFile.ContentType != "image/jpeg"
                        && uploadFile.ContentType != "image/gif")
                    {
                        continue;
                    }

                    extendName = System.IO.Path.GetExtension(uploadFile.FileName).ToLowerInvariant();
                    if (extendName != ".jpg" && extendName != ".jpeg" && extendName != ".gif")
                    {
                        // A wrong or missing extension is replaced from the content type:
                        // "photo.png" sent as image/jpeg is saved as ".jpg".
                        extendName = uploadFile.ContentType == "image/gif" ? ".gif" : ".jpg";
                    }

                    fileName = string.Format("{0}_{1}_{2}", dateTicks, userModel.uid.ToString(), i.ToString());

                    photoPath = folderPath + fileName + extendName;

                    // The "_100x75" suffix matches the 100 by 75 size passed to Thumbnail in
                    // UploadPic.
                    thumbnailPath = folderPath + fileName + "_100x75" + extendName;

                    //保存图片
                    if (UploadPic(uploadFile, Server.MapPath(photoPath), Server.MapPath(thumbnailPath)))
                    {
                        //获取最后一张图片封面
                        if (i == fileCount - 1)
                        {
                            housephotoInfo = new HousePhoto(photoPath, thumbnailPath, string.Empty, true, hid);
                            HouseFactory.UpdateCoverPhoto(hid, thumbnailPath);
                        }
                        else
                        {
                            housephotoInfo = new HousePhoto(photoPath, thumbnailPath, string.Empty, false, hid);
                        }

                        // A photo record is added only when both the file and its thumbnail were
                        // written.
                        HousePhotoFactory.AddHousePhoto(housephotoInfo);
                    }
                }
                //最后一个上传框的图片未保存时，最后保存的图片作为封面
                if (housephotoInfo != null && !housephotoInfo.iscover) HouseFactory.UpdateCoverPhoto(hid, housephotoInfo.thumbfullpath);
            }

            //如果是代理，更新代理的数据
            if (userModel.IsAgent)
            {
                // Agents and brokers have their listing counters and update time refreshed;
                // persons have none.
                AgentFactory.UpdateRentalCount(model.uid);
                AgentFactory.UpdateDateUpdated(model.uid);
            }
            else if (userModel.IsBroker)
            {
                BrokerFactory.UpdateRentalCount(model.uid);
                BrokerFactory.UpdateDateUpdated(model.uid);
            }

            // The redirect ends the response after the listing and photos are stored.
            Response.Redirect("opresult.aspx?t=rental");
        }

        /// <summary>
        /// 上传图片，检查保存并生成缩略图
        /// </summary>
        private bool UploadPic(System.Web.HttpPostedFile postedFile, string savePath, string thumbSavePath)
        {
            // Any exception from saving or from building the thumbnail gives false, and the caller
            // then adds no photo record.
            try
            {
                postedFile.SaveAs(savePath);

                Thumbnail thumb = new Thumbnail(savePath, thumbSavePath, 100, 75, 1);

                thumb.Make();

                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
