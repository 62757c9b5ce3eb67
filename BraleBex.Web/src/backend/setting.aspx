<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="setting.aspx.cs" Inherits="BraleBex.Web.backend.setting" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>网站设置</title>
</head>
<body>
    <h3>网站设置</h3>
    <p>网站的数据库连接等设置在 Web.config 中修改。</p>
</body>
</html>
