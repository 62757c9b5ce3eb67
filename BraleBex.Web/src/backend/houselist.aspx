<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="houselist.aspx.cs" Inherits="BraleBex.Web.backend.houselist" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>房源管理</title>
    <script type="text/javascript">
        function SelectAll(box) {
            var inputs = document.getElementsByTagName("input");
            for (var i = 0; i < inputs.length; i++)
                if (inputs[i].type == "checkbox" && inputs[i].id.indexOf("chkIsSelect") >= 0) inputs[i].checked = box.checked;
        }
        function CheckDeleteHandle(btn) {
            var inputs = document.getElementsByTagName("input");
            for (var i = 0; i < inputs.length; i++)
                if (inputs[i].type == "checkbox" && inputs[i].id.indexOf("chkIsSelect") >= 0 && inputs[i].checked)
                    return confirm("提示:删除信息后不可恢复．\r\n确定删除选中的信息？");
            alert("请先选择要删除的信息！");
            return false;
        }
    </script>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>房源管理</h3>
        <asp:DataGrid ID="dgHouseList" runat="server" AutoGenerateColumns="false" DataKeyField="hid" CellPadding="3"
            OnItemCommand="dgHouseList_ItemCommand" OnItemCreated="dgHouseList_ItemCreated">
            <Columns>
                <asp:TemplateColumn HeaderText="选择">
                    <ItemTemplate><asp:CheckBox ID="chkIsSelect" runat="server" /></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="hid" HeaderText="编号" />
                <asp:TemplateColumn HeaderText="标题">
                    <ItemTemplate><a href='<%# Eval("viewurl") %>' target="_blank"><%# Eval("title") %></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="类别">
                    <ItemTemplate><%# Convert.ToInt32(Eval("sourcetype")) == 1 ? "出租" : "出售" %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="areaname" HeaderText="区域" />
                <asp:BoundColumn DataField="linkman" HeaderText="联系人" />
                <asp:BoundColumn DataField="views" HeaderText="浏览" />
                <asp:BoundColumn DataField="dateupdated" HeaderText="更新时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        <div>
            <asp:CheckBox ID="chkSelectAll" runat="server" Text="全选" />
            <asp:Button ID="btnBatchDelete" runat="server" Text="删除选中" OnClick="btnBatchDelete_Click" />
        </div>
        <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
    </form>
</body>
</html>
