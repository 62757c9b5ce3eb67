<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="job.aspx.cs" Inherits="BraleBex.Web.broker.job" %>
<%@ Register Src="header.ascx" TagName="header" TagPrefix="uc1" %>
<%@ Register Src="left.ascx" TagName="left" TagPrefix="uc1" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= header1.BrokerInfo.brokername %> - 招聘信息</title>
</head>
<body>
    <uc1:header ID="header1" runat="server" />
    <uc1:left ID="left1" runat="server" />
    <div id="content">
        <h2>招聘信息</h2>
        <div><%= BraleBex.Core.Common.UBBHelper.UBBToHTMLAndRemoveUBB(header1.BrokerInfo.jobinfo) %></div>
    </div>
    <uc1:footer ID="footer1" runat="server" />
</body>
</html>
