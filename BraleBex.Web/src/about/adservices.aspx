<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="adservices.aspx.cs" Inherits="BraleBex.Web.about.adservices" %>
<%@ Register Src="aboutheader.ascx" TagName="aboutheader" TagPrefix="uc1" %>
<%@ Register Src="aboutnav.ascx" TagName="aboutnav" TagPrefix="uc1" %>
<%@ Register Src="../sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>广告服务 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:aboutheader ID="aboutheader1" runat="server" />
        <uc1:aboutnav ID="aboutnav1" runat="server" />
        <div id="content">
            <h2>广告服务</h2>
            <p>本站提供首页幻灯、推荐房源等广告位，欢迎联系我们洽谈。</p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
