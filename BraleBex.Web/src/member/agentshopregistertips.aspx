<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="agentshopregistertips.aspx.cs" Inherits="BraleBex.Web.member.agentshopregistertips" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>网店开通成功 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>网店开通成功</h2>
            <p><asp:Literal ID="ltlusername" runat="server" />，恭喜您，您的经纪人网店已经开通！</p>
            <p>网店地址：<a href="/agent/?uid=<%= uid %>" target="_blank">/agent/?uid=<%= uid %></a></p>
            <p><a href="agent.aspx">修改店铺设置</a> | <a href="rental.aspx">发布出租</a> | <a href="sell.aspx">发布出售</a></p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
