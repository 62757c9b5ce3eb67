<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="arealist.aspx.cs" Inherits="BraleBex.Web.backend.arealist" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>区域管理</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>区域管理</h3>
        <asp:DataGrid ID="dgAreaList" runat="server" AutoGenerateColumns="false" DataKeyField="aid" ShowFooter="true" CellPadding="3"
            OnEditCommand="dgAreaList_EditCommand" OnCancelCommand="dgAreaList_CancelCommand" OnUpdateCommand="dgAreaList_UpdateCommand"
            OnItemCommand="dgAreaList_ItemCommand" OnItemCreated="dgAreaList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="aid" HeaderText="编号" ReadOnly="true" />
                <asp:TemplateColumn HeaderText="区域名称">
                    <ItemTemplate><%# Eval("name") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txteditname" runat="server" Text='<%# Eval("name") %>' /></EditItemTemplate>
                    <FooterTemplate><asp:TextBox ID="txtaddname" runat="server" /></FooterTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="排序">
                    <ItemTemplate><%# Eval("orderno") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txteditorderno" runat="server" Columns="4" Text='<%# Eval("orderno") %>' /></EditItemTemplate>
                    <FooterTemplate><asp:TextBox ID="txtaddorderno" runat="server" Columns="4" Text="0" /></FooterTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="编辑" /> <asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                    <EditItemTemplate><asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate>
                    <FooterTemplate><asp:Button ID="btnAdd" runat="server" CommandArgument="AddInfo" Text="添加区域" /></FooterTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
    </form>
</body>
</html>
