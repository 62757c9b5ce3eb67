<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="agentlist.aspx.cs" Inherits="BraleBex.Web.backend.agentlist" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>经纪人管理</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>经纪人管理</h3>
        <asp:DataGrid ID="dgAgentList" runat="server" AutoGenerateColumns="false" DataKeyField="uid" CellPadding="3"
            OnItemCommand="dgAgentList_ItemCommand" OnItemCreated="dgAgentList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="uid" HeaderText="编号" />
                <asp:TemplateColumn HeaderText="姓名">
                    <ItemTemplate><a href='/agent/?uid=<%# Eval("uid") %>' target="_blank"><%# Eval("realname") %></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="companyname" HeaderText="公司" />
                <asp:BoundColumn DataField="tel" HeaderText="电话" />
                <asp:BoundColumn DataField="areaname" HeaderText="区域" />
                <asp:BoundColumn DataField="rentalcount" HeaderText="出租" />
                <asp:BoundColumn DataField="sellcount" HeaderText="出售" />
                <asp:TemplateColumn HeaderText="认证">
                    <ItemTemplate><%# (bool)Eval("isauthenticated") ? "已认证" : "未认证" %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="lnkAuthenticate" runat="server" CommandArgument="AuthenticatedInfo" Text='<%# (bool)Eval("isauthenticated") ? "取消认证" : "认证" %>' /> <asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
    </form>
</body>
</html>
