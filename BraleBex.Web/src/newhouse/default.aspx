<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="BraleBex.Web.newhouse._default" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/leftbox.ascx" TagName="leftbox" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>新楼盘 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:leftbox ID="leftbox1" runat="server" />
        <div id="content">
            <h2>新楼盘</h2>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <div class="newhouse">
                        <h3><a href="view.aspx?hid=<%# Eval("hid") %>"><%# Eval("housename") %></a></h3>
                        <p>区域：<%# Eval("areaname") %> 地址：<%# Eval("address") %><br />起价：<%# Eval("minprice") %>元/㎡ 均价：<%# Eval("averageprice") %>元/㎡ 开盘时间：<%# Eval("opentime") %><br />电话：<%# Eval("tel") %> 浏览：<%# Eval("views") %> 次</p>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <div class="pager"><asp:Literal ID="ltlPager" runat="server" /></div>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
