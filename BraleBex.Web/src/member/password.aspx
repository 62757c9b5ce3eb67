<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="password.aspx.cs" Inherits="BraleBex.Web.member.password" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改密码 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>修改密码</h2>
            <table>
                <tr><td>旧密码：</td><td><asp:TextBox ID="txtoldpwd" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="rfvforoldpwd" runat="server" ControlToValidate="txtoldpwd" ErrorMessage="请输入旧密码" Display="Dynamic" /></td></tr>
                <tr><td>新密码：</td><td><asp:TextBox ID="txtnewpwd" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="rfvfornewpwd" runat="server" ControlToValidate="txtnewpwd" ErrorMessage="请输入新密码" Display="Dynamic" /></td></tr>
                <tr><td>确认新密码：</td><td><asp:TextBox ID="txtrepwd" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="rfvforrepwd" runat="server" ControlToValidate="txtrepwd" ErrorMessage="请再次输入新密码" Display="Dynamic" />
                    <asp:CompareValidator ID="cvpwd" runat="server" ControlToValidate="txtrepwd" ControlToCompare="txtnewpwd" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></td></tr>
                <tr><td></td><td><asp:Button ID="btnPost" runat="server" Text="修改密码" OnClick="btnPost_Click" /></td></tr>
            </table>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
