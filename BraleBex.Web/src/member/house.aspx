<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="house.aspx.cs" Inherits="BraleBex.Web.member.house" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>我的房源 - BraleBex 房产信息网</title>
    <script type="text/javascript">
        function CheckDeleteHandle(btn) { return confirm('确定要删除选中的房源吗？'); }
        function SelectAll(chk) {
            var inputs = document.getElementsByTagName('input');
            for (var i = 0; i < inputs.length; i++)
                if (inputs[i].type == 'checkbox' && inputs[i].id.indexOf('chkSelectItem') >= 0) inputs[i].checked = chk.checked;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>我的房源</h2>
            <div id="tabs">
                <asp:PlaceHolder ID="phHouseTabAll" runat="server"><b>全部房源</b> | <a href="house.aspx?t=rental">出租房源</a> | <a href="house.aspx?t=sell">出售房源</a></asp:PlaceHolder>
                <asp:PlaceHolder ID="phHouseTabRental" runat="server"><a href="house.aspx">全部房源</a> | <b>出租房源</b> | <a href="house.aspx?t=sell">出售房源</a></asp:PlaceHolder>
                <asp:PlaceHolder ID="phHouseTabSell" runat="server"><a href="house.aspx">全部房源</a> | <a href="house.aspx?t=rental">出租房源</a> | <b>出售房源</b></asp:PlaceHolder>
            </div>
            <table>
                <tr><th><input type="checkbox" onclick="SelectAll(this);" /></th><th>标题</th><th>类型</th><th>区域</th><th>户型</th><th>价格</th><th>更新时间</th><th>推荐</th><th>操作</th></tr>
                <asp:Repeater ID="rptHouseList" runat="server" OnItemCreated="rptHouseList_ItemCreated">
                    <ItemTemplate>
                        <tr>
                            <td><asp:CheckBox ID="chkSelectItem" runat="server" /><asp:TextBox ID="txtSelectItemValue" runat="server" Text='<%# Eval("hid") %>' style="display:none" /></td>
                            <td><a href="<%# Eval("viewurl") %>" target="_blank"><%# Eval("title") %></a></td>
                            <td><%# (int)Eval("sourcetype") == 1 ? "出租" : "出售" %></td>
                            <td><%# Eval("areaname") %> <%# Eval("zone") %></td>
                            <td><%# Eval("roomcount") %>室<%# Eval("hallcount") %>厅</td>
                            <td><%# (int)Eval("sourcetype") == 1 ? Eval("rentmoney") + "元/月" : Eval("sellmoney", "{0:0.##}") + "万元" %></td>
                            <td><%# Eval("dateupdated", "{0:yyyy-MM-dd HH:mm}") %></td>
                            <td><%# (bool)Eval("iscommend") ? "是" : "" %></td>
                            <td><a href="<%# GetEditLink((int)Eval("hid"), (int)Eval("sourcetype")) %>">修改</a></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
            <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
            <p>
                <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />
                <asp:Button ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
                <asp:Button ID="btnCommend" runat="server" Text="推荐" OnClick="btnCommend_Click" Visible="false" />
                <asp:Button ID="btnCancelCommend" runat="server" Text="取消推荐" OnClick="btnCancelCommend_Click" Visible="false" />
            </p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
