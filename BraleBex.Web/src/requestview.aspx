<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="requestview.aspx.cs" Inherits="BraleBex.Web.requestview" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= HouseInfo != null ? HttpUtility.HtmlEncode(HouseInfo.title) : "求租求购信息" %> - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="content">
        <% if (HouseInfo != null) { %>
            <h2><%= HouseInfo.requesttype == 1 ? "[求租]" : "[求购]" %> <%= HttpUtility.HtmlEncode(HouseInfo.title) %></h2>
            <table id="request">
                <tr><th>区域</th><td><%= HttpUtility.HtmlEncode(HouseInfo.areaname) %></td><th>类型</th><td><%= HttpUtility.HtmlEncode(HouseInfo.houseclass) %></td></tr>
                <tr><th>地段</th><td><%= HttpUtility.HtmlEncode(HouseInfo.address) %></td><th><%= HouseInfo.requesttype == 1 ? "租金" : "售价" %></th><td><%= HouseInfo.requesttype == 1 ? (HouseInfo.rentmoney == 0 ? "面议" : HouseInfo.rentmoney + "元/月") : (HouseInfo.sellmoney == 0 ? "面议" : HouseInfo.sellmoney + "万元") %></td></tr>
                <tr><th>发布时间</th><td><%= HouseInfo.datecreated.ToString("yyyy-MM-dd") %></td><th>有效期至</th><td><%= HouseInfo.dateend.ToString("yyyy-MM-dd") %></td></tr>
                <tr><th>联系人</th><td><%= HttpUtility.HtmlEncode(HouseInfo.linkman) %></td><th>电话</th><td><%= HttpUtility.HtmlEncode(HouseInfo.linktel) %></td></tr>
            </table>
            <h3>详细说明</h3>
            <div id="detail"><%= HouseInfo.detail %></div>
            <% if (MemberInfo != null) { %><p id="owner">发布会员: <%= HttpUtility.HtmlEncode(MemberInfo.username) %> <%= HttpUtility.HtmlEncode(MemberInfo.realname) %></p><% } %>
        <% } else { %>
            <p id="notfound">此房源信息不存在，可能被删除了！</p>
        <% } %>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
