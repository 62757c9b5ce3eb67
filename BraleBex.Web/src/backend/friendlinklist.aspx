<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="friendlinklist.aspx.cs" Inherits="BraleBex.Web.backend.friendlinklist" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>友情链接</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>友情链接 <a href="friendlinkedit.aspx?action=add">添加友情链接</a></h3>
        <asp:DataGrid ID="dgFriendLinkList" runat="server" AutoGenerateColumns="false" DataKeyField="linkid" CellPadding="3"
            OnItemCommand="dgFriendLinkList_ItemCommand" OnItemCreated="dgFriendLinkList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="linkid" HeaderText="编号" />
                <asp:TemplateColumn HeaderText="网站名称">
                    <ItemTemplate><a href='<%# Eval("linkurl") %>' target="_blank"><%# Eval("sitename") %></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="orderno" HeaderText="排序" />
                <asp:TemplateColumn HeaderText="状态">
                    <ItemTemplate><%# Convert.ToBoolean(Eval("ischecked")) ? "显示" : "隐藏" %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><a href='friendlinkedit.aspx?action=edit&amp;linkid=<%# Eval("linkid") %>'>编辑</a> <asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
    </form>
</body>
</html>
