<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="leftbox.ascx.cs" Inherits="BraleBex.Web.leftbox" %>
<div id="leftbox">
    <h3>购房指南 <a href="/newslist.aspx?cid=4">更多</a></h3>
    <ul>
        <asp:Repeater ID="rptBuyArticleList" runat="server"><ItemTemplate><li><a href="/newsview.aspx?aid=<%# Eval("aid") %>"><%# Eval("title") %></a></li></ItemTemplate></asp:Repeater>
    </ul>
    <h3>租房指南 <a href="/newslist.aspx?cid=5">更多</a></h3>
    <ul>
        <asp:Repeater ID="rptRentalArticleList" runat="server"><ItemTemplate><li><a href="/newsview.aspx?aid=<%# Eval("aid") %>"><%# Eval("title") %></a></li></ItemTemplate></asp:Repeater>
    </ul>
</div>
