/*
 * Drives the back-end admin pages through WebSession as a logged-in browser, then checks each
 * action both in the returned HTML and directly in the database through Db. Admin, InRow and Named
 * turn a page's markup into the control names WebForms expects, so each test loads a page and then
 * posts back with names read from that same page. Html holds the last response, so the order of
 * Get, Post and PostBack calls matters: every lookup reads the page the previous call returned.
 * Rows are seeded under names from Db.Unique and then found by those names in grids and queries,
 * and NewMember supplies non-administrator accounts with a known password.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using BraleBex.Core.Common;
using BraleBex.Tests.Support;
using Xunit;

namespace BraleBex.Tests
{
    public class BackendTests
    {
        /// <summary>A session logged in as the seeded administrator, on the back-end page given.</summary>
        private static WebSession Admin(string page)
        {
            WebSession web = new WebSession();
            // A failed login stops the test here rather than at a later, less telling assertion.
            Assert.True(web.Login("admin", "admin888"));
            web.Get("/backend/" + page);
            // Checking the status after the Get makes a page that fails to render stop the test
            // during setup.
            Assert.Equal(200, web.Status);
            return web;
        }

        /// <summary>The UniqueID of control id in the grid row that shows text.</summary>
        private static string InRow(WebSession web, string text, string id)
        {
            // Fails early when text is not on the current page, for example when the row sits on
            // another grid page.
            Assert.Contains(text, web.Html);
            string target = web.PostBackTargetAfter(text);
            // Keeps the target's naming-container prefix up to and including its last '$' and
            // appends id, so gvList$ctl05$lnkEdit with id lnkDelete becomes
            // gvList$ctl05$lnkDelete; a target with no '$' leaves just id.
            return target.Substring(0, target.LastIndexOf('$') + 1) + id;
        }

        /// <summary>The UniqueID of the first control in the page whose ID is id.</summary>
        private static string Named(WebSession web, string id)
        {
            // Matches a name with at least one '$'-joined prefix that ends in id, and \b keeps
            // btnAdd from matching btnAdd2; a control rendered without a naming-container prefix
            // never matches, and the NotEqual check then fails.
            string name = Regex.Match(web.Html, @"[\w$]+\$" + id + @"\b").Value;
            Assert.NotEqual("", name);
            return name;
        }

        private static Dictionary<string, string> Fields(params string[] pairs)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            // Reads pairs as name then value; a repeated name keeps its last value, and an odd
            // count throws when pairs[i + 1] runs past the end.
            for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }

        private static int NewMember(string name, int usertype)
        {
            // Inserts an already-checked member whose password is the MD5 hash of pw123456, the
            // password the tests log in with, and returns the identity of the new row as its uid.
            return Db.Int("insert into hf_members (username,password,email,usertype,ischecked) values (@p0,@p1,@p2,@p3,1); select @@identity",
                name, Utils.MD5("pw123456"), name + "@test.example", usertype);
        }

        [Fact]
        public void MemberWhoIsNotAdministratorIsSentToLogin()
        {
            string name = Db.Unique("m");
            NewMember(name, 1);
            WebSession web = new WebSession();
            // Login itself succeeds for usertype 1; the rejection must come from the back-end
            // page, which has to redirect to login.aspx instead of rendering.
            Assert.True(web.Login(name, "pw123456"));
            web.Get("/backend/arealist.aspx");
            Assert.EndsWith("/login.aspx", web.Url);
        }

        [Fact]
        public void ShellLinksEveryPageAndDashboardShowsStatsAndServer()
        {
            WebSession web = Admin("admincp.aspx");
            Assert.Contains("当前管理员：admin", web.Html);
            // Each page must appear as an href that starts with its name plus .aspx, so a link
            // carrying a query string still passes.
            foreach (string page in new[] { "main", "setting", "userlist", "oplog", "database", "arealist", "houseclasslist", "articlecategorylist", "articlelist",
                "houselist", "requestlist", "newhouselist", "memberlist", "agentlist", "brokerlist", "brokeradd", "flashlinklist", "friendlinklist" })
                Assert.Contains("href=\"" + page + ".aspx", web.Html);
            web.Get("/backend/main.aspx");
            // The member count must be a positive integer without a leading zero, which the
            // administrator account alone satisfies; the house count below may be zero.
            Assert.Matches("会员总数</td><td>[1-9][0-9]*</td>", web.Html);
            Assert.Matches("房源总数</td><td>[0-9]+</td>", web.Html);
            // The server panel must show the machine name, which ties this assertion to the site
            // running on the same machine as the tests.
            Assert.Contains("<td>" + Environment.MachineName + "</td>", web.Html);
        }

        [Theory]
        [InlineData("arealist.aspx", "hf_areas")]
        [InlineData("houseclasslist.aspx", "hf_houseclass")]
        public void GridAddsEditsAndDeletesRows(string page, string table)
        {
            WebSession web = Admin(page);
            string name = Db.Unique("名"), renamed = name + "改";
            // The add button's UniqueID is a template for the add text boxes beside it, so
            // gv$ctl01$btnAdd becomes gv$ctl01$txtaddname.
            string add = Named(web, "btnAdd");
            web.Post(Fields(add.Replace("btnAdd", "txtaddname"), name, add.Replace("btnAdd", "txtaddorderno"), "90"), add);
            Assert.Equal(1, Db.Int("select count(*) from " + table + " where name=@p0 and orderno=90", name));

            // The edit postback must put that row into edit mode so that lnkUpdate and the edit
            // boxes exist for the lookups that follow.
            web.PostBack(InRow(web, name, "lnkEdit"));
            // Named takes the first lnkUpdate and edit boxes on the page, so the test expects only
            // the row in edit mode to render them; the empty string is the postback argument.
            web.PostBack(Named(web, "lnkUpdate"), "", Fields(Named(web, "txteditname"), renamed, Named(web, "txteditorderno"), "91"));
            Assert.Equal(1, Db.Int("select count(*) from " + table + " where name=@p0 and orderno=91", renamed));

            web.PostBack(InRow(web, renamed, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from " + table + " where name=@p0", renamed));
            // The delete must also rebuild the grid, so the renamed text is gone from the returned
            // page as well as from the table.
            Assert.DoesNotContain(renamed, web.Html);
        }

        [Fact]
        public void ArticleCategoriesAreAddedEditedMovedAndDeletedOnlyWhenEmpty()
        {
            WebSession web = Admin("articlecategorylist.aspx");
            string parent = Db.Unique("父"), child = Db.Unique("子");
            string add = Named(web, "btnAdd");
            web.Post(Fields(add.Replace("btnAdd", "txtaddname"), parent, add.Replace("btnAdd", "txtaddshortname"), "p"), add);
            // A category added without a parent choice must get parentid 0, which this lookup
            // depends on.
            int pcid = Db.Int("select cid from hf_articlecategorys where categoryname=@p0 and parentid=0", parent);
            // The add button's name is read again because the previous post returned a new page.
            add = Named(web, "btnAdd");
            // The child gets its parent by posting the parent's cid as the dropdown value.
            web.Post(Fields(add.Replace("btnAdd", "txtaddname"), child, add.Replace("btnAdd", "ddlNewParentCategorys"), pcid.ToString()), add);
            int ccid = Db.Int("select cid from hf_articlecategorys where categoryname=@p0 and parentid=@p1", child, pcid);

            web.PostBack(InRow(web, child, "lnkEdit"));
            // Edit mode must preselect the current parent in the parent dropdown.
            Assert.Matches("<option selected=\"selected\" value=\"" + pcid + "\"", web.Html);
            // Only the short name is posted, and the check still requires parentid pcid, so
            // leaving the parent dropdown out of the post must not move the category.
            web.PostBack(Named(web, "lnkUpdate"), "", Fields(Named(web, "txteditshortname"), "cs"));
            Assert.Equal(1, Db.Int("select count(*) from hf_articlecategorys where cid=@p0 and shortname='cs' and parentid=@p1", ccid, pcid));

            // The parent is refused while the child exists, and the child is then refused while it
            // holds the article inserted straight into hf_articles; the count of 2 confirms that
            // neither row went.
            web.PostBack(InRow(web, parent, "lnkDelete"));
            Assert.Contains("该分类有子分类，不允许删除", web.Html);
            int aid = Db.Int("insert into hf_articles (cid,title) values (@p0,@p1); select @@identity", ccid, Db.Unique("文"));
            web.PostBack(InRow(web, child, "lnkDelete"));
            Assert.Contains("该分类有文章，不允许删除", web.Html);
            Assert.Equal(2, Db.Int("select count(*) from hf_articlecategorys where cid in (@p0,@p1)", pcid, ccid));

            // Reloads the list so that the move form is posted from a fresh page.
            web.Get("/backend/articlecategorylist.aspx");
            // The move dropdowns are posted under their bare IDs, unlike the grid controls; the
            // same source and target must be refused with a message and change nothing.
            web.Post(Fields("ddlSourceCategorys", ccid.ToString(), "ddlTargetCategorys", ccid.ToString()), "btnMove");
            Assert.Contains("无需转移", web.Html);
            web.Post(Fields("ddlSourceCategorys", ccid.ToString(), "ddlTargetCategorys", pcid.ToString()), "btnMove");
            Assert.Contains("文章转移成功", web.Html);
            // The move reassigns the child's articles to the parent, so the article's cid goes
            // from ccid to pcid and the child is left empty.
            Assert.Equal(pcid, Db.Int("select cid from hf_articles where aid=@p0", aid));

            // With its article gone, the child passes the empty check and is deleted.
            web.PostBack(InRow(web, child, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_articlecategorys where cid=@p0", ccid));
        }

        [Fact]
        public void ArticlesAreSearchedPagedDeletedBatchDeletedAndMoved()
        {
            string key = Db.Unique("k");
            // Titles run from key-01 to key-12 in category 2; the two-digit suffix lets the later
            // key-1 search match only -10, -11 and -12.
            for (int i = 1; i <= 12; i++) Db.Int("insert into hf_articles (cid,title) values (2,@p0); select @@identity", key + "-" + i.ToString("00"));
            WebSession web = Admin("articlelist.aspx");
            web.Post(Fields("txtSearchKeyword", key, "ddlSearchCategorys", "2"), "btnSearch");
            Assert.Contains("记录总数：<font color='blue'><b>12</b>", web.Html);
            Assert.Contains(key + "-03", web.Html);
            // The assertions expect ten rows per page in descending order: with 12 rows, page 1
            // holds -12 to -03 and page 2 holds -02 and -01.
            Assert.DoesNotContain(key + "-02", web.Html);

            // The pager is posted back by its bare ID, with the page number as the event argument.
            web.PostBack("pager", "2");
            Assert.Contains(key + "-01", web.Html);
            // Deleting -01 from page 2 leaves 11 titles under the key.
            web.PostBack(InRow(web, key + "-01", "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_articles where title=@p0", key + "-01"));
            web.Post(Fields("txtSearchKeyword", key + "-1"), "btnSearch"); // a new search starts on its first page
            // Now that -01 is gone, key-1 matches only -10, -11 and -12, which fit on one page.
            Assert.Contains(key + "-10", web.Html);

            web.PostBack("pager", "1");
            // Checkbox names are read from the current page, so both rows must be on it; ticked
            // boxes are posted as on, and the others are left out.
            web.Post(Fields(InRow(web, key + "-12", "chkIsSelect"), "on", InRow(web, key + "-11", "chkIsSelect"), "on"), "btnBatchDelete");
            // Twelve inserted, -01 deleted on its own and -11 and -12 deleted in the batch leaves
            // 12 - 1 - 2 = 9.
            Assert.Equal(9, Db.Int("select count(*) from hf_articles where title like @p0", key + "%"));

            // Only -10 is ticked, so only it moves to category 6; the unticked -09 must stay in
            // category 2.
            web.Post(Fields(InRow(web, key + "-10", "chkIsSelect"), "on", "ddlMoveToCategorys", "6"), "btnMoveToNewCategory");
            Assert.Equal(6, Db.Int("select cid from hf_articles where title=@p0", key + "-10"));
            Assert.Equal(2, Db.Int("select cid from hf_articles where title=@p0", key + "-09"));
        }

        [Fact]
        public void HousesAreDeletedAndBatchDeleted()
        {
            string key = Db.Unique("房");
            // Titles are the key plus a digit, so the like key% pattern covers all three houses.
            for (int i = 1; i <= 3; i++) Db.Int("insert into hf_houses (title,sourcetype) values (@p0,1); select @@identity", key + i);
            WebSession web = Admin("houselist.aspx");
            web.PostBack(InRow(web, key + "1", "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_houses where title=@p0", key + "1"));
            // After the single delete, the batch delete removes the other two, leaving nothing
            // under the key.
            web.Post(Fields(InRow(web, key + "2", "chkIsSelect"), "on", InRow(web, key + "3", "chkIsSelect"), "on"), "btnBatchDelete");
            Assert.Equal(0, Db.Int("select count(*) from hf_houses where title like @p0", key + "%"));
        }

        [Fact]
        public void MembersAreSearchedDisabledEnabledAndDeleted()
        {
            string name = Db.Unique("mem");
            int uid = NewMember(name, 1);
            // Ten more members push the list past one page, so the pager postback below has a
            // second page to go to.
            for (int i = 0; i < 10; i++) NewMember(Db.Unique("mem"), 1);
            WebSession web = Admin("memberlist.aspx");
            web.PostBack("pager", "2"); // a new search starts on its first page
            web.Post(Fields("txtSearchKeyword", name), "btnSearch");
            Assert.Contains("记录总数：<font color='blue'><b>1</b>", web.Html);
            // lnkCheck toggles ischecked: the member was inserted checked, so the first click
            // disables them and the link then offers enabling, and the second click restores them.
            web.PostBack(InRow(web, name, "lnkCheck"));
            Assert.False((bool)Db.Scalar("select ischecked from hf_members where uid=@p0", uid));
            Assert.Contains("启用", web.Html);
            web.PostBack(InRow(web, name, "lnkCheck"));
            Assert.True((bool)Db.Scalar("select ischecked from hf_members where uid=@p0", uid));
            web.PostBack(InRow(web, name, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_members where uid=@p0", uid));
        }

        [Fact]
        public void AdministratorsAreAddedOnceEditedAndDeleted()
        {
            string name = Db.Unique("adm");
            WebSession web = Admin("useredit.aspx?action=add");
            // Saving a new name must store an administrator and redirect to the user list, which
            // then shows the name.
            web.Post(Fields("txtusername", name, "txtpassword", "pw123456", "txtemail", "a@test.example"), "btnSave");
            Assert.Contains("/backend/userlist.aspx", web.Url);
            Assert.Contains(name, web.Html);
            // A separate session proves the new account can log in and stay on a back-end page
            // instead of being sent to login.aspx.
            WebSession newAdmin = new WebSession();
            Assert.True(newAdmin.Login(name, "pw123456"));
            newAdmin.Get("/backend/main.aspx");
            Assert.Contains("/backend/main.aspx", newAdmin.Url);

            web.Get("/backend/useredit.aspx?action=add");
            // A second add with the same username is refused even with a different password and
            // email, and the member count stays at 1.
            web.Post(Fields("txtusername", name, "txtpassword", "other", "txtemail", "b@test.example"), "btnSave");
            Assert.Contains("已存在相同的帐号", web.Html);
            Assert.Equal(1, Db.Int("select count(*) from hf_members where username=@p0", name));

            // The saved account must carry usertype 9, because this lookup filters on it.
            int uid = Db.Int("select uid from hf_members where username=@p0 and usertype=9", name);
            web.Get("/backend/useredit.aspx?action=edit&uid=" + uid);
            Assert.Contains("value=\"" + name + "\"", web.Html);
            // The edit form is posted with only the email field, and that must be enough for the
            // save to go through.
            web.Post(Fields("txtemail", "c@test.example"), "btnSave");
            Assert.Equal("c@test.example", Db.Scalar("select email from hf_members where uid=@p0", uid));

            // The row is looked up in web.Html, so the edit save is expected to land back on the
            // user list, as the add did.
            web.PostBack(InRow(web, name, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_members where uid=@p0", uid));
        }

        [Fact]
        public void AgentsAreAuthenticatedAndDeleted()
        {
            string name = Db.Unique("经纪");
            int uid = NewMember(name, 2);
            // The agent row reuses the member's uid; select 1 only gives Db.Int a result to read,
            // since the uid is already known.
            Db.Int("insert into hf_agents (uid,realname,ischecked) values (@p0,@p1,1); select 1", uid, name);
            WebSession web = Admin("agentlist.aspx");
            Assert.Contains("/agent/?uid=" + uid, web.Html);
            // Authenticating sets isauthenticated to true, and the row's link then offers
            // cancelling the authentication.
            web.PostBack(InRow(web, name, "lnkAuthenticate"));
            Assert.True((bool)Db.Scalar("select isauthenticated from hf_agents where uid=@p0", uid));
            Assert.Contains("取消认证", web.Html);
            web.PostBack(InRow(web, name, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_agents where uid=@p0", uid));
        }

        [Fact]
        public void BrokersAreAddedEditedDisabledAndDeleted()
        {
            string name = Db.Unique("bk"), shop = Db.Unique("中介");
            WebSession web = Admin("brokeradd.aspx");
            // One form is reused across three posts, and only the service period changes between
            // them.
            Dictionary<string, string> form = Fields("txtusername", name, "txtpassword", "pw123456", "txtemail", "b@test.example", "txtrealname", "张三",
                "txtdomainchar", name, "txtbrokername", shop, "txtaddress", "人民路1号", "txtperioddate", "");
            web.Post(form, "btnSave"); // no service period: nothing is added
            Assert.Equal(0, Db.Int("select count(*) from hf_members where username=@p0", name));
            // Twelve months of service lets the add through, creating a usertype 3 member and a
            // broker row that share the uid.
            form["txtperioddate"] = "12";
            web.Post(form, "btnSave");
            Assert.Contains("成功注册房产中介网店", web.Html);
            int uid = Db.Int("select uid from hf_members where username=@p0 and usertype=3", name);
            DateTime period = (DateTime)Db.Scalar("select perioddate from hf_brokers where uid=@p0", uid);
            // The period must be today plus 12 months; only the dates are compared, so the time of
            // day between the save and this check does not matter.
            Assert.Equal(DateTime.Now.AddMonths(12).Date, period.Date);
            web.Get("/backend/brokeradd.aspx");
            // The same form posted again from a fresh add page must be refused, because the
            // username is now taken.
            web.Post(form, "btnSave");
            Assert.Contains("此用户名不可用", web.Html);

            web.Get("/backend/brokeredit.aspx?uid=" + uid);
            Assert.Contains(name, web.Html);
            // An edit with an empty period is refused as a whole: the page still renders, but the
            // shop name stays unchanged in the table.
            web.Post(Fields("txtbrokername", shop + "改", "txtperioddate", ""), "btnSave");
            Assert.Equal(200, web.Status);
            Assert.Equal(shop, Db.Scalar("select brokername from hf_brokers where uid=@p0", uid));
            web.Post(Fields("txtbrokername", shop + "改", "txtperioddate", "6"), "btnSave");
            Assert.Contains("成功修改房产中介网店", web.Html);
            Assert.Equal(shop + "改", Db.Scalar("select brokername from hf_brokers where uid=@p0", uid));
            // The six months are added to the stored period and not to today: with the period at
            // today plus 12 months, the new date is today plus 18 months.
            Assert.Equal(period.AddMonths(6).Date, ((DateTime)Db.Scalar("select perioddate from hf_brokers where uid=@p0", uid)).Date);

            web.Get("/backend/brokerlist.aspx");
            // lnkCheck on a checked broker must disable both the broker row and its member row.
            web.PostBack(InRow(web, shop, "lnkCheck"));
            Assert.False((bool)Db.Scalar("select ischecked from hf_brokers where uid=@p0", uid));
            Assert.False((bool)Db.Scalar("select ischecked from hf_members where uid=@p0", uid));
            web.PostBack(InRow(web, shop, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_brokers where uid=@p0", uid));
        }

        [Fact]
        public void RequestsAreDeleted()
        {
            string title = Db.Unique("求租");
            // requesttype 1 is expected to give the hiring path in the public link checked below.
            int hid = Db.Int("insert into hf_requesthouses (title,requesttype) values (@p0,1); select @@identity", title);
            WebSession web = Admin("requestlist.aspx");
            Assert.Contains("/request/hiring/" + hid + ".aspx", web.Html);
            web.PostBack(InRow(web, title, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_requesthouses where hid=@p0", hid));
        }

        [Theory]
        [InlineData("flashlink", "hf_flashlinks", "title", "txttitle")]
        [InlineData("friendlink", "hf_friendlinks", "sitename", "txtsitename")]
        public void LinksAreAddedEditedAndDeleted(string page, string table, string column, string textbox)
        {
            // page picks the edit and list pages, table and column say where the title is stored,
            // and textbox names the field that carries it.
            string title = Db.Unique("链接"), renamed = title + "改";
            WebSession web = Admin(page + "edit.aspx?action=add");
            web.Post(Fields(textbox, title, "txtlinkurl", "http://a.example/", "txtorderno", "3"), "btnSave");
            // The new row is found by its title to get the linkid that the edit and delete steps
            // use.
            int linkid = Db.Int("select linkid from " + table + " where " + column + "=@p0", title);

            web.Get("/backend/" + page + "edit.aspx?action=edit&linkid=" + linkid);
            Assert.Contains("value=\"" + title + "\"", web.Html);
            // Only the title box is posted on edit.
            web.Post(Fields(textbox, renamed), "btnSave");
            Assert.Equal(renamed, Db.Scalar("select " + column + " from " + table + " where linkid=@p0", linkid));

            // The delete runs from the list page, which is loaded explicitly after the edit.
            web.Get("/backend/" + page + "list.aspx");
            web.PostBack(InRow(web, renamed, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from " + table + " where linkid=@p0", linkid));
        }

        [Fact]
        public void NewHousesAreAddedEditedSearchedCommendedAndDeleted()
        {
            string name = Db.Unique("楼盘");
            WebSession web = Admin("newhouseedit.aspx?action=add");
            // Only area id 5 is posted, yet the lookup below requires areaname 市区, so the saved
            // row must take its area name from the chosen area.
            web.Post(Fields("txthousename", name, "ddlarea", "5", "txtaverageprice", "8000"), "btnSave");
            int hid = Db.Int("select hid from hf_newhouses where housename=@p0 and areaname='市区' and averageprice=8000", name);

            web.Get("/backend/newhouseedit.aspx?action=edit&hid=" + hid);
            Assert.Contains("value=\"8000\"", web.Html);
            // Only the price is posted, and 9000 must replace 8000.
            web.Post(Fields("txtaverageprice", "9000"), "btnSave");
            Assert.Equal(9000, Db.Int("select averageprice from hf_newhouses where hid=@p0", hid));

            // Ten more developments make a second list page for the pager postback.
            for (int i = 0; i < 10; i++) Db.Int("insert into hf_newhouses (housename) values (@p0); select @@identity", Db.Unique("楼盘"));
            web.Get("/backend/newhouselist.aspx");
            web.PostBack("pager", "2"); // a new search starts on its first page
            web.Post(Fields("txtSearchKeyword", name), "btnSearch");
            Assert.Contains("记录总数：<font color='blue'><b>1</b>", web.Html);
            // On this list lnkCheck toggles iscommended, turning it on for the new development and
            // changing the link to cancelling the recommendation.
            web.PostBack(InRow(web, name, "lnkCheck"));
            Assert.True((bool)Db.Scalar("select iscommended from hf_newhouses where hid=@p0", hid));
            Assert.Contains("取消推荐", web.Html);
            web.PostBack(InRow(web, name, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_newhouses where hid=@p0", hid));
        }

        [Fact]
        public void NewHousePhotosAreUploadedWithThumbnailAndDeleted()
        {
            int hid = Db.Int("insert into hf_newhouses (housename) values (@p0); select @@identity", Db.Unique("楼盘"));
            // A random folder under the temp path holds the files to upload.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string png = Path.Combine(dir, "a.png"), txt = Path.Combine(dir, "a.txt");
            // A blank 400 by 300 image is saved as PNG; its 4:3 shape matches the 120 by 90
            // thumbnail checked below.
            using (Bitmap bmp = new Bitmap(400, 300)) bmp.Save(png);
            File.WriteAllText(txt, "x");

            WebSession web = Admin("newhousephotolist.aspx?hid=" + hid);
            // Post's third argument maps the file input to a local file to upload; the .txt file
            // must be rejected, leaving no photo row.
            web.Post(Fields("txtphotodesc", "外景"), "btnSave", Fields("fuhousephoto", txt));
            Assert.Equal(0, Db.Int("select count(*) from hf_newhousephotos where hid=@p0", hid));
            // The PNG upload with photo type 2 must save a row whose thumbnail path ends in
            // _120x90.png.
            web.Post(Fields("txtphotodesc", "外景", "rblphototype", "2"), "btnSave", Fields("fuhousephoto", png));
            string thumb = (string)Db.Scalar("select thumbfullpath from hf_newhousephotos where hid=@p0 and phototype=2 and photodesc='外景'", hid);
            Assert.EndsWith("_120x90.png", thumb);
            Assert.Contains(thumb, web.Html);
            WebClient client = new WebClient();
            // The thumbnail is fetched from the site and decoded, so its pixel size is checked as
            // well as its name.
            using (Image image = Image.FromStream(new MemoryStream(client.DownloadData(WebSession.BaseUrl + thumb))))
                Assert.Equal(new Size(120, 90), image.Size);

            // The grid shows the thumbnail path, so InRow uses it as the row text.
            web.PostBack(InRow(web, thumb, "lnkDelete"));
            Assert.Equal(0, Db.Int("select count(*) from hf_newhousephotos where hid=@p0", hid));
            Assert.DoesNotContain(thumb, web.Html);
            // The delete must remove the file too, so fetching the thumbnail again must end in a
            // WebException.
            Assert.Throws<WebException>(() => client.DownloadData(WebSession.BaseUrl + thumb));
        }
    }
}
