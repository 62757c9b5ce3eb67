<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="logout.aspx.cs" Inherits="BraleBex.Web.logout" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>退出登录 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>您已退出登录，<a href="/">返回首页</a>。</p>
    </form>
</body>
</html>
