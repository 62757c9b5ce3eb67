<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="BraleBex.Web._default" %>
<%@ Register Src="siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>BraleBex 房产信息网 - 房屋出租 出售 求租 求购</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="slide">
            <script type="text/javascript">
                <%= HomeFlashVarStr %>
                if (pics != '') {
                    var p = pics.split('|'), l = links.split('|'), t = texts.split('|');
                    for (var i = 0; i < p.length; i++) document.write('<a href="' + l[i] + '" target="_blank"><img src="' + p[i] + '" alt="' + t[i] + '" title="' + t[i] + '" width="300" height="200" /></a>');
                }
            </script>
        </div>
        <div id="stat">
            <h3>房源统计</h3>
            昨日新增 <%= HouseStatInfo.YesterdayHouseCount %> 条，本周 <%= HouseStatInfo.WeekHouseCount %> 条，本月 <%= HouseStatInfo.MonthHouseCount %> 条，共 <%= HouseStatInfo.TotalHouseCount %> 条<br />
            <a href="/rentallist.aspx">出租</a> <%= HouseStatInfo.RentalHouseCount %> 条（<a href="/rentallist.aspx?agent=0">个人</a> <%= HouseStatInfo.PersonRentalHouseCount %>，<a href="/rentallist.aspx?agent=1">经纪人</a> <%= HouseStatInfo.AgentRentalHouseCount %>）
            <a href="/selllist.aspx">出售</a> <%= HouseStatInfo.SellHouseCount %> 条（<a href="/selllist.aspx?agent=0">个人</a> <%= HouseStatInfo.PersonSellHouseCount %>，<a href="/selllist.aspx?agent=1">经纪人</a> <%= HouseStatInfo.AgentSellHouseCount %>）
            <a href="/hiringlist.aspx">求租</a> <%= HouseStatInfo.HiringHouseCount %> 条 <a href="/buylist.aspx">求购</a> <%= HouseStatInfo.BuyHouseCount %> 条<br />
            出租均价：<a href="/rentallist.aspx?room=1">一室</a> <%= HouseExpStatInfo.RentalStatForOneRoom %>元/月 <a href="/rentallist.aspx?room=2">二室</a> <%= HouseExpStatInfo.RentalStatForTwoRoom %>元/月 <a href="/rentallist.aspx?room=3">三室</a> <%= HouseExpStatInfo.RentalStatForThreeRoom %>元/月<br />
            出售均价：近三个月 <%= HouseExpStatInfo.SellStatForThreeMonth %>元/㎡ 近半年 <%= HouseExpStatInfo.SellStatForSixMonth %>元/㎡ 近一年 <%= HouseExpStatInfo.SellStatForOneYear %>元/㎡<br />
            <a href="/selllist.aspx?cid=1">住宅</a> <%= HouseExpStatInfo.ZhuzhaiStat %>元/㎡ <a href="/selllist.aspx?cid=5">商铺</a> <%= HouseExpStatInfo.ShangpuStat %>元/㎡ <a href="/selllist.aspx?cid=6">别墅</a> <%= HouseExpStatInfo.BieshuStat %>元/㎡
        </div>
        <div id="news">
            <% foreach (var a in GetArticles(0, 1, true)) { %>
            <h2><a href="/newsview.aspx?aid=<%= a.aid %>"><%= a.title %></a></h2><% if (a.isincludepic) { %><img src="<%= a.includepicpath %>" alt="<%= a.title %>" width="120" /><% } %><p><%= a.summary %></p>
            <% } %>
            <% foreach (var c in new[] { new { cid = 0, name = "最新资讯" }, new { cid = 2, name = "楼市动态" }, new { cid = 6, name = "政策法规" } }) { %>
            <h3><%= c.name %> <a href="/newslist.aspx<%= c.cid == 0 ? "" : "?cid=" + c.cid %>">更多</a></h3>
            <ul><% foreach (var a in GetArticles(c.cid, 8, false)) { %><li><a href="/newsview.aspx?aid=<%= a.aid %>"><%= a.title %></a> <%= a.createtime.ToString("MM-dd") %></li><% } %></ul>
            <% } %>
        </div>
        <div id="pichouses">
            <h3>推荐出售 <a href="/selllist.aspx">更多</a></h3>
            <% foreach (var h in GetSellHouses(4, true)) { %><a href="<%= h.viewurl %>"><img src="<%= h.coverphoto %>" alt="<%= h.title %>" width="120" height="90" /><%= h.title %></a> <%= h.sellmoney %>万元 <% } %>
            <h3>图片出租 <a href="/rentallist.aspx">更多</a></h3>
            <% foreach (var h in GetRentalHouses(4, true)) { %><a href="<%= h.viewurl %>"><img src="<%= h.coverphoto %>" alt="<%= h.title %>" width="120" height="90" /><%= h.title %></a> <%= h.rentmoney %>元/月 <% } %>
        </div>
        <div id="houses">
            <h3>最新出售 <a href="/selllist.aspx">更多</a></h3>
            <table><% foreach (var h in GetSellHouses(10, false)) { %><tr><td><a href="<%= h.viewurl %>"><%= h.title %></a></td><td><%= h.areaname %></td><td><%= h.roomtypedesc %></td><td><%= h.buildingarea %>㎡</td><td><%= h.sellmoney %>万元</td><td><%= h.datecreated.ToString("MM-dd") %></td></tr><% } %></table>
            <h3>最新出租 <a href="/rentallist.aspx">更多</a></h3>
            <table><% foreach (var h in GetRentalHouses(10, false)) { %><tr><td><a href="<%= h.viewurl %>"><%= h.title %></a></td><td><%= h.areaname %></td><td><%= h.roomtypedesc %></td><td><%= h.buildingarea %>㎡</td><td><%= h.rentmoney %>元/月</td><td><%= h.datecreated.ToString("MM-dd") %></td></tr><% } %></table>
            <% foreach (var s in new[] { new { st = 1, cid = "1,3,4,13,7", name = "住宅出租", url = "/rentallist.aspx?cid=1" }, new { st = 2, cid = "1,3,4,13,7", name = "住宅出售", url = "/selllist.aspx?cid=1" }, new { st = 2, cid = "5,8,9", name = "商铺写字楼", url = "/selllist.aspx?cid=5" }, new { st = 2, cid = "6", name = "别墅", url = "/selllist.aspx?cid=6" } }) { %>
            <h3><%= s.name %> <a href="<%= s.url %>">更多</a></h3>
            <ul><% foreach (var h in GetHouses(s.st, s.cid, 8)) { %><li><a href="<%= h.viewurl %>"><%= h.title %></a> <%= h.houseclass %> <%= h.sourcetype == 1 ? h.rentmoney + "元/月" : h.sellmoney + "万元" %></li><% } %></ul>
            <% } %>
        </div>
        <div id="requests">
            <h3>最新求租 <a href="/hiringlist.aspx">更多</a></h3>
            <ul><% foreach (var r in GetRequestHouses(10, 1)) { %><li><a href="<%= r.viewurl %>"><%= r.title %></a> <%= r.areaname %> <%= r.rentmoney %>元/月</li><% } %></ul>
            <h3>最新求购 <a href="/buylist.aspx">更多</a></h3>
            <ul><% foreach (var r in GetRequestHouses(10, 2)) { %><li><a href="<%= r.viewurl %>"><%= r.title %></a> <%= r.areaname %> <%= r.sellmoney %>万元</li><% } %></ul>
        </div>
        <div id="newhouses">
            <h3>推荐楼盘 <a href="/newhouse/">更多</a></h3>
            <% foreach (var n in GetNewHouses(4, true)) { %><a href="/newhouse/view.aspx?hid=<%= n.hid %>"><img src="<%= n.includepic %>" alt="<%= n.housename %>" width="120" height="90" /><%= n.housename %></a> <% } %>
            <h3>最新楼盘</h3>
            <ul><% foreach (var n in GetNewHouses(10, false)) { %><li><a href="/newhouse/view.aspx?hid=<%= n.hid %>"><%= n.housename %></a> <%= n.areaname %> 均价<%= n.averageprice %>元/㎡</li><% } %></ul>
        </div>
        <div id="agents">
            <h3>认证经纪人 <a href="/agentlist.aspx">更多</a></h3>
            <% foreach (var a in GetAuthenticatedAgents(6)) { %><a href="/agent/?uid=<%= a.uid %>"><img src="/avatar/<%= GetMemberAvatar(a.uid) %>" alt="<%= a.realname %>" width="60" height="75" /><%= a.realname %></a> <%= a.companyname %> <% } %>
            <h3>推荐经纪人</h3>
            <ul><% foreach (var a in GetAgents(10)) { %><li><a href="/agent/?uid=<%= a.uid %>"><%= a.realname %></a> <%= a.companyname %> 出售<%= a.sellcount %> 出租<%= a.rentalcount %></li><% } %></ul>
        </div>
        <div id="friendlinks">
            <h3>友情链接 <a href="/about/friendlink.aspx">申请链接</a></h3>
            <asp:Repeater ID="rptFriendLinks" runat="server"><ItemTemplate><a href="<%# Eval("linkurl") %>" target="_blank"><%# Eval("sitename") %></a> </ItemTemplate></asp:Repeater>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
