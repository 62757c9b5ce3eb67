<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="flashlinklist.aspx.cs" Inherits="BraleBex.Web.backend.flashlinklist" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>首页幻灯片</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>首页幻灯片 <a href="flashlinkedit.aspx?action=add">添加幻灯片</a></h3>
        <asp:DataGrid ID="dgFlashLinkList" runat="server" AutoGenerateColumns="false" DataKeyField="linkid" CellPadding="3"
            OnItemCommand="dgFlashLinkList_ItemCommand" OnItemCreated="dgFlashLinkList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="linkid" HeaderText="编号" />
                <asp:TemplateColumn HeaderText="标题">
                    <ItemTemplate><a href='<%# Eval("linkurl") %>' target="_blank"><%# Eval("title") %></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="图片">
                    <ItemTemplate><a href='<%# Eval("includepic") %>' target="_blank"><%# Eval("includepic") %></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="orderno" HeaderText="排序" />
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><a href='flashlinkedit.aspx?action=edit&amp;linkid=<%# Eval("linkid") %>'>编辑</a> <asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="deletelink" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
    </form>
</body>
</html>
