<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="brokeradd.aspx.cs" Inherits="BraleBex.Web.backend.brokeradd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>添加房产中介</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>添加房产中介 <a href="brokerlist.aspx">返回列表</a></h3>
        <table cellpadding="3">
            <tr><td>用户名：</td><td><asp:TextBox ID="txtusername" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtusername" ErrorMessage="请填写用户名" Display="Dynamic" /></td></tr>
            <tr><td>密码：</td><td><asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtpassword" ErrorMessage="请填写密码" Display="Dynamic" /></td></tr>
            <tr><td>邮箱：</td><td><asp:TextBox ID="txtemail" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtemail" ErrorMessage="请填写邮箱" Display="Dynamic" /></td></tr>
            <tr><td>联系人：</td><td><asp:TextBox ID="txtrealname" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtrealname" ErrorMessage="请填写联系人" Display="Dynamic" /></td></tr>
            <tr><td>网店域名字符：</td><td><asp:TextBox ID="txtdomainchar" runat="server" /></td></tr>
            <tr><td>中介名称：</td><td><asp:TextBox ID="txtbrokername" runat="server" /></td></tr>
            <tr><td>地址：</td><td><asp:TextBox ID="txtaddress" runat="server" Columns="40" /></td></tr>
            <tr><td>QQ：</td><td><asp:TextBox ID="txtqq" runat="server" /></td></tr>
            <tr><td>服务期：</td><td><asp:TextBox ID="txtperioddate" runat="server" Columns="4" Text="12" /> 个月 <asp:RequiredFieldValidator ID="rfvperioddate" runat="server" ControlToValidate="txtperioddate" ErrorMessage="请填写服务期" Display="Dynamic" /> <asp:CompareValidator ID="cvperioddate" runat="server" ControlToValidate="txtperioddate" Operator="DataTypeCheck" Type="Integer" ErrorMessage="服务期须为整数" Display="Dynamic" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="添加" OnClick="btnSave_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
