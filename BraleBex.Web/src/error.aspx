<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="error.aspx.cs" Inherits="BraleBex.Web.error" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>出错了 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>对不起，您访问的页面出错了</h2>
        <p>页面不存在或暂时无法访问，请稍后再试。<a href="/">返回首页</a></p>
    </form>
</body>
</html>
