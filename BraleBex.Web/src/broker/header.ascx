<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="header.ascx.cs" Inherits="BraleBex.Web.broker.header" %>
<div id="brokerheader">
    <% if (BrokerInfo.topad != "") { %><img src="<%= BrokerInfo.topad %>" alt="" /><% } %>
    <h1><% if (BrokerInfo.logo != "") { %><img src="<%= BrokerInfo.logo %>" alt="" /><% } %><%= BrokerInfo.brokername %></h1>
    <p>网店访问量：<%= BrokerInfo.views %></p>
    <div id="brokernav">
        <a href="/broker/?uid=<%= BrokerInfo.uid %>">网店首页</a> | <a href="about.aspx?uid=<%= BrokerInfo.uid %>">公司简介</a> | <a href="rental.aspx?uid=<%= BrokerInfo.uid %>">出租房源</a> | <a href="sell.aspx?uid=<%= BrokerInfo.uid %>">出售房源</a> | <a href="job.aspx?uid=<%= BrokerInfo.uid %>">招聘信息</a> | <a href="contact.aspx?uid=<%= BrokerInfo.uid %>">联系我们</a> | <a href="/">网站首页</a>
    </div>
</div>
