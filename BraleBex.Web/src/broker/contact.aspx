<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="contact.aspx.cs" Inherits="BraleBex.Web.broker.contact" %>
<%@ Register Src="header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="left.ascx" TagName="left" TagPrefix="uc1" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= BrokerInfo.brokername %> - 联系我们</title>
</head>
<body>
    <uc1:header ID="header1" runat="server" />
    <uc1:left ID="left1" runat="server" />
    <div id="content">
        <h2>联系我们</h2>
        <p>公司名称：<%= BrokerInfo.brokername %><br />地址：<%= BrokerInfo.address %><br />电话：<%= BrokerInfo.tel %><br />QQ：<%= BrokerInfo.qq %><br />邮箱：<a href="mailto:<%= BrokerInfo.email %>"><%= BrokerInfo.email %></a></p>
    </div>
    <uc1:footer ID="footer1" runat="server" />
</body>
</html>
