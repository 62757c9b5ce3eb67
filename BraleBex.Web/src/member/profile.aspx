<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="profile.aspx.cs" Inherits="BraleBex.Web.member.profile" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>个人资料 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>个人资料</h2>
            <table>
                <tr><td>用户名：</td><td><asp:Label ID="lblusername" runat="server" /></td></tr>
                <tr><td>真实姓名：</td><td><asp:TextBox ID="txtrealname" runat="server" /></td></tr>
                <tr><td>联系电话：</td><td><asp:TextBox ID="txttel" runat="server" /></td></tr>
                <tr><td>电子邮件：</td><td><asp:TextBox ID="txtemail" runat="server" Columns="30" /></td></tr>
                <asp:PlaceHolder ID="phAgent" runat="server" Visible="false">
                <tr><td>公司名称：</td><td><asp:TextBox ID="txtcompanyname" runat="server" Columns="30" /></td></tr>
                <tr><td>公司地址：</td><td><asp:TextBox ID="txtcompanyaddress" runat="server" Columns="30" /></td></tr>
                <tr><td>公司电话：</td><td><asp:TextBox ID="txtcompanytel" runat="server" /></td></tr>
                </asp:PlaceHolder>
                <tr><td></td><td><asp:Button ID="btnPost" runat="server" Text="保存" OnClick="btnPost_Click" /></td></tr>
            </table>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
