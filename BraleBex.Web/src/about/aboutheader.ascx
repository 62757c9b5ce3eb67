<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="aboutheader.ascx.cs" Inherits="BraleBex.Web.about.aboutheader" %>
<div id="aboutheader">
    <h1><a href="/">BraleBex 房产信息网</a></h1>
    <a href="/">首页</a> | <a href="/rentallist.aspx">出租</a> | <a href="/selllist.aspx">出售</a> | <a href="/newslist.aspx">资讯</a> | <a href="/member/">会员中心</a>
</div>
