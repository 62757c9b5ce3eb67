<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="newhouselist.aspx.cs" Inherits="BraleBex.Web.backend.newhouselist" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>新楼盘管理</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>新楼盘管理 <a href="newhouseedit.aspx?action=add">添加新楼盘</a></h3>
        <div>
            楼盘名称：<asp:TextBox ID="txtSearchKeyword" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
        </div>
        <asp:DataGrid ID="dgNewHouseList" runat="server" AutoGenerateColumns="false" DataKeyField="hid" CellPadding="3"
            OnItemCommand="dgNewHouseList_ItemCommand" OnItemCreated="dgNewHouseList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="hid" HeaderText="编号" />
                <asp:TemplateColumn HeaderText="楼盘名称">
                    <ItemTemplate><a href='/newhouse/view.aspx?hid=<%# Eval("hid") %>' target="_blank"><%# Eval("housename") %></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="areaname" HeaderText="区域" />
                <asp:BoundColumn DataField="averageprice" HeaderText="均价" />
                <asp:BoundColumn DataField="views" HeaderText="浏览" />
                <asp:TemplateColumn HeaderText="推荐">
                    <ItemTemplate><%# (bool)Eval("iscommended") ? "已推荐" : "未推荐" %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="dateupdated" HeaderText="更新时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><a href='newhouseedit.aspx?action=edit&amp;hid=<%# Eval("hid") %>'>编辑</a> <a href='newhousephotolist.aspx?hid=<%# Eval("hid") %>'>图片</a> <asp:LinkButton ID="lnkCheck" runat="server" CommandArgument="CheckInfo" Text="推荐" /> <asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
    </form>
</body>
</html>
