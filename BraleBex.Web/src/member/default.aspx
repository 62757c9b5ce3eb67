<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="BraleBex.Web.member._default" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>会员中心 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>会员中心</h2>
            <p>欢迎您，<asp:Literal ID="ltlusername" runat="server" />！</p>
            <p><asp:Label ID="lblTips" runat="server" /></p>
            <asp:Literal ID="ltlcontacttips" runat="server" Visible="false"><p>经纪人发布的房源将显示在您的网店中，请保持联系方式准确。</p></asp:Literal>
            <h3>我的信息统计</h3>
            <ul>
                <li>出租房源：<a href="house.aspx?t=rental"><%= MemberStatInfo.RentalHouseCount %></a> 条</li>
                <li>出售房源：<a href="house.aspx?t=sell"><%= MemberStatInfo.SellHouseCount %></a> 条</li>
                <li>求租信息：<a href="request.aspx?t=hiring"><%= MemberStatInfo.HiringHouseCount %></a> 条</li>
                <li>求购信息：<a href="request.aspx?t=buy"><%= MemberStatInfo.BuyHouseCount %></a> 条</li>
                <li>本月发布房源：<%= MemberStatInfo.MonthHouseCount %> 条</li>
            </ul>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
