<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="helpnav.ascx.cs" Inherits="BraleBex.Web.help.helpnav" %>
<ul id="helpnav">
    <li><a href="/register.aspx">注册会员</a></li>
    <li><a href="/login.aspx">会员登录</a></li>
    <li><a href="/member/">会员中心</a></li>
    <li><a href="/about/contact.aspx">联系我们</a></li>
</ul>
