<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="hiringlist.aspx.cs" Inherits="BraleBex.Web.hiringlist" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/leftbox.ascx" TagName="leftbox" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>求租信息 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:leftbox ID="leftbox1" runat="server" />
        <div id="content">
            <h2>求租信息</h2>
            <div id="filters">
                <p>区域: <a href="hiringlist.aspx">不限</a> <%= OutputAreaListHtml() %></p>
                <p>租金: <a href="hiringlist.aspx">不限</a> <%= OutputPriceRankHtml() %></p>
                <p>类型: <a href="hiringlist.aspx">不限</a> <%= OutputHouseClassHtml() %></p>
            </div>
            <table id="requestlist">
                <tr><th>标题</th><th>区域</th><th>类型</th><th>租金</th><th>联系人</th><th>发布时间</th><th>有效期至</th></tr>
                <asp:Repeater ID="rptList" runat="server">
                    <ItemTemplate>
                        <tr>
                            <td><a href="<%# Eval("viewurl") %>" target="_blank"><%# HttpUtility.HtmlEncode(Eval("title")) %></a></td>
                            <td><%# HttpUtility.HtmlEncode(Eval("areaname")) %> <%# HttpUtility.HtmlEncode(Eval("address")) %></td>
                            <td><%# HttpUtility.HtmlEncode(Eval("houseclass")) %></td>
                            <td><%# Convert.ToInt32(Eval("rentmoney")) == 0 ? "面议" : Eval("rentmoney") + "元/月" %></td>
                            <td><%# HttpUtility.HtmlEncode(Eval("linkman")) %></td>
                            <td><%# Eval("datecreated", "{0:yyyy-MM-dd}") %></td>
                            <td><%# Eval("dateend", "{0:yyyy-MM-dd}") %></td>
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
