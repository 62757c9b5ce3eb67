<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="memberlist.aspx.cs" Inherits="BraleBex.Web.backend.memberlist" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>会员管理</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>会员管理</h3>
        <div>
            用户名：<asp:TextBox ID="txtSearchKeyword" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
        </div>
        <asp:DataGrid ID="dgMemberList" runat="server" AutoGenerateColumns="false" DataKeyField="uid" CellPadding="3"
            OnItemCommand="dgMemberList_ItemCommand" OnItemCreated="dgMemberList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="uid" HeaderText="编号" />
                <asp:BoundColumn DataField="username" HeaderText="用户名" />
                <asp:TemplateColumn HeaderText="类型">
                    <ItemTemplate><%# TransferUserTypeDesc(Eval("usertype").ToString()) %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="realname" HeaderText="姓名" />
                <asp:BoundColumn DataField="email" HeaderText="邮箱" />
                <asp:BoundColumn DataField="tel" HeaderText="电话" />
                <asp:BoundColumn DataField="datecreated" HeaderText="注册时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateColumn HeaderText="状态">
                    <ItemTemplate><%# (bool)Eval("ischecked") ? "正常" : "已禁用" %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="lnkCheck" runat="server" CommandArgument="CheckInfo" Text='<%# (bool)Eval("ischecked") ? "禁用" : "启用" %>' /> <asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
    </form>
</body>
</html>
