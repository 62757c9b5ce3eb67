<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="BraleBex.Web.login" %>
<%@ Register Src="siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>会员登录 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="content">
            <h2>会员登录</h2>
            <table>
                <tr><td>用户名：</td><td><asp:TextBox ID="txtusername" runat="server" MaxLength="50" /><asp:RequiredFieldValidator ID="rfvforusername" runat="server" ControlToValidate="txtusername" ErrorMessage="请填写用户名" Display="Dynamic" /></td></tr>
                <tr><td>密　码：</td><td><asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="rfvforpassword" runat="server" ControlToValidate="txtpassword" ErrorMessage="请填写密码" Display="Dynamic" /></td></tr>
                <tr><td></td><td><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /> 还没有账号？<a href="register.aspx">免费注册</a></td></tr>
            </table>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
