<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="newhouseedit.aspx.cs" Inherits="BraleBex.Web.backend.newhouseedit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑新楼盘</title>
</head>
<body>
    <form id="Form1" runat="server">
        <h3>编辑新楼盘 <a href="newhouselist.aspx">返回列表</a></h3>
        <table cellpadding="3">
            <tr><td>楼盘名称：</td><td><asp:TextBox ID="txthousename" runat="server" Columns="40" /></td></tr>
            <tr><td>所在区域：</td><td><asp:DropDownList ID="ddlarea" runat="server" DataTextField="name" DataValueField="aid" /></td></tr>
            <tr><td>销售状态：</td><td><asp:RadioButtonList ID="rblsellstatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1">即将开盘</asp:ListItem>
                <asp:ListItem Value="2" Selected="True">在售</asp:ListItem>
                <asp:ListItem Value="3">尾盘</asp:ListItem>
                <asp:ListItem Value="4">售完</asp:ListItem>
            </asp:RadioButtonList></td></tr>
            <tr><td>标志图片：</td><td><asp:TextBox ID="txtlogo" runat="server" Columns="40" /></td></tr>
            <tr><td>形象图片：</td><td><asp:TextBox ID="txtincludepic" runat="server" Columns="40" /></td></tr>
            <tr><td>顶部横幅：</td><td><asp:TextBox ID="txttopad" runat="server" Columns="40" /></td></tr>
            <tr><td>地址：</td><td><asp:TextBox ID="txtaddress" runat="server" Columns="40" /></td></tr>
            <tr><td>电话：</td><td><asp:TextBox ID="txttel" runat="server" /></td></tr>
            <tr><td>QQ：</td><td><asp:TextBox ID="txtqq" runat="server" /></td></tr>
            <tr><td>邮箱：</td><td><asp:TextBox ID="txtemail" runat="server" /></td></tr>
            <tr><td>起价：</td><td><asp:TextBox ID="txtminprice" runat="server" Columns="8" Text="0" /> 元/平方米</td></tr>
            <tr><td>均价：</td><td><asp:TextBox ID="txtaverageprice" runat="server" Columns="8" Text="0" /> 元/平方米</td></tr>
            <tr><td>开盘时间：</td><td><asp:TextBox ID="txtopentime" runat="server" /></td></tr>
            <tr><td>物业类型：</td><td><asp:TextBox ID="txthousetype" runat="server" /></td></tr>
            <tr><td>装修状况：</td><td><asp:TextBox ID="txtdecorate" runat="server" /></td></tr>
            <tr><td>开发商：</td><td><asp:TextBox ID="txtdeveloper" runat="server" Columns="40" /></td></tr>
            <tr><td>售楼处工作时间：</td><td><asp:TextBox ID="txtofficehours" runat="server" /></td></tr>
            <tr><td>视频地址：</td><td><asp:TextBox ID="txthousevideo" runat="server" Columns="40" /></td></tr>
            <tr><td>地图坐标：</td><td><asp:TextBox ID="txtmaplnglat" runat="server" /> (经度,纬度)</td></tr>
            <tr><td>浏览次数：</td><td><asp:TextBox ID="txtviews" runat="server" Columns="8" Text="0" /></td></tr>
            <tr><td>推荐：</td><td><asp:CheckBox ID="chkiscommended" runat="server" Text="推荐楼盘" /></td></tr>
            <tr><td>楼盘简介：</td><td><asp:TextBox ID="txtresume" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
            <tr><td>户型介绍：</td><td><asp:TextBox ID="txtmodel" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
            <tr><td></td><td><asp:CheckBox ID="chkIsSaveRemotePhoto" runat="server" Text="保存远程图片" /></td></tr>
            <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
