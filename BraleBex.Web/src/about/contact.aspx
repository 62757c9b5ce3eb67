<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="contact.aspx.cs" Inherits="BraleBex.Web.about.contact" %>
<%@ Register Src="aboutheader.ascx" TagName="aboutheader" TagPrefix="uc1" %>
<%@ Register Src="aboutnav.ascx" TagName="aboutnav" TagPrefix="uc1" %>
<%@ Register Src="../sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>联系我们 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:aboutheader ID="aboutheader1" runat="server" />
        <uc1:aboutnav ID="aboutnav1" runat="server" />
        <div id="content">
            <h2>联系我们</h2>
            <p>电话：0000-00000000　邮箱：service@bralebex.example</p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
