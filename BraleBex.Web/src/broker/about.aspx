<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="about.aspx.cs" Inherits="BraleBex.Web.broker.about" %>
<%@ Register Src="header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="left.ascx" TagName="left" TagPrefix="uc1" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= BrokerInfo.brokername %> - 公司简介</title>
</head>
<body>
    <uc1:header ID="header1" runat="server" />
    <uc1:left ID="left1" runat="server" />
    <div id="content">
        <h2>公司简介</h2>
        <div><%= BrokerInfo.resume %></div>
    </div>
    <uc1:footer ID="footer1" runat="server" />
</body>
</html>
