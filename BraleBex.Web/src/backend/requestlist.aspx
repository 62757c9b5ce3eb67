<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="requestlist.aspx.cs" Inherits="BraleBex.Web.backend.requestlist" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>求租求购管理</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>求租求购管理</h3>
        <asp:DataGrid ID="dgRequestList" runat="server" AutoGenerateColumns="false" DataKeyField="hid" CellPadding="3"
            OnItemCommand="dgRequestList_ItemCommand" OnItemCreated="dgRequestList_ItemCreated">
            <Columns>
                <asp:BoundColumn DataField="hid" HeaderText="编号" />
                <asp:TemplateColumn HeaderText="标题">
                    <ItemTemplate><a href='<%# Eval("viewurl") %>' target="_blank"><%# Eval("title") %></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="类别">
                    <ItemTemplate><%# Convert.ToInt32(Eval("requesttype")) == 1 ? "求租" : "求购" %></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="areaname" HeaderText="区域" />
                <asp:BoundColumn DataField="linkman" HeaderText="联系人" />
                <asp:BoundColumn DataField="linktel" HeaderText="电话" />
                <asp:BoundColumn DataField="datecreated" HeaderText="发布时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
        <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
    </form>
</body>
</html>
