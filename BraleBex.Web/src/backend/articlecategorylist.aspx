<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="articlecategorylist.aspx.cs" Inherits="BraleBex.Web.backend.articlecategorylist" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>文章分类管理</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>文章分类管理</h3>
        <asp:DataGrid ID="dgArticleCategoryList" runat="server" AutoGenerateColumns="false" DataKeyField="cid" ShowFooter="true" CellPadding="3"
            OnEditCommand="dgArticleCategoryList_EditCommand" OnCancelCommand="dgArticleCategoryList_CancelCommand" OnUpdateCommand="dgArticleCategoryList_UpdateCommand"
            OnItemCommand="dgArticleCategoryList_ItemCommand" OnItemCreated="dgArticleCategoryList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="cid" HeaderText="编号" ReadOnly="true" />
                <asp:TemplateColumn HeaderText="分类名称">
                    <ItemTemplate><a href='/newslist.aspx?cid=<%# Eval("cid") %>' target="_blank"><%# Eval("categoryname") %></a></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txteditname" runat="server" Text='<%# Eval("categoryname") %>' /></EditItemTemplate>
                    <FooterTemplate><asp:TextBox ID="txtaddname" runat="server" /></FooterTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="上级分类">
                    <ItemTemplate><%# GetCategoryNameById(Convert.ToInt32(Eval("parentid"))) %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlParentCategorys" runat="server" /></EditItemTemplate>
                    <FooterTemplate><asp:DropDownList ID="ddlNewParentCategorys" runat="server" /></FooterTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="简称">
                    <ItemTemplate><%# Eval("shortname") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txteditshortname" runat="server" Columns="8" Text='<%# Eval("shortname") %>' /></EditItemTemplate>
                    <FooterTemplate><asp:TextBox ID="txtaddshortname" runat="server" Columns="8" /></FooterTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="排序">
                    <ItemTemplate><%# Eval("orderno") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txteditorderno" runat="server" Columns="4" Text='<%# Eval("orderno") %>' /></EditItemTemplate>
                    <FooterTemplate><asp:TextBox ID="txtaddorderno" runat="server" Columns="4" Text="0" /></FooterTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="编辑" /> <asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                    <EditItemTemplate><asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate>
                    <FooterTemplate><asp:Button ID="btnAdd" runat="server" CommandArgument="AddInfo" Text="添加分类" /></FooterTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        <h3>文章转移</h3>
        将 <asp:DropDownList ID="ddlSourceCategorys" runat="server" /> 的文章转移到 <asp:DropDownList ID="ddlTargetCategorys" runat="server" />
        <asp:Button ID="btnMove" runat="server" Text="转移" OnClick="btnMove_Click" />
    </form>
</body>
</html>
