<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="articlelist.aspx.cs" Inherits="BraleBex.Web.backend.articlelist" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>文章管理</title>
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
        <h3>文章管理</h3>
        <div>
            分类：<asp:DropDownList ID="ddlSearchCategorys" runat="server" />
            标题：<asp:TextBox ID="txtSearchKeyword" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
        </div>
        <asp:DataGrid ID="dgArticleList" runat="server" AutoGenerateColumns="false" DataKeyField="aid" CellPadding="3"
            OnItemCommand="dgArticleList_ItemCommand" OnItemCreated="dgArticleList_ItemCreated">
            <Columns>
                <asp:TemplateColumn HeaderText="选择">
                    <ItemTemplate><asp:CheckBox ID="chkIsSelect" runat="server" /></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="aid" HeaderText="编号" />
                <asp:TemplateColumn HeaderText="标题">
                    <ItemTemplate><a href='/newsview.aspx?aid=<%# Eval("aid") %>' target="_blank"><%# Eval("title") %></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="分类">
                    <ItemTemplate><%# GetCategoryName(Convert.ToInt32(Eval("cid"))) %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="hits" HeaderText="点击" />
                <asp:BoundColumn DataField="createtime" HeaderText="发布时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        <div>
            <asp:CheckBox ID="chkSelectAll" runat="server" Text="全选" />
            <asp:Button ID="btnBatchDelete" runat="server" Text="删除选中" OnClick="btnBatchDelete_Click" />
            转移到 <asp:DropDownList ID="ddlMoveToCategorys" runat="server" />
            <asp:Button ID="btnMoveToNewCategory" runat="server" Text="转移选中" OnClick="btnMoveToNewCategory_Click" />
        </div>
        <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
    </form>
</body>
</html>
