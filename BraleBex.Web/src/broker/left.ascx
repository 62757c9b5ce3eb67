<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="left.ascx.cs" Inherits="BraleBex.Web.broker.left" %>
<div id="brokerleft">
    <img src="<%= BrokerInfo.includepicview %>" alt="<%= BrokerInfo.brokername %>" width="180" />
    <h3><%= BrokerInfo.brokername %></h3>
    <p>地址：<%= BrokerInfo.address %><br />电话：<%= BrokerInfo.tel %><br />QQ：<%= BrokerInfo.qq %><br />邮箱：<%= BrokerInfo.email %><br />出售：<%= BrokerInfo.sellcount %> 套 出租：<%= BrokerInfo.rentalcount %> 套</p>
    <h3>公告</h3>
    <p><%= BrokerInfo.announcement %></p>
</div>
