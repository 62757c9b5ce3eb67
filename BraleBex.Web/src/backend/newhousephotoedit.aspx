<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="newhousephotoedit.aspx.cs" Inherits="BraleBex.Web.backend.newhousephotoedit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>新楼盘图片</title>
</head>
<body>
    <form id="Form1" runat="server" enctype="multipart/form-data">
        <h3>新楼盘图片 <a href="newhouselist.aspx">返回列表</a></h3>
        <table cellpadding="3">
            <tr><td>图片：</td><td><asp:FileUpload ID="fuhousephoto" runat="server" /></td></tr>
            <tr><td>类型：</td><td><asp:RadioButtonList ID="rblphototype" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1" Selected="True">实景图</asp:ListItem>
                <asp:ListItem Value="2">效果图</asp:ListItem>
                <asp:ListItem Value="3">位置图</asp:ListItem>
                <asp:ListItem Value="4">配套图</asp:ListItem>
                <asp:ListItem Value="5">样板间图</asp:ListItem>
                <asp:ListItem Value="6">户型图</asp:ListItem>
            </asp:RadioButtonList></td></tr>
            <tr><td>说明：</td><td><asp:TextBox ID="txtphotodesc" runat="server" Columns="40" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
