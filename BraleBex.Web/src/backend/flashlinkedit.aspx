<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="flashlinkedit.aspx.cs" Inherits="BraleBex.Web.backend.flashlinkedit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑幻灯片</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>编辑幻灯片 <a href="flashlinklist.aspx">返回列表</a></h3>
        <table cellpadding="3">
            <tr><td>标题：</td><td><asp:TextBox ID="txttitle" runat="server" Columns="40" /></td></tr>
            <tr><td>链接地址：</td><td><asp:TextBox ID="txtlinkurl" runat="server" Columns="40" /></td></tr>
            <tr><td>图片地址：</td><td><asp:TextBox ID="txtincludepic" runat="server" Columns="40" /></td></tr>
            <tr><td>排序：</td><td><asp:TextBox ID="txtorderno" runat="server" Columns="4" Text="0" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
