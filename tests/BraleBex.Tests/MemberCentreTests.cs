/*
 * End-to-end tests of the member centre pages, driven over HTTP with WebSession while Db checks
 * the database directly. LoginAs creates a fresh, checked member of the requested user type, adds
 * a broker record for type 3, logs in and returns the session, so each test works on its own
 * member. PostHouse fills and submits the rental or sale form with photo files made by Image.
 * AddHouse inserts houses straight into the table when a test only needs existing rows. Check
 * finds a repeater row's checkbox name from its hidden key, and Status fetches a path anonymously
 * to read its HTTP status.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Tests.Support;
using Xunit;

namespace BraleBex.Tests
{
    public class MemberCentreTests
    {
        /// <summary>
        /// Every member created by LoginAs gets this password, stored as its MD5 hash.
        /// </summary>
        private const string Pwd = "secret1";

        /// <summary>
        /// Rentals are posted by a person (type 1) and sales by an agent (type 2), each with its
        /// own money field and success message.
        /// </summary>
        [Theory]
        [InlineData("rental", 1, "txtrentmoney", "您已成功发布出租房信息！")]
        [InlineData("sell", 2, "txtsellmoney", "您已成功发布二手房信息！")]
        public void PostHouseWithTwoPhotosSavesPhotosThumbnailsAndLastAsCover(string kind, int usertype, string money, string tips)
        {
            int uid;
            WebSession web = LoginAs(usertype, out uid);
            // Two generated JPEG files go into inputs photo1 and photo2.
            int hid = PostHouse(web, kind, money, Image(".jpg"), Image(".jpg"));
            Assert.Contains(tips, web.Html);
            // Source type 1 marks a rental and 2 a sale, and the owner must be the logged-in
            // member.
            Assert.Equal(kind == "rental" ? 1 : 2, Db.Int("select sourcetype from hf_houses where hid=@p0 and uid=@p1", hid, uid));
            Assert.Equal(2, Db.Int("select count(*) from hf_housephotos where hid=@p0", hid));
            // The photo with the highest pid, from the last input, must be flagged as the cover.
            // Its thumbnail path is copied into the house row, which has isphoto set.
            string cover = (string)Db.Scalar("select thumbfullpath from hf_housephotos where iscover=1 and pid=@p0", Db.Int("select max(pid) from hf_housephotos where hid=@p0", hid));
            Assert.Equal(cover, Db.Scalar("select coverphoto from hf_houses where hid=@p0 and isphoto=1", hid));
            // Both the full image and the thumbnail of each photo are stored under /attachments/.
            foreach (string path in new[] { "fullpath", "thumbfullpath" })
                Assert.Equal(2, Db.Int("select count(*) from hf_housephotos where hid=@p0 and " + path + " like '/attachments/%'", hid));
            // The cover thumbnail is fetched from the site: the 160 by 120 upload is reduced to
            // 100 by 75, keeping the 4:3 shape.
            using (Image thumb = System.Drawing.Image.FromStream(new MemoryStream(new WebClient().DownloadData(WebSession.BaseUrl + cover))))
                Assert.Equal(new Size(100, 75), thumb.Size);
            if (usertype == 2) Assert.Equal(1, Db.Int("select sellcount from hf_agents where uid=@p0", uid)); // an agent's shop counts follow
            hid = PostHouse(web, kind, money, Image(".jpg"), ""); // the last input left empty: the one photo is the cover
            // With a single photo, that photo's thumbnail becomes the cover.
            Assert.Equal(Db.Scalar("select thumbfullpath from hf_housephotos where hid=@p0", hid), Db.Scalar("select coverphoto from hf_houses where hid=@p0 and isphoto=1", hid));
        }

        /// <summary>
        /// The rental case deletes the cover photo and the sale case deletes the other one, so both
        /// ways of choosing the next cover are checked.
        /// </summary>
        [Theory]
        [InlineData("rental", "txtrentmoney", true, "您已成功修改出租房信息！")]
        [InlineData("sell", "txtsellmoney", false, "您已成功修改二手房信息！")]
        public void EditHouseDeletesOnePhotoAndAddsOne(string kind, string money, bool deleteCover, string tips)
        {
            int uid;
            WebSession web = LoginAs(1, out uid);
            int hid = PostHouse(web, kind, money, Image(".jpg"), Image(".jpg"));
            // first and last are the pids of the two photos, and last is the current cover.
            int first = Db.Int("select min(pid) from hf_housephotos where hid=@p0", hid), last = Db.Int("select max(pid) from hf_housephotos where hid=@p0", hid);
            int deleted = deleteCover ? last : first;
            // The deleted photo's file path is kept so its removal from the site can be checked
            // later.
            string deletedFile = (string)Db.Scalar("select fullpath from hf_housephotos where pid=@p0", deleted);

            web.Get("/member/edit" + kind + ".aspx?hid=" + hid);
            // The edit page lists the existing photos in a script array, with the later photo at
            // index 1.
            Assert.Contains("uploadPicArray[1] = new Array(" + last + ",", web.Html);
            string title = Db.Unique("改");
            // the new photo goes in the first input when the cover is deleted (the first photo left becomes the cover), else in the last (it becomes the cover)
            string added = Image(".jpg");
            // txtNeedDeletedPicPids carries the pid to delete, alongside the new title.
            web.Post(new Dictionary<string, string> { { "txttitle", title }, { "txtNeedDeletedPicPids", deleted.ToString() } }, "btnPost",
                new Dictionary<string, string> { { "photo1", deleteCover ? added : "" }, { "photo2", deleteCover ? "" : added } });
            Assert.Contains(tips, web.Html);
            Assert.Equal(title, Db.Scalar("select title from hf_houses where hid=@p0", hid));
            Assert.Equal(0, Db.Int("select count(*) from hf_housephotos where pid=@p0", deleted));
            // One photo removed and one added leaves two.
            Assert.Equal(2, Db.Int("select count(*) from hf_housephotos where hid=@p0", hid));
            // The deleted photo's file is gone, so fetching it returns 404.
            Assert.Equal(404, Status(deletedFile));
            // If the cover was deleted, the remaining first photo takes over. Otherwise the new
            // photo, which now has the highest pid, becomes the cover.
            int coverPid = deleteCover ? first : Db.Int("select max(pid) from hf_housephotos where hid=@p0", hid);
            Assert.Equal(Db.Scalar("select thumbfullpath from hf_housephotos where pid=@p0", coverPid), Db.Scalar("select coverphoto from hf_houses where hid=@p0", hid));
        }

        [Fact]
        public void PersonWithTenHousesThisMonthIsStoppedWithAMessage()
        {
            int uid;
            WebSession web = LoginAs(1, out uid);
            // Nine houses dated now, so within the current month, are inserted directly, and the
            // form is still offered.
            for (int i = 0; i < 9; i++) AddHouse(uid, 1, "月限" + i, DateTime.Now);
            web.Get("/member/rental.aspx");
            Assert.Contains("btnPost", web.Html);
            // A tenth house reaches the limit even though it is a sale, so rentals and sales count
            // together.
            AddHouse(uid, 2, "月限9", DateTime.Now);
            web.Get("/member/rental.aspx");
            // The rental page now redirects to the result page that shows the per-person limit
            // message.
            Assert.Contains("opresult.aspx?t=housecountforperson", web.Url);
            Assert.Contains("您是个人用户，每月最多只可发布10条房源信息！", web.Html);
        }

        /// <summary>
        /// Hiring requests store rentmoney with requesttype 1, and buy requests store sellmoney
        /// with requesttype 2.
        /// </summary>
        [Theory]
        [InlineData("hiring", "txtrentmoney", "rentmoney", 1, "求租")]
        [InlineData("buy", "txtsellmoney", "sellmoney", 2, "求购")]
        public void PostAndEditRequest(string kind, string moneyField, string moneyColumn, int requesttype, string word)
        {
            int uid;
            WebSession web = LoginAs(1, out uid);
            web.Get("/member/" + kind + ".aspx");
            string title = Db.Unique(word);
            // ddldateendlevel picks the validity period; apart from it, only the title and money
            // are filled.
            web.Post(new Dictionary<string, string> { { "txttitle", title }, { moneyField, "1500" }, { "ddldateendlevel", "3" } }, "btnPost");
            Assert.Contains("您已成功发布" + word + "信息！", web.Html);
            // The row is found by title, owner, type and stored money, which also checks that all
            // four were saved.
            int hid = Db.Int("select hid from hf_requesthouses where title=@p0 and uid=@p1 and requesttype=@p2 and " + moneyColumn + "=1500", title, uid, requesttype);

            web.Get("/member/request.aspx?t=" + kind);
            Assert.Contains(title, web.Html);
            // The edit link is taken from the list page's own href, so the list must link to this
            // request.
            web.Get("/member/" + Regex.Match(web.Html, "href=\"(edit" + kind + "\\.aspx\\?hid=" + hid + ")\"").Groups[1].Value);
            Assert.Contains("value=\"" + title + "\"", web.Html);
            web.Post(new Dictionary<string, string> { { "txttitle", title + "改" }, { moneyField, "2000" } }, "btnPost");
            Assert.Contains("您已成功修改" + word + "信息！", web.Html);
            // The edit replaces both the title and the money.
            Assert.Equal(2000, Db.Int("select " + moneyColumn + " from hf_requesthouses where hid=@p0 and title=@p1", hid, title + "改"));

            // three months from February, and an area and a class no longer listed: the form still shows every stored field
            Db.Scalar("update hf_requesthouses set areaid=999, classid=999, linkman='李四', datecreated=@p1, dateend=@p2 where hid=@p0", hid, new DateTime(2026, 2, 1), new DateTime(2026, 5, 1));
            web.Get("/member/edit" + kind + ".aspx?hid=" + hid);
            // The selected option 3 matches the three-month span written just above.
            Assert.Contains("<option selected=\"selected\" value=\"3\">", web.Html);
            // The contact name written straight into the row appears in the form.
            Assert.Contains("value=\"李四\"", web.Html);
        }

        [Fact]
        public void MyHousesTabsAndDelete()
        {
            int uid;
            WebSession web = LoginAs(1, out uid);
            int rental = AddHouse(uid, 1, Db.Unique("租"), DateTime.Now), sale = AddHouse(uid, 2, Db.Unique("售"), DateTime.Now);
            web.Get("/member/house.aspx");
            // The default tab lists both kinds: the rental with its edit link and the sale with
            // its public page link.
            Assert.Contains("editrental.aspx?hid=" + rental, web.Html);
            Assert.Contains("/house/sell/" + sale + ".aspx", web.Html);
            Assert.DoesNotContain("btnCommend", web.Html); // brokers only
            web.Get("/member/house.aspx?t=sell");
            // The sell tab leaves the rental out.
            Assert.DoesNotContain("hid=" + rental + "\"", web.Html);
            // This house belongs to a different uid, offset by 100000, and is the target of the
            // altered post.
            int others = AddHouse(uid + 100000, 2, Db.Unique("售"), DateTime.Now);
            string check = Check(web.Html, "rptHouseList", sale);
            // The sale row's checkbox is ticked, but its hidden key is replaced by the other
            // member's hid.
            web.Post(new Dictionary<string, string> { { check, "on" }, { check.Replace("chkSelectItem", "txtSelectItemValue"), others.ToString() } }, "btnDelete");
            Assert.Equal(1, Db.Int("select count(*) from hf_houses where hid=@p0", others)); // another member's house is not deleted
            // The checkbox name is read again from the response page, and this time the sale
            // itself is deleted.
            web.Post(new Dictionary<string, string> { { Check(web.Html, "rptHouseList", sale), "on" } }, "btnDelete");
            Assert.Equal(0, Db.Int("select count(*) from hf_houses where hid=@p0", sale));
            // The rental was not selected, so it remains.
            Assert.Equal(1, Db.Int("select count(*) from hf_houses where hid=@p0", rental));
        }

        [Fact]
        public void BrokerRefreshesCommendsAndUncommendsHouses()
        {
            int uid;
            WebSession web = LoginAs(3, out uid);
            // The house starts with an old update time, so the refresh shows up as a change of
            // year.
            int hid = AddHouse(uid, 2, Db.Unique("售"), new DateTime(2020, 1, 1));
            web.Get("/member/house.aspx");
            string check = Check(web.Html, "rptHouseList", hid);
            web.Post(new Dictionary<string, string> { { check, "on" } }, "btnRefresh");
            // Refresh sets dateupdated to the current time, checked here through its year.
            Assert.Equal(DateTime.Now.Year, Db.Int("select year(dateupdated) from hf_houses where hid=@p0", hid));
            web.Post(new Dictionary<string, string> { { check, "on" } }, "btnCommend");
            Assert.Equal(1, Db.Int("select count(*) from hf_houses where hid=@p0 and iscommend=1", hid));
            // Cancelling clears the commend flag again.
            web.Post(new Dictionary<string, string> { { check, "on" } }, "btnCancelCommend");
            Assert.Equal(1, Db.Int("select count(*) from hf_houses where hid=@p0 and iscommend=0", hid));
            int others = AddHouse(uid + 100000, 2, Db.Unique("售"), DateTime.Now);
            // The same hidden-key swap as in the delete test, this time aimed at commending
            // another member's house.
            web.Post(new Dictionary<string, string> { { check, "on" }, { check.Replace("chkSelectItem", "txtSelectItemValue"), others.ToString() } }, "btnCommend");
            Assert.Equal(1, Db.Int("select count(*) from hf_houses where hid=@p0 and iscommend=0", others)); // another member's house is not commended
        }

        [Fact]
        public void MyRequestsDelete()
        {
            int uid;
            WebSession web = LoginAs(1, out uid);
            web.Get("/member/request.aspx");
            // The request list without a tab redirects to the hiring tab.
            Assert.EndsWith("/member/request.aspx?t=hiring", web.Url);
            // Request type 2 is a buy request, so this row is listed under t=buy.
            int hid = Db.Int("insert into hf_requesthouses (title, uid, requesttype, datecreated, dateend) values (@p0, @p1, 2, getdate(), getdate()); select @@identity", Db.Unique("求购"), uid);
            web.Get("/member/request.aspx?t=buy");
            web.Post(new Dictionary<string, string> { { Check(web.Html, "rptRequestList", hid), "on" } }, "btnDelete");
            Assert.Equal(0, Db.Int("select count(*) from hf_requesthouses where hid=@p0", hid));
        }

        [Fact]
        public void HomeShowsStatsAndAgentShopAddress()
        {
            int uid;
            WebSession web = LoginAs(2, out uid);
            AddHouse(uid, 1, Db.Unique("租"), DateTime.Now);
            // The home page is fetched after the rental is added, so its counts include that
            // rental.
            web.Get("/member/");
            Assert.Contains("(房产经纪人)", web.Html);
            Assert.Contains("/agent/?uid=" + uid, web.Html);
            // The rental count of 1 links to the rental tab of the house list.
            Assert.Contains("出租房源：<a href=\"house.aspx?t=rental\">1</a>", web.Html);
        }

        [Fact]
        public void AgentProfileUpdatesMemberAndAgent()
        {
            int uid;
            WebSession web = LoginAs(2, out uid);
            web.Get("/member/profile.aspx");
            // One post updates both the member row and the agent shop row.
            web.Post(new Dictionary<string, string> { { "txtrealname", "王五" }, { "txttel", "13900001111" }, { "txtemail", "w@example.com" } }, "btnPost");
            Assert.Contains("您已成功修改个人资料！", web.Html);
            Assert.Equal(1, Db.Int("select count(*) from hf_members where uid=@p0 and realname='王五' and tel='13900001111' and email='w@example.com'", uid));
            Assert.Equal(1, Db.Int("select count(*) from hf_agents where uid=@p0 and realname='王五' and tel='13900001111'", uid));
            Db.Int("delete from hf_agents where uid=@p0", uid); // an agent with no shop record yet still saves its profile
            web.Get("/member/profile.aspx");
            // Even without an agent row, the save still reports success.
            web.Post(new Dictionary<string, string> { { "txtrealname", "王六" } }, "btnPost");
            Assert.Contains("您已成功修改个人资料！", web.Html);
        }

        [Fact]
        public void PasswordChangeNeedsTheOldPassword()
        {
            int uid;
            WebSession web = LoginAs(1, out uid);
            string name = (string)Db.Scalar("select username from hf_members where uid=@p0", uid);
            web.Get("/member/password.aspx");
            // A wrong old password is refused even though the new and repeated passwords match,
            // and the stored hash stays the MD5 of Pwd.
            web.Post(new Dictionary<string, string> { { "txtoldpwd", "wrong" }, { "txtnewpwd", "newpwd1" }, { "txtrepwd", "newpwd1" } }, "btnPost");
            Assert.Contains("旧密码不正确！", web.Html);
            Assert.Equal(Utils.MD5(Pwd), Db.Scalar("select password from hf_members where uid=@p0", uid));
            web.Post(new Dictionary<string, string> { { "txtoldpwd", Pwd }, { "txtnewpwd", "newpwd1" }, { "txtrepwd", "newpwd1" } }, "btnPost");
            Assert.Contains("您已成功修改个人密码！", web.Html);
            // A fresh session can log in with the new password.
            Assert.True(new WebSession().Login(name, "newpwd1"));
        }

        [Fact]
        public void AvatarUploadRefusesOtherExtensions()
        {
            int uid;
            WebSession web = LoginAs(1, out uid);
            web.Get("/member/avatar.aspx");
            // A plain text file with a .txt extension is offered as the avatar.
            string text = Path.Combine(Path.GetTempPath(), Db.Unique("mc") + ".txt");
            File.WriteAllText(text, "not an image");
            web.Post(null, "btnPost", new Dictionary<string, string> { { "fuAvatar", text } });
            Assert.Contains("不允许的图片格式！", web.Html);
            // The refused upload leaves the avatar column empty.
            Assert.Equal("", Db.Scalar("select avatar from hf_members where uid=@p0", uid));
            web.Post(null, "btnPost", new Dictionary<string, string> { { "fuAvatar", Image(".png") } });
            Assert.Contains("您已经成功上传个人头像！", web.Html);
            // The stored path is the year and month joined without padding, so month 3 adds "3"
            // rather than "03". Then comes a slash, the uid and the upload's extension.
            string avatar = DateTime.Now.Year + "" + DateTime.Now.Month + "/" + uid + ".png";
            Assert.Equal(avatar, Db.Scalar("select avatar from hf_members where uid=@p0", uid));
            // Get returns the page HTML, which shows the new avatar.
            Assert.Contains("/avatar/" + avatar, web.Get("/member/avatar.aspx"));
            // The avatar file is served to an anonymous request.
            Assert.Equal(200, Status("/avatar/" + avatar));
        }

        [Fact]
        public void AgentShopRegisterThenEdit()
        {
            int uid;
            WebSession web = LoginAs(2, out uid); // login gives the agent its shop record
            // Because the shop record already exists, the registration page sends the agent to the
            // member home with status 200.
            web.Get("/member/agentshopregister.aspx");
            Assert.EndsWith("/member/default.aspx", web.Url);
            Assert.Equal(200, web.Status);
            Db.Int("delete from hf_agents where uid=@p0", uid); // e.g. removed by an administrator
            web.Get("/member/agentshopregister.aspx");
            web.Post(new Dictionary<string, string> { { "txtrealname", "赵六" }, { "txttel", "13700002222" }, { "txtqq", "12345" } }, "btnRegister");
            // A successful registration lands on the tips page, which links to the agent's shop.
            Assert.Contains("/member/agentshopregistertips.aspx", web.Url);
            Assert.Contains("/agent/?uid=" + uid, web.Html);
            Assert.Equal(1, Db.Int("select count(*) from hf_agents where uid=@p0 and realname='赵六' and qq='12345'", uid));
            // The real name is also written to the member row.
            Assert.Equal("赵六", Db.Scalar("select realname from hf_members where uid=@p0", uid));
            web.Get("/member/agent.aspx");
            // The shop edit page shows the registered QQ.
            Assert.Contains("value=\"12345\"", web.Html);
            web.Post(new Dictionary<string, string> { { "txtsignature", "诚信为本" } }, "btnSave");
            Assert.Contains("您已经成功修改经纪人店铺信息！", web.Html);
            Assert.Equal("诚信为本", Db.Scalar("select signature from hf_agents where uid=@p0", uid));
        }

        [Fact]
        public void BrokerShopEdit()
        {
            int uid;
            WebSession web = LoginAs(3, out uid);
            web.Get("/member/broker.aspx");
            // The broker page shows the shop's domain with the site's domain suffix.
            Assert.Contains(".homesite.example", web.Html);
            // Saving the name, announcement and resume updates the broker row.
            web.Post(new Dictionary<string, string> { { "txtbrokername", "安居中介" }, { "txtannouncement", "本周新房源" }, { "txtresume", "十年老店" } }, "btnSave");
            Assert.Contains("您已经成功修改中介店铺信息！", web.Html);
            Assert.Equal(1, Db.Int("select count(*) from hf_brokers where uid=@p0 and brokername='安居中介' and announcement='本周新房源'", uid));
        }

        /// <summary>
        /// Both pages use the same file input and store the upload path in different broker
        /// columns.
        /// </summary>
        [Theory]
        [InlineData("brokerphoto", "includepic", "您已经成功上传店铺形象图片！")]
        [InlineData("brokertopbanner", "topad", "您已经成功上传店铺顶部广告图片！")]
        public void BrokerShopImageUpload(string page, string column, string tips)
        {
            int uid;
            WebSession web = LoginAs(3, out uid);
            web.Get("/member/" + page + ".aspx");
            web.Post(null, "btnPost", new Dictionary<string, string> { { "fuBrokerPhoto", Image(".png") } });
            Assert.Contains(tips, web.Html);
            string path = (string)Db.Scalar("select " + column + " from hf_brokers where uid=@p0", uid);
            // The stored path lies under /attachments/, is shown as the page's image source and is
            // served with status 200.
            Assert.StartsWith("/attachments/", path);
            Assert.Contains("src=\"" + path + "\"", web.Get("/member/" + page + ".aspx"));
            Assert.Equal(200, Status(path));
        }

        [Fact]
        public void VisitorsAndOtherMemberTypesGoToLogin()
        {
            // An anonymous visitor is sent to the login page.
            WebSession web = new WebSession();
            web.Get("/member/");
            Assert.EndsWith("/login.aspx", web.Url);
            int uid;
            web = LoginAs(1, out uid);
            // A person member asking for the broker shop page is also sent to login.
            web.Get("/member/broker.aspx");
            Assert.EndsWith("/login.aspx", web.Url);
        }

        private static WebSession LoginAs(int usertype, out int uid)
        {
            // The username from Db.Unique is also used as the email prefix and, for brokers, as
            // domainchar.
            string name = Db.Unique("mc");
            // The member is created already checked, with the hashed Pwd, so it can log in
            // straight away.
            MemberFactory.AddMember(new Member { username = name, password = Utils.MD5(Pwd), email = name + "@example.com", tel = "13800001111", avatar = "", usertype = usertype,
                realname = "张三", companyname = "", companyaddress = "", companytel = "", datecreated = DateTime.Now, lastvisit = DateTime.Now, visittimes = 0, ischecked = true });
            // The uid is read back by username for the caller and for the broker record.
            uid = MemberFactory.GetMemberByUsername(name).uid;
            // Brokers get a checked shop record whose period runs twelve months ahead.
            if (usertype == 3)
                BrokerFactory.AddBroker(new Broker { uid = uid, domainchar = name, brokername = "测试中介", logo = "", topad = "", includepic = "", address = "", tel = "", qq = "", email = "",
                    announcement = "", jobinfo = "", resume = "", datecreated = DateTime.Now, dateupdated = DateTime.Now, ischecked = true, perioddate = DateTime.Now.AddMonths(12) });
            WebSession web = new WebSession();
            // The login must succeed before the session is handed back.
            Assert.True(web.Login(name, Pwd));
            return web;
        }

        /// <summary>Posts the rental or sale form with the photos given, one per file input; returns the new house's hid.</summary>
        private static int PostHouse(WebSession web, string kind, string money, params string[] photos)
        {
            web.Get("/member/" + kind + ".aspx");
            string title = Db.Unique("房");
            Dictionary<string, string> files = new Dictionary<string, string>();
            // Photo i goes into input photo(i+1), and an empty string leaves that input empty.
            for (int i = 0; i < photos.Length; i++) files["photo" + (i + 1)] = photos[i];
            // Besides the title, only the zone, area, money and orientation are filled.
            web.Post(new Dictionary<string, string> { { "txtzone", "阳光小区" }, { "txtbuildingarea", "88" }, { money, "1200" }, { "txttitle", title }, { "rbtorientation", "南" } }, "btnPost", files);
            // A successful post redirects to the result page for the same kind.
            Assert.Contains("opresult.aspx?t=" + kind, web.Url);
            // The new house is found by its title.
            return Db.Int("select hid from hf_houses where title=@p0", title);
        }

        private static int AddHouse(int uid, int sourcetype, string title, DateTime updated)
        {
            // Created and updated times are both set to the given time, with two rooms and an
            // empty cover. @@identity returns the new hid.
            return Db.Int("insert into hf_houses (title, uid, sourcetype, roomcount, datecreated, dateupdated, coverphoto) values (@p0, @p1, @p2, 2, @p3, @p3, ''); select @@identity", title, uid, sourcetype, updated);
        }

        /// <summary>The field name of the row checkbox whose hidden key is the id given.</summary>
        private static string Check(string html, string repeater, int id)
        {
            // Each input whose value equals the id is tested, and the first one named as a hidden
            // key in the given repeater wins.
            foreach (Match input in Regex.Matches(html, "<input[^>]*value=\"" + id + "\"[^>]*>"))
            {
                Match name = Regex.Match(input.Value, "name=\"(" + repeater + "\\$ctl\\d+\\$)txtSelectItemValue\"");
                // For example, rptHouseList$ctl02$txtSelectItemValue yields
                // rptHouseList$ctl02$chkSelectItem, the checkbox in the same row.
                if (name.Success) return name.Groups[1].Value + "chkSelectItem";
            }
            // No matching row means the page does not list the id.
            throw new Exception("no row for " + id);
        }

        private static string Image(string ext)
        {
            // Writes a solid 160 by 120 bitmap to a new temp file, as PNG for ".png" and as JPEG
            // for any other extension.
            string path = Path.Combine(Path.GetTempPath(), Db.Unique("mc") + ext);
            using (Bitmap bmp = new Bitmap(160, 120))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.SteelBlue);
                bmp.Save(path, ext == ".png" ? ImageFormat.Png : ImageFormat.Jpeg);
            }
            return path;
        }

        private static int Status(string path)
        {
            // A new session that is not logged in makes the status reflect public access.
            WebSession web = new WebSession();
            web.Get(path);
            return web.Status;
        }
    }
}
