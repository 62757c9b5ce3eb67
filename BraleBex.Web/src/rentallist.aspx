<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="rentallist.aspx.cs" Inherits="BraleBex.Web.rentallist" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/leftbox.ascx" TagName="leftbox" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>出租房源 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:leftbox ID="leftbox1" runat="server" />
        <div id="content">
            <h2>出租房源</h2>
            <div id="filters">
                <p>区域: <a href="rentallist.aspx">不限</a> <%= OutputAreaListHtml() %></p>
                <p>租金: <a href="rentallist.aspx">不限</a> <%= OutputPriceRankHtml() %></p>
                <p>户型: <a href="rentallist.aspx">不限</a> <%= OutputRoomCountHtml() %></p>
                <p>类型: <a href="rentallist.aspx">不限</a> <%= OutputHouseClassHtml() %></p>
                <p>来源: <a href="rentallist.aspx">不限</a> <a href="rentallist.aspx?agent=1">中介</a> <a href="rentallist.aspx?agent=0">个人</a></p>
            </div>
            <table id="houselist">
                <tr><th>标题</th><th>区域</th><th>类型</th><th>户型</th><th>面积</th><th>租金</th><th>来源</th><th>更新时间</th></tr>
                <asp:Repeater ID="rptList" runat="server">
                    <ItemTemplate>
                        <tr>
                            <td><a href="<%# Eval("viewurl") %>" target="_blank"><%# HttpUtility.HtmlEncode(Eval("title")) %></a> <%# (bool)Eval("isphoto") ? "[图]" : "" %></td>
                            <td><%# HttpUtility.HtmlEncode(Eval("areaname")) %> <%# HttpUtility.HtmlEncode(Eval("zone")) %></td>
                            <td><%# HttpUtility.HtmlEncode(Eval("houseclass")) %></td>
                            <td><%# Eval("roomtypedesc") %></td>
                            <td><%# Eval("buildingarea") %>㎡</td>
                            <td><%# Convert.ToInt32(Eval("rentmoney")) == 0 ? "面议" : Eval("rentmoney") + "元/月" %></td>
                            <td><%# (bool)Eval("isagent") ? "中介" : "个人" %></td>
                            <td><%# Eval("dateupdated", "{0:yyyy-MM-dd}") %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
            <div class="pager"><asp:Literal ID="ltlPager" runat="server" /></div>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
