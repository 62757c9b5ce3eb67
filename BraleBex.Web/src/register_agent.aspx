<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="register_agent.aspx.cs" Inherits="BraleBex.Web.register_agent" %>
<%@ Register Src="siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>经纪人注册 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="content">
            <h2>经纪人注册</h2>
            <table>
                <tr><td>用户名：</td><td><asp:TextBox ID="txtusername" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtusername" ErrorMessage="请填写用户名" Display="Dynamic" /></td></tr>
                <tr><td>电子邮件：</td><td><asp:TextBox ID="txtemail" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtemail" ErrorMessage="请填写电子邮件" Display="Dynamic" /></td></tr>
                <tr><td>密码：</td><td><asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtpassword" ErrorMessage="请填写密码" Display="Dynamic" /></td></tr>
                <tr><td>确认密码：</td><td><asp:TextBox ID="txtrepassword" runat="server" TextMode="Password" /><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtrepassword" ErrorMessage="请再次填写密码" Display="Dynamic" /></td></tr>
                <tr><td></td><td><asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtrepassword" ControlToCompare="txtpassword" ErrorMessage="两次输入的密码不相同" Display="Dynamic" /></td></tr>
                <tr><td>真实姓名：</td><td><asp:TextBox ID="txtrealname" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtrealname" ErrorMessage="请填写真实姓名" Display="Dynamic" /></td></tr>
                <tr><td>所属公司：</td><td><asp:TextBox ID="txtcompanyname" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txtcompanyname" ErrorMessage="请填写所属公司" Display="Dynamic" /></td></tr>
                <tr><td>公司地址：</td><td><asp:TextBox ID="txtcompanyaddress" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="txtcompanyaddress" ErrorMessage="请填写公司地址" Display="Dynamic" /></td></tr>
                <tr><td>公司电话：</td><td><asp:TextBox ID="txtcompanytel" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="txtcompanytel" ErrorMessage="请填写公司电话" Display="Dynamic" /></td></tr>
                <tr><td></td><td><asp:Button ID="btnRegister" runat="server" Text="注册经纪人" OnClick="btnRegister_Click" /></td></tr>
            </table>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
