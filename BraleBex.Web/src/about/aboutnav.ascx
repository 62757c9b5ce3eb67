<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="aboutnav.ascx.cs" Inherits="BraleBex.Web.about.aboutnav" %>
<ul id="aboutnav">
    <li><a href="/about/about.aspx">关于我们</a></li>
    <li><a href="/about/adservices.aspx">广告服务</a></li>
    <li><a href="/about/announce.aspx">免责声明</a></li>
    <li><a href="/about/contact.aspx">联系我们</a></li>
    <li><a href="/about/feedback.aspx">意见反馈</a></li>
    <li><a href="/about/friendlink.aspx">友情链接</a></li>
</ul>
