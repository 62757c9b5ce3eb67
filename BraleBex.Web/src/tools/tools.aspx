<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="tools.aspx.cs" Inherits="BraleBex.Web.tools._default" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= ToolTitle %> - 房产工具 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="left">
            <h3>房产工具</h3>
            <ul>
                <li><a href="tools.aspx?t=dk">贷款计算器</a></li>
                <li><a href="tools.aspx?t=gfnlpg">购房能力评估计算器</a></li>
                <li><a href="tools.aspx?t=grzfgjjdk">个人住房公积金贷款计算器</a></li>
                <li><a href="tools.aspx?t=sf">税费计算器</a></li>
                <li><a href="tools.aspx?t=tqhk">提前还款计算器</a></li>
            </ul>
        </div>
        <div id="content">
            <h2><%= ToolTitle %></h2>
            <asp:PlaceHolder ID="phdk" runat="server"><div id="tool_dk"><h3>贷款计算器</h3></div></asp:PlaceHolder>
            <asp:PlaceHolder ID="phgfnlpg" runat="server"><div id="tool_gfnlpg"><h3>购房能力评估计算器</h3></div></asp:PlaceHolder>
            <asp:PlaceHolder ID="phgrzfgjjdk" runat="server"><div id="tool_grzfgjjdk"><h3>个人住房公积金贷款计算器</h3></div></asp:PlaceHolder>
            <asp:PlaceHolder ID="phsf" runat="server"><div id="tool_sf"><h3>税费计算器</h3></div></asp:PlaceHolder>
            <asp:PlaceHolder ID="phtqhk" runat="server"><div id="tool_tqhk"><h3>提前还款计算器</h3></div></asp:PlaceHolder>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
