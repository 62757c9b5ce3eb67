<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="BraleBex.Web.broker._default" %>
<%@ Register Src="header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="left.ascx" TagName="left" TagPrefix="uc1" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc1" %>
<%@ Import Namespace="BraleBex.Core.Model" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= BrokerInfo.brokername %> - 网店首页</title>
</head>
<body>
    <uc1:header ID="header1" runat="server" />
    <uc1:left ID="left1" runat="server" />
    <div id="content">
        <h2>推荐出租房源</h2>
        <ul>
        <% foreach (House h in GetHouseList(1)) { %>
            <li><a href="houseview.aspx?uid=<%= h.uid %>&amp;u=<%= BrokerInfo.domainchar %>&amp;hid=<%= h.hid %>"><img src="<%= h.coverphotoviewforbroker %>" alt="" width="120" /> <%= h.title %></a> <%= h.areaname %> <%= h.roomtypedesc %> <%= h.buildingarea %>㎡ <%= h.rentmoney %>元/月</li>
        <% } %>
        </ul>
        <h2>推荐出售房源</h2>
        <ul>
        <% foreach (House h in GetHouseList(2)) { %>
            <li><a href="houseview.aspx?uid=<%= h.uid %>&amp;u=<%= BrokerInfo.domainchar %>&amp;hid=<%= h.hid %>"><img src="<%= h.coverphotoviewforbroker %>" alt="" width="120" /> <%= h.title %></a> <%= h.areaname %> <%= h.roomtypedesc %> <%= h.buildingarea %>㎡ <%= h.sellmoney.ToString("0.##") %>万元</li>
        <% } %>
        </ul>
    </div>
    <uc1:footer ID="footer1" runat="server" />
</body>
</html>
