<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="view.aspx.cs" Inherits="BraleBex.Web.newhouse.view" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title><%= NewHouseInfo.housename %> - 楼盘首页 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="newhouseheader">
            <% if (NewHouseInfo.topad != "") { %><img src="<%= NewHouseInfo.topad %>" alt="" /><% } %>
            <h1><% if (NewHouseInfo.logo != "") { %><img src="<%= NewHouseInfo.logo %>" alt="" /><% } %><%= NewHouseInfo.housename %></h1>
            <a href="view.aspx?hid=<%= NewHouseInfo.hid %>">楼盘首页</a> | <a href="news.aspx?hid=<%= NewHouseInfo.hid %>">楼盘动态</a> | <a href="model.aspx?hid=<%= NewHouseInfo.hid %>">户型</a> | <a href="photo.aspx?hid=<%= NewHouseInfo.hid %>">楼盘相册</a> | <a href="video.aspx?hid=<%= NewHouseInfo.hid %>">楼盘视频</a> | <a href="map.aspx?hid=<%= NewHouseInfo.hid %>">位置地图</a> | <a href="./">新楼盘列表</a>
        </div>
        <div id="content">
            <h2>楼盘首页</h2>
            <% if (NewHouseInfo.includepic != "") { %><img src="<%= NewHouseInfo.includepic %>" alt="" /><% } %>
            <p>
                区域：<%= NewHouseInfo.areaname %> 地址：<%= NewHouseInfo.address %><br />
                起价：<%= NewHouseInfo.minprice %>元/㎡ 均价：<%= NewHouseInfo.averageprice %>元/㎡<br />
                物业类型：<%= NewHouseInfo.housetype %> 装修：<%= NewHouseInfo.decorate %> 开盘时间：<%= NewHouseInfo.opentime %><br />
                开发商：<%= NewHouseInfo.developer %> 售楼处电话：<%= NewHouseInfo.tel %> 接待时间：<%= NewHouseInfo.officehours %><br />
                QQ：<%= NewHouseInfo.qq %> 邮箱：<%= NewHouseInfo.email %><br />
                浏览：<%= NewHouseInfo.views %> 次
            </p>
            <div><%= NewHouseInfo.resume %></div>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
