<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sell.aspx.cs" Inherits="BraleBex.Web.broker.sell" %>
<%@ Register Src="header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="left.ascx" TagName="left" TagPrefix="uc1" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= BrokerInfo.brokername %> - 出售房源</title>
</head>
<body>
    <uc1:header ID="header1" runat="server" />
    <uc1:left ID="left1" runat="server" />
    <div id="content">
        <h2>出售房源</h2>
        <div id="filter">
            <p>区域：<%= OutputAreaListHtml().Replace("selllist.aspx?", "sell.aspx?uid=" + BrokerInfo.uid + "&amp;") %></p>
            <p>价格：<%= OutputPriceRankHtml().Replace("selllist.aspx?", "sell.aspx?uid=" + BrokerInfo.uid + "&amp;") %></p>
            <p>房型：<%= OutputRoomCountHtml().Replace("selllist.aspx?", "sell.aspx?uid=" + BrokerInfo.uid + "&amp;") %></p>
            <p>物业：<%= OutputHouseClassHtml().Replace("selllist.aspx?", "sell.aspx?uid=" + BrokerInfo.uid + "&amp;") %></p>
            <p>来源：<a href="sell.aspx?uid=<%= BrokerInfo.uid %>&amp;agent=1">中介</a> <a href="sell.aspx?uid=<%= BrokerInfo.uid %>&amp;agent=0">个人</a></p>
            <form method="get" action="sell.aspx"><input type="hidden" name="uid" value="<%= BrokerInfo.uid %>" />关键字：<input type="text" name="kw" /> <input type="submit" value="搜索" /></form>
        </div>
        <table>
            <tr><th>标题</th><th>区域</th><th>小区</th><th>房型</th><th>面积</th><th>价格</th><th>更新时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr><td><a href="houseview.aspx?uid=<%# Eval("uid") %>&amp;u=<%# BrokerInfo.domainchar %>&amp;hid=<%# Eval("hid") %>"><%# Eval("title") %></a></td><td><%# Eval("areaname") %></td><td><%# Eval("zone") %></td><td><%# Eval("roomtypedesc") %></td><td><%# Eval("buildingarea") %>㎡</td><td><%# ((decimal)Eval("sellmoney")).ToString("0.##") %>万元</td><td><%# Eval("dateupdated", "{0:yyyy-MM-dd}") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <div class="pager"><asp:Literal ID="ltlPager" runat="server" /></div>
    </div>
    <uc1:footer ID="footer1" runat="server" />
</body>
</html>
