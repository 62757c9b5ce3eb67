<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="sitefooter.ascx.cs" Inherits="BraleBex.Web.sitefooter" %>
<div id="footer">
    <a href="/about/about.aspx">关于我们</a> | <a href="/about/adservices.aspx">广告服务</a> | <a href="/about/announce.aspx">免责声明</a> | <a href="/about/contact.aspx">联系我们</a> | <a href="/about/feedback.aspx">意见反馈</a> | <a href="/about/friendlink.aspx">友情链接</a> <%= BackendLinkStr %>
    <p>Copyright &copy; BraleBex 房产信息网</p>
</div>
