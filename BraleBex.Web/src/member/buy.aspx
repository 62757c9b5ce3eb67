<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="buy.aspx.cs" Inherits="BraleBex.Web.member.buy" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发布求购信息 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>发布求购信息</h2>
            <table>
                <tr><td>标题：</td><td><asp:TextBox ID="txttitle" runat="server" Columns="40" MaxLength="50" />
                    <asp:RequiredFieldValidator ID="rfvfortitle" runat="server" ControlToValidate="txttitle" ErrorMessage="请填写标题" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
                <tr><td>物业类型：</td><td><asp:DropDownList ID="ddlhouseclass" runat="server" DataTextField="name" DataValueField="cid" /></td></tr>
                <tr><td>区域：</td><td><asp:DropDownList ID="ddlarea" runat="server" DataTextField="name" DataValueField="aid" /></td></tr>
                <tr><td>期望地段：</td><td><asp:TextBox ID="txtaddress" runat="server" Columns="40" /></td></tr>
                <tr><td>有效期：</td><td><asp:DropDownList ID="ddldateendlevel" runat="server"><asp:ListItem Value="1">一个月</asp:ListItem><asp:ListItem Value="2">两个月</asp:ListItem><asp:ListItem Value="3">三个月</asp:ListItem><asp:ListItem Value="6">半年</asp:ListItem><asp:ListItem Value="12">一年</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td>期望价格：</td><td><asp:TextBox ID="txtsellmoney" runat="server" Columns="8" /> 万元</td></tr>
                <tr><td>详细要求：</td><td><asp:TextBox ID="txtdetail" runat="server" TextMode="MultiLine" Rows="6" Columns="50" /></td></tr>
                <tr><td>联系人：</td><td><asp:TextBox ID="txtlinkman" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvlinkman" runat="server" ControlToValidate="txtlinkman" ErrorMessage="请填写联系人" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
                <tr><td>联系电话：</td><td><asp:TextBox ID="txtlinktel" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvlinktel" runat="server" ControlToValidate="txtlinktel" ErrorMessage="请填写联系电话" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
                <tr><td></td><td><asp:Button ID="btnPost" runat="server" Text="发布" OnClick="btnPost_Click" /></td></tr>
            </table>
            <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
