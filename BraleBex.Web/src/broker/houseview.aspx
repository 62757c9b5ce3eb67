<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="houseview.aspx.cs" Inherits="BraleBex.Web.broker.houseview" %>
<%@ Register Src="header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="left.ascx" TagName="left" TagPrefix="uc1" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= HouseInfo.title %> - <%= BrokerInfo.brokername %></title>
</head>
<body>
    <uc1:header ID="header1" runat="server" />
    <uc1:left ID="left1" runat="server" />
    <div id="content">
        <h2><%= HouseInfo.title %></h2>
        <p>
            价格：<% if (HouseInfo.sourcetype == 1) { %><%= HouseInfo.rentmoney %>元/月<% } else { %><%= HouseInfo.sellmoney.ToString("0.##") %>万元<% } %><br />
            区域：<%= HouseInfo.areaname %> 小区：<%= HouseInfo.zone %> 地址：<%= HouseInfo.address %><br />
            物业类型：<%= HouseInfo.houseclass %> 房型：<%= HouseInfo.roomtypedesc %> 面积：<%= HouseInfo.buildingarea %>㎡ 楼层：<%= HouseInfo.floorno %>/<%= HouseInfo.totalfloor %><br />
            装修：<%= HouseInfo.decorate %> 朝向：<%= HouseInfo.orientation %> 配套：<%= HouseInfo.furnishings %><br />
            联系人：<%= HouseInfo.linkman %> 电话：<%= HouseInfo.linktel %><br />
            浏览：<%= HouseInfo.views %> 次 更新时间：<%= HouseInfo.dateupdated.ToString("yyyy-MM-dd") %>
        </p>
        <div><%= HouseInfo.detail %></div>
        <% foreach (BraleBex.Core.Model.HousePhoto p in HousePhotos) { %>
            <a href="<%= p.fullpath %>" target="_blank"><img src="<%= p.thumbfullpath %>" alt="<%= p.photodesc %>" /></a>
        <% } %>
        <% if (HouseInfo.videourl != "") { %><p>视频：<a href="<%= HouseInfo.videourl %>" target="_blank"><%= HouseInfo.videourl %></a></p><% } %>
        <p>经纪公司：<a href="/broker/?uid=<%= BrokerInfo.uid %>"><%= BrokerInfo.brokername %></a> 电话：<%= BrokerInfo.tel %></p>
    </div>
    <uc1:footer ID="footer1" runat="server" />
</body>
</html>
