<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="useredit.aspx.cs" Inherits="BraleBex.Web.backend.useredit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑管理员</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>编辑管理员 <a href="userlist.aspx">返回列表</a></h3>
        <table cellpadding="3">
            <tr><td>用户名：</td><td><asp:TextBox ID="txtusername" runat="server" /></td></tr>
            <tr><td>密码：</td><td><asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /> (修改时不填则不变)</td></tr>
            <tr><td>邮箱：</td><td><asp:TextBox ID="txtemail" runat="server" /></td></tr>
            <tr><td>状态：</td><td><asp:CheckBox ID="chkIsChecked" runat="server" Text="启用" Checked="true" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
