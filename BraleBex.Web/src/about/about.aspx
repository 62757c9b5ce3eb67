<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="about.aspx.cs" Inherits="BraleBex.Web.about.about" %>
<%@ Register Src="aboutheader.ascx" TagName="aboutheader" TagPrefix="uc1" %>
<%@ Register Src="aboutnav.ascx" TagName="aboutnav" TagPrefix="uc1" %>
<%@ Register Src="../sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>关于我们 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:aboutheader ID="aboutheader1" runat="server" />
        <uc1:aboutnav ID="aboutnav1" runat="server" />
        <div id="content">
            <h2>关于我们</h2>
            <p>BraleBex 房产信息网是一个提供房屋出租、出售、求租、求购信息的房产分类信息网站。</p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
