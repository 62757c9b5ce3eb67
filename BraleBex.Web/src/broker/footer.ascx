<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="footer.ascx.cs" Inherits="BraleBex.Web.broker.footer" %>
<div id="brokerfooter">
    <a href="/broker/?uid=<%= Uid %>">网店首页</a> | <a href="contact.aspx?uid=<%= Uid %>">联系我们</a> | <a href="/">BraleBex 房产信息网</a>
</div>
