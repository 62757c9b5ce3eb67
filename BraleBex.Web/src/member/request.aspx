<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="request.aspx.cs" Inherits="BraleBex.Web.member.request" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>我的求租求购 - BraleBex 房产信息网</title>
    <script type="text/javascript">
        function CheckDeleteHandle(btn) { return confirm('确定要删除选中的信息吗？'); }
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
            <h2>我的求租求购</h2>
            <div id="tabs">
                <asp:PlaceHolder ID="phHouseTabHiring" runat="server"><b>求租信息</b> | <a href="request.aspx?t=buy">求购信息</a></asp:PlaceHolder>
                <asp:PlaceHolder ID="phHouseTabBuy" runat="server"><a href="request.aspx?t=hiring">求租信息</a> | <b>求购信息</b></asp:PlaceHolder>
            </div>
            <table>
                <tr><th><input type="checkbox" id="Checkbox1" runat="server" onclick="SelectAll(this);" /></th><th>标题</th><th>区域</th><th>物业类型</th><th>价格</th><th>发布时间</th><th>有效期至</th><th>操作</th></tr>
                <asp:Repeater ID="rptRequestList" runat="server">
                    <ItemTemplate>
                        <tr>
                            <td><asp:CheckBox ID="chkSelectItem" runat="server" /><asp:TextBox ID="txtSelectItemValue" runat="server" Text='<%# Eval("hid") %>' style="display:none" /></td>
                            <td><a href="<%# Eval("viewurl") %>" target="_blank"><%# Eval("title") %></a></td>
                            <td><%# Eval("areaname") %></td>
                            <td><%# Eval("houseclass") %></td>
                            <td><%# (int)Eval("requesttype") == 1 ? Eval("rentmoney") + "元/月" : Eval("sellmoney") + "万元" %></td>
                            <td><%# Eval("datecreated", "{0:yyyy-MM-dd}") %></td>
                            <td><%# Eval("dateend", "{0:yyyy-MM-dd}") %></td>
                            <td><a href="<%# GetEditLink(Eval("hid")) %>">修改</a></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
            <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
            <p><asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" /></p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
