<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="feedback.aspx.cs" Inherits="BraleBex.Web.about.feedback" %>
<%@ Register Src="aboutheader.ascx" TagName="aboutheader" TagPrefix="uc1" %>
<%@ Register Src="aboutnav.ascx" TagName="aboutnav" TagPrefix="uc1" %>
<%@ Register Src="../sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>意见反馈 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:aboutheader ID="aboutheader1" runat="server" />
        <uc1:aboutnav ID="aboutnav1" runat="server" />
        <div id="content">
            <h2>意见反馈</h2>
            <p>如有意见或建议，请发送邮件至 service@bralebex.example。</p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
