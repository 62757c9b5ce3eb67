<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="announce.aspx.cs" Inherits="BraleBex.Web.about.announce" %>
<%@ Register Src="aboutheader.ascx" TagName="aboutheader" TagPrefix="uc1" %>
<%@ Register Src="aboutnav.ascx" TagName="aboutnav" TagPrefix="uc1" %>
<%@ Register Src="../sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>免责声明 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:aboutheader ID="aboutheader1" runat="server" />
        <uc1:aboutnav ID="aboutnav1" runat="server" />
        <div id="content">
            <h2>免责声明</h2>
            <p>本站房源信息由会员发布，本站不对其真实性负责，请交易双方自行核实。</p>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
