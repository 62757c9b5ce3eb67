<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="userlist.aspx.cs" Inherits="BraleBex.Web.backend.userlist" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理员</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>管理员 <a href="useredit.aspx?action=add">添加管理员</a></h3>
        <asp:DataGrid ID="dgUserList" runat="server" AutoGenerateColumns="false" DataKeyField="uid" CellPadding="3"
            OnItemCommand="dgUserList_ItemCommand" OnItemCreated="dgUserList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="uid" HeaderText="编号" />
                <asp:BoundColumn DataField="username" HeaderText="用户名" />
                <asp:BoundColumn DataField="email" HeaderText="邮箱" />
                <asp:BoundColumn DataField="lastvisit" HeaderText="最后登录" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundColumn DataField="visittimes" HeaderText="登录次数" />
                <asp:TemplateColumn HeaderText="状态">
                    <ItemTemplate><%# (bool)Eval("ischecked") ? "正常" : "已禁用" %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><a href='useredit.aspx?action=edit&amp;uid=<%# Eval("uid") %>'>编辑</a> <asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
    </form>
</body>
</html>
