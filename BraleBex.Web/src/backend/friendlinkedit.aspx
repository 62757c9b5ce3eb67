<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="friendlinkedit.aspx.cs" Inherits="BraleBex.Web.backend.friendlinkedit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑友情链接</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>编辑友情链接 <a href="friendlinklist.aspx">返回列表</a></h3>
        <table cellpadding="3">
            <tr><td>网站名称：</td><td><asp:TextBox ID="txtsitename" runat="server" /></td></tr>
            <tr><td>链接地址：</td><td><asp:TextBox ID="txtlinkurl" runat="server" Columns="40" Text="http://" /></td></tr>
            <tr><td>排序：</td><td><asp:TextBox ID="txtorderno" runat="server" Columns="4" Text="0" /></td></tr>
            <tr><td>状态：</td><td><asp:CheckBox ID="chkIsChecked" runat="server" Text="显示" Checked="true" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
