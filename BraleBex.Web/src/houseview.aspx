<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="houseview.aspx.cs" Inherits="BraleBex.Web.houseview" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= HouseInfo != null ? HttpUtility.HtmlEncode(HouseInfo.title) : "房源信息" %> - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="content">
        <% if (HouseInfo != null) { %>
            <h2><%= HouseInfo.sourcetype == 1 ? "[出租]" : "[出售]" %> <%= HttpUtility.HtmlEncode(HouseInfo.title) %></h2>
            <table id="house">
                <tr><th>编号</th><td><%= HouseInfo.hid %> <%= HttpUtility.HtmlEncode(HouseInfo.internalno) %></td><th>浏览</th><td id="views"><%= HouseInfo.views %></td></tr>
                <tr><th>区域</th><td><%= HttpUtility.HtmlEncode(HouseInfo.areaname) %></td><th>小区/地段</th><td><%= HttpUtility.HtmlEncode(HouseInfo.zone) %></td></tr>
                <tr><th>地址</th><td><%= HttpUtility.HtmlEncode(HouseInfo.address) %></td><th>类型</th><td><%= HttpUtility.HtmlEncode(HouseInfo.houseclass) %></td></tr>
                <tr><th>户型</th><td><%= HouseInfo.roomtypedesc %></td><th>面积</th><td><%= HouseInfo.buildingarea %>㎡</td></tr>
                <tr><th>楼层</th><td><%= HouseInfo.floorno %>/<%= HouseInfo.totalfloor %>层</td><th>朝向</th><td><%= HttpUtility.HtmlEncode(HouseInfo.orientation) %></td></tr>
                <tr><th>装修</th><td><%= HttpUtility.HtmlEncode(HouseInfo.decorate) %></td><th>配套</th><td><%= HttpUtility.HtmlEncode(HouseInfo.furnishings) %></td></tr>
                <tr><th><%= HouseInfo.sourcetype == 1 ? "租金" : "售价" %></th><td><%= HouseInfo.sourcetype == 1 ? (HouseInfo.rentmoney == 0 ? "面议" : HouseInfo.rentmoney + "元/月") : (HouseInfo.sellmoney == 0 ? "面议" : HouseInfo.sellmoney.ToString("0.##") + "万元") %></td><th>更新时间</th><td><%= HouseInfo.dateupdated.ToString("yyyy-MM-dd HH:mm") %></td></tr>
                <tr><th>联系人</th><td><%= HttpUtility.HtmlEncode(HouseInfo.linkman) %></td><th>电话</th><td><%= HttpUtility.HtmlEncode(HouseInfo.linktel) %></td></tr>
            </table>
            <h3>房源描述</h3>
            <div id="detail"><%= HouseInfo.detail %></div>
            <% if (HouseInfo.videourl != string.Empty) { %><p>视频: <a href="<%= HttpUtility.HtmlAttributeEncode(HouseInfo.videourl) %>" target="_blank"><%= HttpUtility.HtmlEncode(HouseInfo.videourl) %></a></p><% } %>
            <% if (HousePhotos.Count > 0) { %>
            <h3>房源图片</h3>
            <div id="photos">
                <% foreach (var photo in HousePhotos) { %>
                <a href="<%= photo.fullpath %>" target="_blank"><img src="<%= photo.thumbfullpath %>" alt="<%= HttpUtility.HtmlAttributeEncode(photo.photodesc) %>" /></a> <%= HttpUtility.HtmlEncode(photo.photodesc) %>
                <% } %>
            </div>
            <% } %>
            <h3>发布人</h3>
            <div id="owner">
                <% if (MemberInfo != null) { %><p>会员: <%= HttpUtility.HtmlEncode(MemberInfo.username) %> <%= HttpUtility.HtmlEncode(MemberInfo.realname) %> 电话: <%= HttpUtility.HtmlEncode(MemberInfo.tel) %></p><% } %>
                <% if (AgentInfo != null) { %>
                <p>经纪人: <a href="/agent/?uid=<%= AgentInfo.uid %>"><%= HttpUtility.HtmlEncode(AgentInfo.realname) %></a> <%= HttpUtility.HtmlEncode(AgentInfo.companyname) %> 电话: <%= HttpUtility.HtmlEncode(AgentInfo.tel) %> QQ: <%= HttpUtility.HtmlEncode(AgentInfo.qq) %></p>
                <p>出售 <%= AgentInfo.sellcount %> 套, 出租 <%= AgentInfo.rentalcount %> 套, 店铺浏览 <%= AgentInfo.views %> 次 <a href="/agent/?uid=<%= AgentInfo.uid %>">进入店铺</a></p>
                <% } else if (BrokerInfo != null) { %>
                <p>中介公司: <a href="/broker/?uid=<%= BrokerInfo.uid %>"><%= HttpUtility.HtmlEncode(BrokerInfo.brokername) %></a> 地址: <%= HttpUtility.HtmlEncode(BrokerInfo.address) %> 电话: <%= HttpUtility.HtmlEncode(BrokerInfo.tel) %></p>
                <% } %>
            </div>
        <% } else { %>
            <p id="notfound">此房源信息不存在，可能被删除了！</p>
        <% } %>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
