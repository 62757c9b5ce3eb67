<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="brokertopbanner.aspx.cs" Inherits="BraleBex.Web.member.brokertopbanner" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<%@ Register Src="membernav.ascx" TagName="membernav" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>店铺顶部广告 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <uc1:membernav ID="membernav1" runat="server" />
        <div id="content">
            <h2>店铺顶部广告</h2>
            <p><img id="imgBrokerPhoto" runat="server" src="" alt="" /></p>
            <p><asp:FileUpload ID="fuBrokerPhoto" runat="server" /> <asp:Button ID="btnPost" runat="server" Text="上传" OnClick="btnPost_Click" /></p>
            <p>顶部广告图片显示在您的店铺顶部，支持 jpg、jpeg、png、gif 格式，大小不超过 500K。</p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
