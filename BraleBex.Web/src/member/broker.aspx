<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="broker.aspx.cs" Inherits="BraleBex.Web.member.broker" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>中介店铺设置 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>中介店铺设置</h2>
            <p><asp:Label ID="ltlsitetips" runat="server" /></p>
            <table>
                <tr><td>用户名：</td><td><asp:Label ID="lblusername" runat="server" /></td></tr>
                <tr><td>中介名称：</td><td><asp:TextBox ID="txtbrokername" runat="server" Columns="30" /></td></tr>
                <tr><td>地址：</td><td><asp:TextBox ID="txtaddress" runat="server" Columns="40" /></td></tr>
                <tr><td>联系电话：</td><td><asp:TextBox ID="txttel" runat="server" /></td></tr>
                <tr><td>QQ：</td><td><asp:TextBox ID="txtqq" runat="server" /></td></tr>
                <tr><td>电子邮件：</td><td><asp:TextBox ID="txtemail" runat="server" Columns="30" /></td></tr>
                <tr><td>店铺公告：</td><td><asp:TextBox ID="txtannouncement" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></td></tr>
                <tr><td>公司简介：</td><td><asp:TextBox ID="txtresume" runat="server" TextMode="MultiLine" Rows="8" Columns="50" /></td></tr>
                <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
            </table>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
