<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="main.aspx.cs" Inherits="BraleBex.Web.backend.main" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>后台首页</title>
</head>
<body>
    <h3>网站统计</h3>
    <table border="1" cellpadding="3">
        <tr><td>会员总数</td><td><%= SiteStatInfo.MemberCount %></td><td>文章总数</td><td><%= SiteStatInfo.ArticleCount %></td></tr>
    </table>
    <h3>房源统计</h3>
    <table border="1" cellpadding="3">
        <tr><td>昨日新增</td><td><%= HouseStatInfo.YesterdayHouseCount %></td><td>本周新增</td><td><%= HouseStatInfo.WeekHouseCount %></td><td>本月新增</td><td><%= HouseStatInfo.MonthHouseCount %></td><td>房源总数</td><td><%= HouseStatInfo.TotalHouseCount %></td></tr>
        <tr><td>个人出租</td><td><%= HouseStatInfo.PersonRentalHouseCount %></td><td>经纪人出租</td><td><%= HouseStatInfo.AgentRentalHouseCount %></td><td>出租总数</td><td><%= HouseStatInfo.RentalHouseCount %></td><td>求租</td><td><%= HouseStatInfo.HiringHouseCount %></td></tr>
        <tr><td>个人出售</td><td><%= HouseStatInfo.PersonSellHouseCount %></td><td>经纪人出售</td><td><%= HouseStatInfo.AgentSellHouseCount %></td><td>出售总数</td><td><%= HouseStatInfo.SellHouseCount %></td><td>求购</td><td><%= HouseStatInfo.BuyHouseCount %></td></tr>
    </table>
    <h3>服务器信息</h3>
    <table border="1" cellpadding="3">
        <tr><td>服务器名称</td><td><%= SiteServerInfo.MachineName %></td></tr>
        <tr><td>操作系统</td><td><%= SiteServerInfo.OSVersion %></td></tr>
        <tr><td>.NET 版本</td><td><%= SiteServerInfo.FrameworkVersion %></td></tr>
        <tr><td>CPU 数量</td><td><%= SiteServerInfo.ProcessorCount %></td></tr>
        <tr><td>服务器软件</td><td><%= SiteServerInfo.ServerSoftware %></td></tr>
        <tr><td>网站物理路径</td><td><%= SiteServerInfo.PhysicalPath %></td></tr>
        <tr><td>服务器时间</td><td><%= SiteServerInfo.ServerTime %></td></tr>
    </table>
</body>
</html>
