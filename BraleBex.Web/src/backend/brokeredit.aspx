<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="brokeredit.aspx.cs" Inherits="BraleBex.Web.backend.brokeredit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑房产中介</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>编辑房产中介 <a href="brokerlist.aspx">返回列表</a></h3>
        <table cellpadding="3">
            <tr><td>用户名：</td><td><asp:Label ID="lblusername" runat="server" /></td></tr>
            <tr><td>新密码：</td><td><asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /> (不填则不变)</td></tr>
            <tr><td>联系人：</td><td><asp:TextBox ID="txtrealname" runat="server" /></td></tr>
            <tr><td>邮箱：</td><td><asp:TextBox ID="txtemail" runat="server" /></td></tr>
            <tr><td>电话：</td><td><asp:TextBox ID="txttel" runat="server" /></td></tr>
            <tr><td>QQ：</td><td><asp:TextBox ID="txtqq" runat="server" /></td></tr>
            <tr><td>中介名称：</td><td><asp:TextBox ID="txtbrokername" runat="server" /></td></tr>
            <tr><td>网店域名字符：</td><td><asp:TextBox ID="txtdomainchar" runat="server" /></td></tr>
            <tr><td>地址：</td><td><asp:TextBox ID="txtaddress" runat="server" Columns="40" /></td></tr>
            <tr><td>形象图片：</td><td><asp:TextBox ID="txtincludepicpath" runat="server" Columns="40" /></td></tr>
            <tr><td>顶部横幅：</td><td><asp:TextBox ID="txttopadpath" runat="server" Columns="40" /></td></tr>
            <tr><td>公告：</td><td><asp:TextBox ID="txtannouncement" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
            <tr><td>简介：</td><td><asp:TextBox ID="txtresume" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /></td></tr>
            <tr><td>服务到期：</td><td><asp:Label ID="lblperioddate" runat="server" /> 延长 <asp:TextBox ID="txtperioddate" runat="server" Columns="4" Text="0" /> 个月 <asp:RequiredFieldValidator ID="rfvperioddate" runat="server" ControlToValidate="txtperioddate" ErrorMessage="请填写服务期" Display="Dynamic" /> <asp:CompareValidator ID="cvperioddate" runat="server" ControlToValidate="txtperioddate" Operator="DataTypeCheck" Type="Integer" ErrorMessage="服务期须为整数" Display="Dynamic" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
