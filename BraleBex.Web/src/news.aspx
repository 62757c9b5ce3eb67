<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="news.aspx.cs" Inherits="BraleBex.Web.news" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>房产资讯 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="content">
            <h2>房产资讯</h2>
            <p>了解楼市动态、购房与租房指南、政策法规。</p>
            <ul>
                <li><a href="/newslist.aspx">所有资讯</a></li>
                <li><a href="/newslist.aspx?cid=4">购房指南</a></li>
                <li><a href="/newslist.aspx?cid=5">租房指南</a></li>
            </ul>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
