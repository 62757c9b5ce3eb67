/*
 * Seeds broker shops, their houses and new-house developments straight through the core factories
 * and Db, then requests the public broker and new-house pages anonymously through WebSession and
 * checks the HTML, redirects and view counters. NewShop builds a broker member, its shop row and
 * three houses through NewHouse. NewDevelopment adds a development with two photos. Most tests
 * seed their own rows under Db.Unique names and find them again by those names or by the ids the
 * helpers return.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Tests.Support;
using Xunit;

namespace BraleBex.Tests
{
    public class BrokerAndNewHouseTests
    {
        // A broker member with a commended rental at 800, an uncommended rental at 3500 and a commended sale at 45 (万元).
        private class Shop { public int Uid; public string Name, Domain; public House Rent800, Rent3500, Sell45; }

        private static Shop NewShop()
        {
            Shop s = new Shop { Name = Db.Unique("经纪"), Domain = Db.Unique("bk") };
            MemberFactory.AddMember(new Member { username = Db.Unique("broker"), password = "x", email = "b@example.com", tel = "1", avatar = "", usertype = 3, realname = "王", companyname = s.Name, companyaddress = "", companytel = "", datecreated = DateTime.Now, lastvisit = DateTime.Now, ischecked = true });
            // The new uid is found by company name, which is set to the shop's unique name.
            s.Uid = Db.Int("select uid from hf_members where companyname=@p0", s.Name);
            // The broker row shares the member's uid, is checked and runs for a year; its jobinfo
            // and resume carry [b] markup, which the about and job pages are expected to render as
            // <b>.
            BrokerFactory.AddBroker(new Broker { uid = s.Uid, domainchar = s.Domain, brokername = s.Name, logo = "", topad = "", includepic = "", address = "地址" + s.Name, tel = "0762-1234567", qq = "10001", email = "shop@example.com", announcement = "公告" + s.Name, jobinfo = "[b]招聘" + s.Name + "[/b]", resume = "[b]简介" + s.Name + "[/b]", datecreated = DateTime.Now, dateupdated = DateTime.Now, ischecked = true, perioddate = DateTime.Now.AddYears(1) });
            s.Rent800 = NewHouse(s.Uid, 1, true, 800, 0);
            s.Rent3500 = NewHouse(s.Uid, 1, false, 3500, 0);
            s.Sell45 = NewHouse(s.Uid, 2, true, 0, 45);
            return s;
        }

        /// <summary>
        /// sourcetype 1 is listed as a rental and 2 as a sale in the tests below; the hid from
        /// AddHouse is stored back so tests can build links and query views.
        /// </summary>
        private static House NewHouse(int uid, int sourcetype, bool commend, int rent, decimal sell)
        {
            House h = new House { title = Db.Unique("房源"), areaid = 5, areaname = "市区", zone = "小区", address = "路1号", classid = 1, houseclass = "住宅", internalno = "", roomcount = 2, hallcount = 1, toiletcount = 1, buildingarea = 90, floorno = 3, totalfloor = 8, decorate = "精装", furnishings = "家电", rentmoney = rent, sellmoney = sell, detail = "详情[b]好房[/b]", linkman = "李", linktel = "139", datecreated = DateTime.Now, dateupdated = DateTime.Now, sourcetype = sourcetype, uid = uid, isagent = true, iscommend = commend };
            h.hid = HouseFactory.AddHouse(h);
            return h;
        }

        private static int NewDevelopment(string name, int sellstatus)
        {
            NewHouseFactory.AddNewHouse(new NewHouse { housename = name, logo = "", topad = "", includepic = "", address = "新区大道8号", tel = "0762-7654321", qq = "", email = "", minprice = 4000, averageprice = 5200, resume = "楼盘介绍" + name, model = "户型" + name, housevideo = "/video/" + name + ".flv", maplnglat = "114.7,23.7", datecreated = DateTime.Now, dateupdated = DateTime.Now, opentime = "开盘" + name, housetype = "住宅", decorate = "毛坯", developer = "开发商", officehours = "9-18", areaid = 5, areaname = "市区", sellstatus = sellstatus });
            // The hid is read back by the unique name, then photos of type 1 and type 5 are added;
            // the photo page test expects the type 5 photo under its type label.
            int hid = Db.Int("select hid from hf_newhouses where housename=@p0", name);
            NewHousePhotoFactory.AddNewHousePhoto(new NewHousePhoto { hid = hid, fullpath = "/upload/nh/1.jpg", thumbfullpath = "/upload/nh/1s.jpg", photodesc = "外景" + name, phototype = 1 });
            NewHousePhotoFactory.AddNewHousePhoto(new NewHousePhoto { hid = hid, fullpath = "/upload/nh/2.jpg", thumbfullpath = "/upload/nh/2s.jpg", photodesc = "样板" + name, phototype = 5 });
            return hid;
        }

        private static int BrokerViews(int uid) { return Db.Int("select views from hf_brokers where uid=@p0", uid); }

        [Fact]
        public void ShopHomeShowsCommendedHousesAndCountsOneViewPerSession()
        {
            Shop s = NewShop();
            WebSession web = new WebSession();
            string html = web.Get("/broker/?uid=" + s.Uid);
            Assert.Equal(200, web.Status);
            Assert.Contains(s.Name + " - 网店首页", html);
            Assert.Contains(s.Rent800.title, html);
            Assert.Contains(s.Sell45.title, html);
            // Only commended houses appear on the shop home, so the uncommended 3500 rental is
            // absent.
            Assert.DoesNotContain(s.Rent3500.title, html);
            Assert.Contains("公告" + s.Name, html);
            Assert.Equal(1, BrokerViews(s.Uid));
            // A second visit in the same session leaves the count at 1, while a new session on
            // another shop page raises it to 2, so views count once per session across the shop's
            // pages.
            web.Get("/broker/?uid=" + s.Uid);
            Assert.Equal(1, BrokerViews(s.Uid));
            new WebSession().Get("/broker/about.aspx?uid=" + s.Uid);
            Assert.Equal(2, BrokerViews(s.Uid));
        }

        [Theory]
        [InlineData("about", "<b>简介"), InlineData("contact", "地址"), InlineData("job", "<b>招聘")]
        public void ShopPageShowsTheBrokersText(string page, string prefix)
        {
            Shop s = NewShop();
            WebSession web = new WebSession();
            string html = web.Get("/broker/" + page + ".aspx?uid=" + s.Uid);
            Assert.Equal(200, web.Status);
            Assert.Contains(prefix + s.Name, html);
            Assert.Contains("0762-1234567", html);
            // a uid that no broker has (a stale link) is sent on like a missing uid, not failed
            HttpWebRequest stale = (HttpWebRequest)WebRequest.Create(WebSession.BaseUrl + "/broker/" + page + ".aspx?uid=999999999");
            // Redirects are turned off so the 302 itself is checked, rather than the page it leads
            // to.
            stale.AllowAutoRedirect = false;
            using (HttpWebResponse response = (HttpWebResponse)stale.GetResponse()) Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        }

        [Fact]
        public void RentalListFiltersOnTheRentPriceBand()
        {
            Shop s = NewShop();
            WebSession web = new WebSession();
            string html = web.Get("/broker/rental.aspx?uid=" + s.Uid);
            Assert.Contains(s.Rent800.title, html);
            Assert.Contains(s.Rent3500.title, html);
            Assert.DoesNotContain(s.Sell45.title, html);
            // Each band link carries the uid; the pr=4 band must keep the 800 rental and drop the
            // 3500 one.
            Assert.Contains("rental.aspx?uid=" + s.Uid + "&amp;pr=4", html);
            html = web.Get("/broker/rental.aspx?uid=" + s.Uid + "&pr=4"); // 500-1000元/月
            Assert.Contains(s.Rent800.title, html);
            Assert.DoesNotContain(s.Rent3500.title, html);
            html = web.Get("/broker/rental.aspx?uid=" + s.Uid + "&pr=1"); // 200元/月以下
            Assert.DoesNotContain(s.Rent800.title, html);
            // With no rental in the band, the total shows zero.
            Assert.Contains("共0条", html);
        }

        [Fact]
        public void SellListShowsTheBrokersSalesInTheirBand()
        {
            Shop s = NewShop();
            WebSession web = new WebSession();
            string html = web.Get("/broker/sell.aspx?uid=" + s.Uid);
            Assert.Contains(s.Sell45.title, html);
            Assert.DoesNotContain(s.Rent800.title, html);
            // Only the one sale counts for this shop, and the 45 sale falls outside band pr=5.
            Assert.Contains("共1条", html);
            Assert.DoesNotContain(s.Sell45.title, web.Get("/broker/sell.aspx?uid=" + s.Uid + "&pr=5"));
        }

        [Fact]
        public void BrokerHouseViewOpensFromTheListAndCountsViews()
        {
            Shop s = NewShop();
            WebSession web = new WebSession();
            web.Get("/broker/sell.aspx?uid=" + s.Uid);
            // The first houseview link on the list is taken and its &amp; decoded; it must carry
            // the uid, the shop domain and the sale's hid.
            string link = Regex.Match(web.Html, "href=\"(houseview.aspx[^\"]*)\"").Groups[1].Value.Replace("&amp;", "&");
            Assert.Equal("houseview.aspx?uid=" + s.Uid + "&u=" + s.Domain + "&hid=" + s.Sell45.hid, link);
            string html = web.Get("/broker/" + link);
            Assert.Equal(200, web.Status);
            Assert.Contains(s.Sell45.title, html);
            // The detail's [b] markup must come out as HTML bold, and the sale price must show
            // with its unit.
            Assert.Contains("详情<b>好房</b>", html);
            Assert.Contains("45万元", html);
            // The house was just created, so opening it once gives exactly one view.
            Assert.Equal(1, Db.Int("select views from hf_houses where hid=@p0", s.Sell45.hid));
        }

        [Fact]
        public void NewHouseListShowsOnSaleDevelopmentsOnly()
        {
            string onSale = Db.Unique("楼盘"), soldOut = Db.Unique("楼盘");
            int hid = NewDevelopment(onSale, 1);
            NewDevelopment(soldOut, 4);
            WebSession web = new WebSession();
            string html = web.Get("/newhouse/");
            Assert.Equal(200, web.Status);
            Assert.Contains("view.aspx?hid=" + hid + "\">" + onSale, html);
            // Only sellstatus 1 is listed, so the development with sellstatus 4 must not appear.
            Assert.DoesNotContain(soldOut, html);
            // The pager text must show that this is page 1 of the total.
            Assert.Contains("第1/", html);
        }

        [Fact]
        public void NewHouseViewCountsEachVisit()
        {
            string name = Db.Unique("楼盘");
            int hid = NewDevelopment(name, 1);
            WebSession web = new WebSession();
            string html = web.Get("/newhouse/view.aspx?hid=" + hid);
            Assert.Contains("河源" + name, html);
            Assert.Contains("楼盘介绍" + name, html);
            // Unlike the shop pages, every visit counts here, so two visits in one session give 2.
            web.Get("/newhouse/view.aspx?hid=" + hid);
            Assert.Equal(2, Db.Int("select views from hf_newhouses where hid=@p0", hid));
        }

        [Theory]
        [InlineData("map", "114.7,23.7"), InlineData("model", "户型"), InlineData("news", "开盘")]
        [InlineData("photo", "[样板间图] 样板"), InlineData("video", "/video/")]
        public void NewHousePageShowsItsPart(string page, string prefix)
        {
            string name = Db.Unique("楼盘");
            int hid = NewDevelopment(name, 1);
            WebSession web = new WebSession();
            string html = web.Get("/newhouse/" + page + ".aspx?hid=" + hid);
            Assert.Equal(200, web.Status);
            Assert.Contains(name + " - ", html);
            // The map page shows the coordinates as stored, so that case is checked without the
            // name; every other page must show its prefix followed by the development's name.
            Assert.Contains(prefix == "114.7,23.7" ? prefix : prefix + name, html);
        }

        [Theory]
        [InlineData("view"), InlineData("map"), InlineData("model"), InlineData("news"), InlineData("photo"), InlineData("video")]
        public void NewHousePageForAMissingIdSendsTheVisitorHome(string page)
        {
            WebSession web = new WebSession();
            // int.MaxValue is taken to match no development, and every page must then redirect to
            // the site root.
            web.Get("/newhouse/" + page + ".aspx?hid=" + int.MaxValue);
            Assert.Equal(WebSession.BaseUrl + "/", web.Url);
        }
    }
}
