<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="agentlist.aspx.cs" Inherits="BraleBex.Web.agentlist" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>经纪人 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="left">
            <h3>购房指南</h3>
            <ul>
                <asp:Repeater ID="rptBuyArticleList" runat="server">
                    <ItemTemplate><li><a href="/newsview.aspx?aid=<%# Eval("aid") %>" target="_blank"><%# HttpUtility.HtmlEncode(Eval("title")) %></a></li></ItemTemplate>
                </asp:Repeater>
            </ul>
            <h3>租房指南</h3>
            <ul>
                <asp:Repeater ID="rptRentalArticleList" runat="server">
                    <ItemTemplate><li><a href="/newsview.aspx?aid=<%# Eval("aid") %>" target="_blank"><%# HttpUtility.HtmlEncode(Eval("title")) %></a></li></ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
        <div id="content">
            <h2>经纪人</h2>
            <asp:Repeater ID="rptAgentList" runat="server">
                <ItemTemplate>
                    <div class="agent">
                        <a href="/agent/?uid=<%# Eval("uid") %>" target="_blank"><img src="/avatar/<%# GetMemberAvatar((int)Eval("uid")) %>" width="80" height="80" alt="" /></a>
                        <p><a href="/agent/?uid=<%# Eval("uid") %>" target="_blank"><%# HttpUtility.HtmlEncode(Eval("realname")) %></a><%# (bool)Eval("isauthenticated") ? " [已认证]" : "" %> <%# HttpUtility.HtmlEncode(Eval("companyname")) %></p>
                        <p>电话: <%# HttpUtility.HtmlEncode(Eval("tel")) %> 区域: <%# HttpUtility.HtmlEncode(Eval("areaname")) %> 出售 <%# Eval("sellcount") %> 套 出租 <%# Eval("rentalcount") %> 套 浏览 <%# Eval("views") %></p>
                        <ul><%# GetLatestHouseList((int)Eval("uid")) %></ul>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <div class="pager"><asp:Literal ID="ltlPager" runat="server" /></div>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
