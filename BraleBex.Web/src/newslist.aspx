<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="newslist.aspx.cs" Inherits="BraleBex.Web.newslist" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>房产资讯 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="content">
            <h2>房产资讯</h2>
            <ul id="categorynav"><asp:Literal ID="ltlCategoryNavList" runat="server" /></ul>
            <ul id="articlelist">
                <asp:Repeater ID="rptArticleList" runat="server">
                    <ItemTemplate>
                        <li><a href="newsview.aspx?aid=<%# Eval("aid") %>" target="_blank"><%# HttpUtility.HtmlEncode(Eval("title")) %></a> <span><%# Eval("createtime", "{0:yyyy-MM-dd}") %> 点击 <%# Eval("hits") %></span><%# (bool)Eval("isincludepic") ? " [图]" : "" %></li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
            <div class="pager"><asp:Literal ID="ltlPager" runat="server" /></div>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
