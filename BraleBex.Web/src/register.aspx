<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="register.aspx.cs" Inherits="BraleBex.Web.register" %>
<%@ Register Src="siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>免费注册 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="content">
            <h2>免费注册</h2>
            <p>请选择您要注册的会员类型：</p>
            <ul>
                <li><a href="register_person.aspx">个人会员</a>：发布个人出租、出售房源及求租、求购信息。</li>
                <li><a href="register_agent.aspx">经纪人会员</a>：拥有个人网店，发布更多房源。</li>
                <li><a href="register_broker.aspx">中介公司</a>：开设中介公司网店，经管理员审核后开通。</li>
            </ul>
            已有账号？<a href="login.aspx">登录</a>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
