<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="agent.aspx.cs" Inherits="BraleBex.Web.member.agent" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>经纪人店铺设置 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>经纪人店铺设置</h2>
            <table>
                <tr><td>用户名：</td><td><asp:Label ID="lblusername" runat="server" /></td></tr>
                <tr><td>真实姓名：</td><td><asp:TextBox ID="txtrealname" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvforrealname" runat="server" ControlToValidate="txtrealname" ErrorMessage="请填写真实姓名" Display="Dynamic" /></td></tr>
                <tr><td>联系电话：</td><td><asp:TextBox ID="txttel" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvfortel" runat="server" ControlToValidate="txttel" ErrorMessage="请填写联系电话" Display="Dynamic" /></td></tr>
                <tr><td>电子邮件：</td><td><asp:TextBox ID="txtemail" runat="server" Columns="30" /></td></tr>
                <tr><td>QQ：</td><td><asp:TextBox ID="txtqq" runat="server" /></td></tr>
                <tr><td>MSN：</td><td><asp:TextBox ID="txtmsn" runat="server" Columns="30" /></td></tr>
                <tr><td>所属公司：</td><td><asp:TextBox ID="txtcompanyname" runat="server" Columns="30" /></td></tr>
                <tr><td>服务区域：</td><td><asp:DropDownList ID="ddlarea" runat="server" DataTextField="name" DataValueField="aid" /></td></tr>
                <tr><td>个人签名：</td><td><asp:TextBox ID="txtsignature" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></td></tr>
                <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
            </table>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
