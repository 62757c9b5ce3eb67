<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="database.aspx.cs" Inherits="BraleBex.Web.backend.database" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>数据库备份</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h2>数据库备份</h2>
        <p>服务器：<asp:TextBox ID="txtservername" runat="server" Text="127.0.0.1,14330" /></p>
        <p>用户名：<asp:TextBox ID="txtuserid" runat="server" Text="sa" /></p>
        <p>密码：<asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /></p>
        <p>数据库：<asp:TextBox ID="txtdbname" runat="server" Text="BraleBex" /></p>
        <p>
            <asp:Button ID="btnBackup" runat="server" Text="备份 (SQL-DMO)" OnClick="btnBackup_Click" />
            <asp:Button ID="btnBackupWithCmd" runat="server" Text="备份 (BACKUP 命令)" OnClick="btnBackupWithCmd_Click" />
        </p>
        <p>备份文件保存在网站的 backupfiles 目录中。</p>
    </form>
</body>
</html>
