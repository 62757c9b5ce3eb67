/*
 * Drives the public list, detail, news, agent and tools pages through WebSession, against rows
 * inserted straight into the database with Db. It then checks the HTML and, for counters, the
 * database. Titles and names carry Db.Unique parts, so the assertions match only this test's rows
 * in the shared database. Shows is the usual step: fetch, expect 200, find one text and not
 * another. The helpers at the end insert members, houses, requests and articles, and each returns
 * the new id through select @@identity.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using BraleBex.Tests.Support;
using Xunit;

namespace BraleBex.Tests
{
    public class PublicPagesTests
    {
        /// <summary>
        /// Type 1 is a rental priced by monthly rent and type 2 a sale. bandA is the pr value the
        /// test expects to keep house 甲 (priced moneyA) and drop 乙 (priced moneyB).
        /// </summary>
        [Theory]
        [InlineData("rentallist", 1, 800, 2500, 4)]
        [InlineData("selllist", 2, 40, 150, 3)]
        public void HouseListFiltersAndPages(string page, int type, int moneyA, int moneyB, int bandA)
        {
            int uid = AddMember(1);
            string kw = Db.Unique("kw");
            int a = AddHouse(uid, type, kw + "甲", 1, 3, 2, moneyA, false, 1);
            int b = AddHouse(uid, type, kw + "乙", 2, 5, 6, moneyB, true, 2);
            // 14 fillers plus 甲 and 乙 give 16 matches. The fillers are dated 10 to 23 minutes
            // back, so 丙13 is the oldest, and the test expects it on page two rather than page
            // one.
            for (int i = 0; i < 14; i++) AddHouse(uid, type, kw + "丙" + i, 3, 1, 1, moneyB, false, 10 + i);
            WebSession web = new WebSession();
            string list = "/" + page + ".aspx?kw=" + kw;
            Assert.Contains("共16条", web.Get(list));
            Assert.Contains((type == 1 ? "/house/rental/" : "/house/sell/") + a + ".aspx", web.Html);
            // each filter keeps one of the two houses and drops the other (room 6 means more than five rooms)
            foreach (string f in new[] { "areaid=1", "pr=" + bandA, "agent=0" }) Shows(web, list + "&" + f, kw + "甲", kw + "乙");
            // 乙 has 6 rooms, class 5 and the agent flag, so each of these filters keeps it and
            // drops 甲.
            foreach (string f in new[] { "room=6", "cid=5", "agent=1" }) Shows(web, list + "&" + f, kw + "乙", kw + "甲");
            // Reloads the unfiltered list so NextPageLink reads the pager of the full list, not
            // that of the last filter.
            web.Get(list);
            Assert.DoesNotContain(kw + "丙13", web.Html);
            Shows(web, NextPageLink(web), kw + "丙13", kw + "甲");
        }

        [Theory]
        [InlineData("hiringlist", 1, 800, 2500, 4)]
        [InlineData("buylist", 2, 40, 150, 3)]
        public void RequestListFiltersAndPages(string page, int type, int moneyA, int moneyB, int bandA)
        {
            int uid = AddMember(1);
            string title = Db.Unique("求");
            int a = AddRequest(uid, type, title + "甲", 12, moneyA);
            for (int i = 0; i < 15; i++) AddRequest(uid, type, title + "丙", 12, moneyB);
            AddRequest(uid, type, title + "乙", 11, moneyB);
            WebSession web = new WebSession();
            string list = "/" + page + ".aspx?areaid=8";
            Shows(web, list + "&cid=11", title + "乙", title + "甲");
            Shows(web, list + "&pr=" + bandA, title + "甲", title + "乙");
            // No request of this test is in area 1, so 乙 must not appear; 共 only shows that the
            // count line rendered.
            Shows(web, "/" + page + ".aspx?areaid=1&cid=11", "共", title + "乙");
            Shows(web, list + "&cid=12", title + "丙", title + "甲");
            // 甲 was added before the class-12 fillers, and the test expects it on the second page
            // of the class-12 list. The next-page link keeps cid=12, so 乙 stays out.
            Shows(web, NextPageLink(web), title + "甲", title + "乙");
            Assert.Contains((type == 1 ? "/request/hiring/" : "/request/buy/") + a + ".aspx", web.Html);
        }

        [Fact]
        public void HouseDetailThroughRewrittenUrlCountsViews()
        {
            int uid = AddMember(2);
            string agent = Db.Unique("经纪");
            // A member of usertype 2 with an hf_agents row; the detail page is expected to link
            // the agent's shop under /agent/.
            Db.Int("insert into hf_agents (uid,realname,companyname,ischecked) values (@p0,@p1,'测试公司',1)", uid, agent);
            string title = Db.Unique("出租房");
            int hid = AddHouse(uid, 1, title, 1, 3, 2, 800, true, 0);
            // Setting isphoto and adding a photo row lets the page show the thumbnail path checked
            // below.
            Db.Int("update hf_houses set isphoto=1 where hid=@p0; insert into hf_housephotos (fullpath,thumbfullpath,photodesc,hid) values ('/upload/p.jpg','/upload/p_s.jpg','客厅',@p0)", hid);
            WebSession web = new WebSession();
            web.Get("/house/rental/" + hid + ".aspx");
            Assert.Equal(200, web.Status);
            Assert.Contains(title, web.Html);
            Assert.Contains("/upload/p_s.jpg", web.Html);
            Assert.Contains("<a href=\"/agent/?uid=" + uid + "\">" + agent + "</a>", web.Html);
            int views = Views(web.Html);
            // The second visit must show one more view than the first. The next line expects 2 in
            // the table after these two visits, which assumes the new row starts at 0.
            Assert.Equal(views + 1, Views(web.Get("/house/rental/" + hid + ".aspx")));
            Assert.Equal(2, Db.Int("select views from hf_houses where hid=@p0", hid));
            // the agent's shop views count once per visitor session
            Assert.Equal(1, Db.Int("select views from hf_agents where uid=@p0", uid));
        }

        [Fact]
        public void HouseDetailShowsBrokerAndMissingHouse()
        {
            int uid = AddMember(3);
            string broker = Db.Unique("中介");
            // A usertype 3 member with an hf_brokers row is linked under /broker/ instead of
            // /agent/.
            Db.Int("insert into hf_brokers (uid,brokername,address,tel,ischecked) values (@p0,@p1,'测试路1号','0762-1234567',1)", uid, broker);
            int hid = AddHouse(uid, 2, Db.Unique("出售房"), 1, 3, 2, 40, true, 0);
            WebSession web = new WebSession();
            Assert.Contains("<a href=\"/broker/?uid=" + uid + "\">" + broker + "</a>", web.Get("/house/sell/" + hid + ".aspx"));
            // max(hid)+1000 is an id no house holds; the page answers 200 with a not-found message
            // rather than an error status.
            web.Get("/house/sell/" + (Db.Int("select max(hid) from hf_houses") + 1000) + ".aspx");
            Assert.Equal(200, web.Status);
            Assert.Contains("此房源信息不存在", web.Html);
        }

        [Fact]
        public void RequestDetailThroughRewrittenUrls()
        {
            int uid = AddMember(1);
            string title = Db.Unique("求租");
            int hiring = AddRequest(uid, 1, title + "甲", 1, 800);
            int buy = AddRequest(uid, 2, title + "乙", 1, 40);
            WebSession web = new WebSession();
            // The request kind shows as a prefix ([求租] for type 1, [求购] for type 2), and money is
            // shown per month for rent and in 万元 for a sale.
            Assert.Contains("[求租] " + title + "甲", web.Get("/request/hiring/" + hiring + ".aspx"));
            Assert.Contains("800元/月", web.Html);
            Assert.Contains("[求购] " + title + "乙", web.Get("/request/buy/" + buy + ".aspx"));
            Assert.Contains("40万元", web.Html);
        }

        [Fact]
        public void NewsPageAndListByCategory()
        {
            string title = Db.Unique("资讯");
            AddArticle(4, title, false);
            WebSession web = new WebSession();
            Assert.Contains("/newslist.aspx?cid=4", web.Get("/news.aspx"));
            Assert.Contains(title, web.Get("/newslist.aspx?cid=4"));
            Assert.Contains("<li class='nlcnav'><a href='newslist.aspx?cid=4'>", web.Html);
            // The article is in category 4, so the category 5 list must leave it out, while the
            // list without cid shows it.
            Assert.DoesNotContain(title, web.Get("/newslist.aspx?cid=5"));
            Assert.Contains(title, web.Get("/newslist.aspx"));
        }

        [Fact]
        public void NewsViewCountsHitsAndFollowsLinks()
        {
            string title = Db.Unique("资讯");
            int aid = AddArticle(4, title, false);
            WebSession web = new WebSession();
            Assert.Contains(title, web.Get("/newsview.aspx?aid=" + aid));
            // Reads the hit counter the page shows; the next visit must show one more.
            int hits = int.Parse(Regex.Match(web.Html, "id=\"hits\">(\\d+)<").Groups[1].Value);
            Assert.Contains("id=\"hits\">" + (hits + 1) + "<", web.Get("/newsview.aspx?aid=" + aid));
            // islink=1 with linkurl /news.aspx: viewing it redirects, WebSession follows, and the
            // hit is still counted once in the table.
            int link = AddArticle(4, title + "链接", true);
            web.Get("/newsview.aspx?aid=" + link);
            Assert.EndsWith("/news.aspx", web.Url);
            Assert.Equal(1, Db.Int("select hits from hf_articles where aid=@p0", link));
        }

        [Fact]
        public void AgentListAndShop()
        {
            int uid = AddMember(2);
            string agent = Db.Unique("经纪");
            Db.Int("insert into hf_agents (uid,realname,sellcount,rentalcount,ischecked,dateupdated) values (@p0,@p1,1,1,1,@p2)", uid, agent, DateTime.Now.AddYears(1));
            string sell = Db.Unique("出售房"), rental = Db.Unique("出租房");
            AddHouse(uid, 2, sell, 1, 3, 2, 40, true, 0);
            AddHouse(uid, 1, rental, 1, 3, 2, 800, true, 0);
            WebSession web = new WebSession();
            web.Get("/agentlist.aspx");
            Assert.Contains("/agent/?uid=" + uid + "\"", web.Html);
            Assert.Contains(agent, web.Html);
            Assert.Contains(rental, web.Html);
            // AddMember stores an empty avatar, which the list shows as nophoto.gif.
            Assert.Contains("/avatar/nophoto.gif", web.Html);
            web.Get("/agent/?uid=" + uid);
            Assert.Contains(sell, web.Html);
            Assert.Contains(rental, web.Html);
            Shows(web, "/agent/?uid=" + uid + "&t=sell", sell, rental);
            Shows(web, "/agent/?uid=" + uid + "&t=rental", rental, sell);
            // Several shop visits in one WebSession raise the agent's views by only one.
            Assert.Equal(1, Db.Int("select views from hf_agents where uid=@p0", uid));
            // An unknown uid sends the visitor on to default.aspx.
            web.Get("/agent/?uid=" + (uid + 100000));
            Assert.Contains("/default.aspx", web.Url);
        }

        [Fact]
        public void ToolsPageShowsTheChosenPanel()
        {
            WebSession web = new WebSession();
            // t=sf picks the tax calculator; only that panel's element is rendered.
            web.Get("/tools/tools.aspx?t=sf");
            Assert.Contains("<h2>税费计算器</h2>", web.Html);
            Assert.Contains("id=\"tool_sf\"", web.Html);
            Assert.DoesNotContain("id=\"tool_dk\"", web.Html);
        }

        private static void Shows(WebSession web, string url, string shown, string hidden)
        {
            web.Get(url);
            Assert.Equal(200, web.Status);
            Assert.Contains(shown, web.Html);
            Assert.DoesNotContain(hidden, web.Html);
        }

        private static string NextPageLink(WebSession web)
        {
            // The pager href is HTML-encoded (&amp;) and relative, so it is decoded and resolved
            // against the current page. If no 下一页 link is found, the group is empty and the
            // current URL comes back.
            return new Uri(new Uri(web.Url), HttpUtility.HtmlDecode(Regex.Match(web.Html, "<a href=\"([^\"]*)\">下一页</a>").Groups[1].Value)).ToString();
        }

        private static int Views(string html)
        {
            // Throws FormatException when the page has no views element.
            return int.Parse(Regex.Match(html, "id=\"views\">(\\d+)<").Groups[1].Value);
        }

        private static int AddMember(int usertype)
        {
            // The insert and select @@identity run in one batch, so the scalar returned is the new
            // uid.
            return Db.Int("insert into hf_members (username,password,usertype,realname,avatar,ischecked) values (@p0,'x',@p1,@p2,'',1); select @@identity", Db.Unique("pub"), usertype, Db.Unique("会员"));
        }

        private static int AddHouse(int uid, int type, string title, int areaid, int cid, int rooms, int money, bool agent, int minutesAgo)
        {
            // @p6 fills both rentmoney and sellmoney, so one helper serves rentals and sales. @p8
            // sets both dates minutesAgo back, which gives the tests a known order among their
            // houses.
            return Db.Int("insert into hf_houses (uid,sourcetype,title,zone,areaid,areaname,classid,houseclass,roomcount,rentmoney,sellmoney,isagent,datecreated,dateupdated,detail) "
                + "values (@p0,@p1,@p2,'测试小区',@p3,'测试区',@p4,'测试类',@p5,@p6,@p6,@p7,@p8,@p8,'房源描述'); select @@identity",
                uid, type, title, areaid, cid, rooms, money, agent, DateTime.Now.AddMinutes(-minutesAgo));
        }

        private static int AddRequest(int uid, int type, string title, int cid, int money)
        {
            // Area 8 and the linkman are fixed. dateend is a month ahead, and the rent and sell
            // money both take the given money.
            return Db.Int("insert into hf_requesthouses (uid,requesttype,title,areaid,areaname,classid,houseclass,rentmoney,sellmoney,linkman,detail,dateend) "
                + "values (@p0,@p1,@p2,8,'郊区',@p3,'测试类',@p4,@p4,'张先生','求购说明',@p5); select @@identity", uid, type, title, cid, money, DateTime.Now.AddMonths(1));
        }

        private static int AddArticle(int cid, string title, bool link)
        {
            // When link is true, the article is a link to /news.aspx rather than a page of its
            // own.
            return Db.Int("insert into hf_articles (cid,title,content,islink,linkurl,ischecked) values (@p0,@p1,'正文',@p2,'/news.aspx',1); select @@identity", cid, title, link);
        }
    }
}
