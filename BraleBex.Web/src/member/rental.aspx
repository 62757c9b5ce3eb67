<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="rental.aspx.cs" Inherits="BraleBex.Web.member.rental" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发布出租房源 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>发布出租房源</h2>
            <table>
                <tr><td>区域：</td><td><asp:DropDownList ID="ddlarea" runat="server" DataTextField="name" DataValueField="aid" /></td></tr>
                <tr><td>小区名称：</td><td><asp:TextBox ID="txtzone" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvForZone" runat="server" ControlToValidate="txtzone" ErrorMessage="请填写小区名称" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
                <tr><td>地址：</td><td><asp:TextBox ID="txtaddress" runat="server" Columns="40" /></td></tr>
                <tr><td>物业类型：</td><td><asp:DropDownList ID="ddlhouseclass" runat="server" DataTextField="name" DataValueField="cid" /></td></tr>
                <tr><td>楼层：</td><td>第 <asp:TextBox ID="txtfloorno" runat="server" Columns="3" /> 层，共 <asp:TextBox ID="txttotalfloor" runat="server" Columns="3" /> 层</td></tr>
                <tr><td>户型：</td><td><asp:DropDownList ID="ddlroomcount" runat="server"><asp:ListItem Value="1">1室</asp:ListItem><asp:ListItem Value="2">2室</asp:ListItem><asp:ListItem Value="3">3室</asp:ListItem><asp:ListItem Value="4">4室</asp:ListItem><asp:ListItem Value="5">5室</asp:ListItem><asp:ListItem Value="6">6室</asp:ListItem></asp:DropDownList>
                    <asp:DropDownList ID="ddlhallcount" runat="server"><asp:ListItem Value="0">0厅</asp:ListItem><asp:ListItem Value="1">1厅</asp:ListItem><asp:ListItem Value="2">2厅</asp:ListItem><asp:ListItem Value="3">3厅</asp:ListItem><asp:ListItem Value="4">4厅</asp:ListItem></asp:DropDownList>
                    <asp:DropDownList ID="ddltoiletcount" runat="server"><asp:ListItem Value="0">0卫</asp:ListItem><asp:ListItem Value="1">1卫</asp:ListItem><asp:ListItem Value="2">2卫</asp:ListItem><asp:ListItem Value="3">3卫</asp:ListItem><asp:ListItem Value="4">4卫</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td>建筑面积：</td><td><asp:TextBox ID="txtbuildingarea" runat="server" Columns="6" /> 平方米
                    <asp:RequiredFieldValidator ID="rfvbuildingarea" runat="server" ControlToValidate="txtbuildingarea" ErrorMessage="请填写建筑面积" Display="Dynamic">*</asp:RequiredFieldValidator>
                    <asp:RegularExpressionValidator ID="revbuildingarea" runat="server" ControlToValidate="txtbuildingarea" ValidationExpression="\d+" ErrorMessage="建筑面积须为整数" Display="Dynamic">*</asp:RegularExpressionValidator></td></tr>
                <tr><td>装修：</td><td><asp:RadioButtonList ID="rbldecorate" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">毛坯</asp:ListItem><asp:ListItem>简单装修</asp:ListItem><asp:ListItem>中等装修</asp:ListItem><asp:ListItem>精装修</asp:ListItem><asp:ListItem>豪华装修</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>朝向：</td><td><asp:RadioButtonList ID="rbtorientation" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>东</asp:ListItem><asp:ListItem>南</asp:ListItem><asp:ListItem>西</asp:ListItem><asp:ListItem>北</asp:ListItem><asp:ListItem>东南</asp:ListItem><asp:ListItem>西南</asp:ListItem><asp:ListItem>东北</asp:ListItem><asp:ListItem>西北</asp:ListItem><asp:ListItem>南北</asp:ListItem><asp:ListItem>东西</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>配套设施：</td><td><asp:TextBox ID="txtfurnishings" runat="server" Columns="40" /></td></tr>
                <tr><td>租金：</td><td><asp:TextBox ID="txtrentmoney" runat="server" Columns="8" /> 元/月
                    <asp:RequiredFieldValidator ID="rfvrentmoney" runat="server" ControlToValidate="txtrentmoney" ErrorMessage="请填写租金" Display="Dynamic">*</asp:RequiredFieldValidator>
                    <asp:RegularExpressionValidator ID="revrentmoney" runat="server" ControlToValidate="txtrentmoney" ValidationExpression="\d+" ErrorMessage="租金须为整数" Display="Dynamic">*</asp:RegularExpressionValidator></td></tr>
                <tr><td>标题：</td><td><asp:TextBox ID="txttitle" runat="server" Columns="40" MaxLength="50" />
                    <asp:RequiredFieldValidator ID="rfvtitle" runat="server" ControlToValidate="txttitle" ErrorMessage="请填写标题" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
                <tr><td>详细描述：</td><td><asp:TextBox ID="txtdetail" runat="server" TextMode="MultiLine" Rows="6" Columns="50" /></td></tr>
                <tr><td>地图坐标：</td><td><asp:TextBox ID="txtmaplnglat" runat="server" /> <a href="map.aspx" target="_blank">在地图上标注</a></td></tr>
                <tr><td>图片：</td><td><div id="photoinputs"><input type="file" name="photo1" /><br /><input type="file" name="photo2" /><br /></div>
                    <a href="javascript:addPhotoInput();">再加一张</a>（jpg、gif 格式，最后一张作为封面）</td></tr>
                <tr><td>联系人：</td><td><asp:TextBox ID="txtlinkman" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvlinkman" runat="server" ControlToValidate="txtlinkman" ErrorMessage="请填写联系人" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
                <tr><td>联系电话：</td><td><asp:TextBox ID="txtlinktel" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvlinktel" runat="server" ControlToValidate="txtlinktel" ErrorMessage="请填写联系电话" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
                <tr><td></td><td><asp:Button ID="btnPost" runat="server" Text="发布" OnClick="btnPost_Click" /></td></tr>
            </table>
            <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
            <script type="text/javascript">
            function addPhotoInput() {
                var box = document.getElementById('photoinputs'), input = document.createElement('input');
                input.type = 'file'; input.name = 'photo' + (box.getElementsByTagName('input').length + 1);
                box.appendChild(input); box.appendChild(document.createElement('br'));
            }
            </script>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
