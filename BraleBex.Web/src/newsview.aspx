<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="newsview.aspx.cs" Inherits="BraleBex.Web.newsview" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= HttpUtility.HtmlEncode(ArticleInfo.title) %> - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="content">
            <h2><%= HttpUtility.HtmlEncode(string.IsNullOrEmpty(ArticleInfo.fulltitle) ? ArticleInfo.title : ArticleInfo.fulltitle) %></h2>
            <p class="info">作者: <%= HttpUtility.HtmlEncode(ArticleInfo.author) %> 来源: <%= HttpUtility.HtmlEncode(ArticleInfo.copyfrom) %> 发布时间: <%= ArticleInfo.createtime.ToString("yyyy-MM-dd HH:mm") %> 点击: <span id="hits"><%= ArticleInfo.hits %></span></p>
            <% if (!string.IsNullOrEmpty(ArticleInfo.summary)) { %><p class="summary"><%= HttpUtility.HtmlEncode(ArticleInfo.summary) %></p><% } %>
            <div id="articlecontent"><%= ArticleInfo.content %></div>
            <% if (!string.IsNullOrEmpty(ArticleInfo.tags)) { %><p>标签: <%= HttpUtility.HtmlEncode(ArticleInfo.tags) %></p><% } %>
            <p><a href="newslist.aspx?cid=<%= ArticleInfo.cid %>">返回列表</a></p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
