/*
 * Checks the home page against rows inserted for it, then agent and broker registration, login and
 * logout, by posting the site's Web Forms pages through WebSession. Register fetches the page
 * before posting because Post builds the form, viewstate included, from the page last fetched.
 * Names are unique per run. Failing registrations are checked to have left no member row behind.
 */
using System;
using System.Collections.Generic;
using BraleBex.Tests.Support;
using Xunit;

namespace BraleBex.Tests
{
    public class SitePagesTests
    {
        /// <summary>
        /// Gets the page, presses btnRegister with the fields given, and returns the HTML of the
        /// answer.
        /// </summary>
        private static string Register(WebSession web, string page, Dictionary<string, string> fields)
        {
            web.Get("/" + page);
            return web.Post(fields, "btnRegister");
        }

        /// <summary>
        /// The two password fields match and the username doubles as the mail name. Tests change
        /// one field at a time to reach a single validation message.
        /// </summary>
        private static Dictionary<string, string> AgentForm(string username)
        {
            return new Dictionary<string, string> { { "txtusername", username }, { "txtemail", username + "@localhost" }, { "txtpassword", "pwd123" },
                { "txtrepassword", "pwd123" }, { "txtrealname", "张三" }, { "txtcompanyname", "安居房产" }, { "txtcompanyaddress", "人民路1号" }, { "txtcompanytel", "12345678" } };
        }

        [Fact]
        public void HomePageShowsWhatTheDatabaseHolds()
        {
            string sell = Db.Unique("出售房"), rental = Db.Unique("出租房"), article = Db.Unique("购房"), newhouse = Db.Unique("楼盘"),
                request = Db.Unique("求租"), agent = Db.Unique("ag"), link = Db.Unique("友情"), slide = Db.Unique("幻灯");
            // A sale house marked with photo and commend flags; below, the page must show its
            // cover as a linked image and the row with 3室2厅, 90㎡ and 88.50万元 (two decimals).
            Db.Scalar("insert into hf_houses (title,sourcetype,classid,houseclass,areaid,areaname,sellmoney,buildingarea,roomcount,hallcount,isphoto,iscommend,coverphoto) values (@p0,2,1,'住宅',5,'市区',88.5,90,3,2,1,1,@p1)", sell, "/attachments/" + sell + ".jpg");
            Db.Scalar("insert into hf_houses (title,sourcetype,classid,houseclass,areaid,areaname,rentmoney,roomcount) values (@p0,1,1,'住宅',5,'市区',1500,1)", rental);
            // a shop with no area (its average has no divisor) leaves the villa average after it standing
            Db.Scalar("insert into hf_houses (title,sourcetype,classid,sellmoney,buildingarea) values (@p0,2,8,50,0)", Db.Unique("商铺"));
            // Worked number: 100万元 over 100㎡ is 1,000,000 / 100 = 10000 yuan per square metre, the
            // figure the assertion on the villa average expects.
            Db.Scalar("insert into hf_houses (title,sourcetype,classid,sellmoney,buildingarea) values (@p0,2,6,100,100)", Db.Unique("别墅"));
            int sellHid = Db.Int("select hid from hf_houses where title=@p0", sell), rentalHid = Db.Int("select hid from hf_houses where title=@p0", rental);
            Db.Scalar("insert into hf_articles (cid,title,summary,ischecked) values (4,@p0,'',1)", article);
            int aid = Db.Int("select aid from hf_articles where title=@p0", article);
            Db.Scalar("insert into hf_newhouses (housename,areaname,averageprice,iscommended,includepic) values (@p0,'市区',6800,1,'')", newhouse);
            int nhid = Db.Int("select hid from hf_newhouses where housename=@p0", newhouse);
            Db.Scalar("insert into hf_requesthouses (title,areaname,rentmoney,requesttype) values (@p0,'市区',900,1)", request);
            int rhid = Db.Int("select hid from hf_requesthouses where title=@p0", request);
            // The avatar path is stored relative; the page is expected to show it under /avatar/.
            Db.Scalar("insert into hf_members (username,password,avatar,usertype,ischecked) values (@p0,'',@p1,2,1)", agent, "test/" + agent + ".jpg");
            int uid = Db.Int("select uid from hf_members where username=@p0", agent);
            Db.Scalar("insert into hf_agents (uid,realname,companyname,sellcount,rentalcount,datecreated,dateupdated,ischecked,isauthenticated) values (@p0,@p1,'安居房产',4,1,@p2,getdate(),1,1)", uid, "李" + agent, DateTime.Now.AddDays(-10));
            Db.Scalar("insert into hf_friendlinks (sitename,linkurl,ischecked) values (@p0,'http://example.com/',1)", link);
            // The assertion below expects this slide's title to open the texts variable of the
            // slide script, so its very low orderno must sort it ahead of other slides.
            Db.Scalar("insert into hf_flashlinks (title,linkurl,includepic,orderno) values (@p0,'/newhouse/','/attachments/slide.jpg',-1000000)", slide);

            WebSession web = new WebSession();
            string html = web.Get("/");
            Assert.Equal(200, web.Status);
            Assert.Contains("<a href=\"/house/sell/" + sellHid + ".aspx\"><img src=\"/attachments/" + sell + ".jpg\"", html);
            Assert.Contains(sell + "</a></td><td>市区</td><td>3室2厅</td><td>90㎡</td><td>88.50万元</td>", html);
            Assert.Contains("<a href=\"/house/rental/" + rentalHid + ".aspx\">" + rental + "</a>", html);
            Assert.Contains(rental + "</a> 住宅 1500元/月", html);
            Assert.Contains("<a href=\"/selllist.aspx?cid=6\">别墅</a> 10000元/㎡", html);
            Assert.Contains("/newsview.aspx?aid=" + aid + "\">" + article + "</a>", html);
            Assert.Contains("/newhouse/view.aspx?hid=" + nhid + "\">" + newhouse + "</a>", html);
            Assert.Contains("/request/hiring/" + rhid + ".aspx\">" + request + "</a>", html);
            Assert.Contains("<a href=\"/agent/?uid=" + uid + "\"><img src=\"/avatar/test/" + agent + ".jpg\"", html);
            Assert.Contains("<a href=\"/agent/?uid=" + uid + "\">李" + agent + "</a>", html);
            Assert.Contains(link + "</a>", html);
            Assert.Contains("var texts='" + slide, html);
            // Only asks for a total of at least one; the exact count depends on everything else in
            // the shared database.
            Assert.Matches("共 [1-9][0-9]* 条", html);
            Assert.Contains("<option value='5'>市区</option>", html);
            // An anonymous visitor gets the login link and no welcome line.
            Assert.Contains("href=\"/login.aspx\"", html);
            Assert.DoesNotContain("欢迎您", html);
            Assert.Contains("/newsview.aspx?aid=" + aid + "\">" + article + "</a></li>", web.Get("/selllist.aspx")); // leftbox: 购房指南
        }

        [Fact]
        public void AgentRegistersLogsInGetsAgentRecordAndLogsOut()
        {
            string name = Db.Unique("agent");
            WebSession web = new WebSession();
            Assert.Contains("注册成功", Register(web, "register_agent.aspx", AgentForm(name)));
            int uid = Db.Int("select uid from hf_members where username=@p0 and usertype=2 and ischecked=1 and realname='张三'", name);
            // Registration creates only the member row. The agent record appears on the first
            // login, with area 5, checked and not authenticated.
            Assert.Equal(0, Db.Int("select count(*) from hf_agents where uid=@p0", uid));

            Assert.True(web.Login(name, "pwd123"));
            Assert.Equal(1, Db.Int("select count(*) from hf_agents where uid=@p0 and areaid=5 and ischecked=1 and isauthenticated=0 and realname='张三'", uid));
            Assert.Contains("欢迎您 " + name, web.Get("/"));
            Assert.DoesNotContain("href=\"/register.aspx\"", web.Html);

            web.Get("/logout.aspx");
            // Logout redirects to the site root and drops the welcome line.
            Assert.Equal(WebSession.BaseUrl + "/", web.Url);
            Assert.DoesNotContain("欢迎您", web.Html);
            Assert.Contains("href=\"/login.aspx\"", web.Html);
        }

        [Fact]
        public void BrokerRegistersAndWaitsForApproval()
        {
            string name = Db.Unique("broker"), domain = Db.Unique("shop");
            WebSession web = new WebSession();
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtusername", name }, { "txtemail", name + "@localhost" }, { "txtpassword", "pwd123" },
                { "txtrepassword", "pwd123" }, { "txtdomainchar", domain }, { "txtbrokername", "顺发地产" }, { "txtrealname", "王五" }, { "txttel", "87654321" }, { "txtaddress", "中山路8号" } };
            Assert.Contains("注册成功，请等待管理员审核通过", Register(web, "register_broker.aspx", form));
            // A broker is stored as usertype 3, unchecked, with an unchecked hf_brokers row, so
            // the login below is refused as disabled.
            int uid = Db.Int("select uid from hf_members where username=@p0 and usertype=3 and ischecked=0 and companyname='顺发地产'", name);
            Assert.Equal(1, Db.Int("select count(*) from hf_brokers where uid=@p0 and domainchar=@p1 and brokername='顺发地产' and ischecked=0", uid, domain));

            Assert.False(web.Login(name, "pwd123"));
            Assert.Contains("该用户已被禁用！", web.Html);

            // A new username with the same domain fails on the domain. The next attempt's
            // four-character domain fails the five-character minimum, and neither attempt adds a
            // member.
            form["txtusername"] = Db.Unique("broker");
            Assert.Contains("您填写的二级域名已被使用", Register(web, "register_broker.aspx", form));
            form["txtdomainchar"] = "abcd";
            Assert.Contains("二级域名最少5个字符", Register(web, "register_broker.aspx", form));
            Assert.Equal(0, Db.Int("select count(*) from hf_members where username=@p0", form["txtusername"]));
        }

        [Fact]
        public void RegistrationRejectsEmptyUsernameAndTakenNames()
        {
            WebSession web = new WebSession();
            Dictionary<string, string> form = AgentForm("");
            // Each attempt trips one check: empty username, a name already in use (admin, which
            // the login test uses), then mismatched passwords.
            Assert.Contains("alert('请填写用户名！')", Register(web, "register_agent.aspx", form));
            form["txtusername"] = "admin";
            Assert.Contains("此用户名不可用", Register(web, "register_agent.aspx", form));
            form["txtusername"] = Db.Unique("agent");
            form["txtrepassword"] = "other";
            Assert.Contains("alert('两次输入的密码不相同！')", Register(web, "register_agent.aspx", form));
            Assert.Equal(0, Db.Int("select count(*) from hf_members where username=@p0", form["txtusername"]));
        }

        [Fact]
        public void LoginChecksThePassword()
        {
            WebSession web = new WebSession();
            // Login reports success only when the site redirects to the member centre; a wrong
            // password keeps the visitor anonymous.
            Assert.False(web.Login("admin", "wrong"));
            Assert.Contains("alert('用户名或密码错误！')", web.Html);
            Assert.DoesNotContain("欢迎您", web.Get("/"));

            Assert.True(web.Login("admin", "admin888"));
            Assert.Contains("欢迎您 admin", web.Get("/"));
        }

        [Fact]
        public void RegisterChooserOffersTheThreeKindsAndPersonGoesHome()
        {
            WebSession web = new WebSession();
            string html = web.Get("/register.aspx");
            // register_person.aspx is expected to redirect straight to the site root instead of
            // showing a form.
            foreach (string page in new[] { "register_person.aspx", "register_agent.aspx", "register_broker.aspx" }) Assert.Contains("href=\"" + page + "\"", html);
            web.Get("/register_person.aspx");
            Assert.Equal(WebSession.BaseUrl + "/", web.Url);
        }
    }
}
