<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="photo.aspx.cs" Inherits="BraleBex.Web.newhouse.photo" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title><%= NewHouseInfo.housename %> - 楼盘相册 - BraleBex 房产信息网</title>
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
            <h2>楼盘相册</h2>
            <ul>
            <% foreach (BraleBex.Core.Model.NewHousePhoto p in NewHousePhotoList) { %>
                <li><a href="<%= p.fullpath %>" target="_blank"><img src="<%= p.thumbfullpath %>" alt="<%= p.photodesc %>" /></a> [<%= p.phototypeview %>] <%= p.photodesc %></li>
            <% } %>
            </ul>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
