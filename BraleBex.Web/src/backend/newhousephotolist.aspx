<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="newhousephotolist.aspx.cs" Inherits="BraleBex.Web.backend.newhousephotolist" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>新楼盘图片</title>
</head>
<body>
    <form id="Form1" runat="server" enctype="multipart/form-data">
        <h3>新楼盘图片 (楼盘编号 <%= hid %>) <a href="newhouselist.aspx">返回列表</a> <a href="/newhouse/photo.aspx?hid=<%= hid %>" target="_blank">前台查看</a></h3>
        <table cellpadding="3">
            <tr><td>图片：</td><td><asp:FileUpload ID="fuhousephoto" runat="server" /> (jpg、jpeg、png、gif，自动生成 120x90 缩略图)</td></tr>
            <tr><td>类型：</td><td><asp:RadioButtonList ID="rblphototype" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1" Selected="True">实景图</asp:ListItem>
                <asp:ListItem Value="2">效果图</asp:ListItem>
                <asp:ListItem Value="3">位置图</asp:ListItem>
                <asp:ListItem Value="4">配套图</asp:ListItem>
                <asp:ListItem Value="5">样板间图</asp:ListItem>
                <asp:ListItem Value="6">户型图</asp:ListItem>
            </asp:RadioButtonList></td></tr>
            <tr><td>说明：</td><td><asp:TextBox ID="txtphotodesc" runat="server" Columns="40" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="上传" OnClick="btnSave_Click" /></td></tr>
        </table>
        <asp:DataGrid ID="dgPhotoList" runat="server" AutoGenerateColumns="false" DataKeyField="pid" CellPadding="3" OnItemCommand="dgPhotoList_ItemCommand">
            <Columns>
                <asp:BoundColumn DataField="pid" HeaderText="编号" />
                <asp:TemplateColumn HeaderText="图片">
                    <ItemTemplate><a href='<%# Eval("fullpath") %>' target="_blank"><img src='<%# Eval("thumbfullpath") %>' width="120" height="90" alt='<%# Eval("photodesc") %>' /></a></ItemTemplate>
                </asp:TemplateColumn>
                <asp:BoundColumn DataField="phototypeview" HeaderText="类型" />
                <asp:BoundColumn DataField="photodesc" HeaderText="说明" />
                <asp:TemplateColumn HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandArgument="DeleteInfo" Text="删除" OnClientClick="return confirm('提示:删除信息后不可恢复．\r\n确定删除？');" /></ItemTemplate>
                </asp:TemplateColumn>
            </Columns>
        </asp:DataGrid>
    </form>
</body>
</html>
