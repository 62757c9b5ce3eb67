<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pm.aspx.cs" Inherits="BraleBex.Web.member.pm" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>站内短信 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>站内短信</h2>
        <p>暂无短消息。</p>
        <p><a href="/member/">返回会员中心</a></p>
    </form>
</body>
</html>
