<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="brokerlist.aspx.cs" Inherits="BraleBex.Web.backend.brokerlist" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>房产中介管理</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>房产中介管理 <a href="brokeradd.aspx">添加房产中介</a></h3>
        <asp:DataGrid ID="dgBrokerList" runat="server" AutoGenerateColumns="false" DataKeyField="uid" CellPadding="3"
            OnItemCommand="dgBrokerList_ItemCommand" OnItemCreated="dgBrokerList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="uid" HeaderText="编号" />
                <asp:TemplateColumn HeaderText="中介名称">
                    <ItemTemplate><a href='/broker/?uid=<%# Eval("uid") %>' target="_blank"><%# Eval("brokername") %></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="domainchar" HeaderText="域名字符" />
                <asp:BoundColumn DataField="tel" HeaderText="电话" />
                <asp:BoundColumn DataField="rentalcount" HeaderText="出租" />
                <asp:BoundColumn DataField="sellcount" HeaderText="出售" />
                <asp:BoundColumn DataField="perioddate" HeaderText="服务到期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateColumn HeaderText="状态">
                    <ItemTemplate><%# (bool)Eval("ischecked") ? "正常" : "已禁用" %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><a href='brokeredit.aspx?uid=<%# Eval("uid") %>'>编辑</a> <asp:LinkButton ID="lnkCheck" runat="server" CommandArgument="CheckInfo" Text='<%# (bool)Eval("ischecked") ? "禁用" : "启用" %>' /> <asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
    </form>
</body>
</html>
