<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="oplog.aspx.cs" Inherits="BraleBex.Web.backend.oplog" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>操作日志</title>
</head>
<body>
    <h3>操作日志</h3>
    <p>暂无操作日志。</p>
</body>
</html>
