<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="membernav.ascx.cs" Inherits="BraleBex.Web.member.membernav" %>
<div id="membernav">
    <h3>会员中心</h3>
    <ul>
        <li><a href="/member/">会员中心首页</a></li>
        <li><a href="rental.aspx">发布出租</a> | <a href="sell.aspx">发布出售</a></li>
        <li><a href="hiring.aspx">发布求租</a> | <a href="buy.aspx">发布求购</a></li>
        <li><a href="house.aspx">我的房源</a> (<a href="house.aspx?t=rental">出租</a> | <a href="house.aspx?t=sell">出售</a>)</li>
        <li><a href="request.aspx?t=hiring">我的求租</a> | <a href="request.aspx?t=buy">我的求购</a></li>
        <asp:PlaceHolder ID="phAgentNav" runat="server" Visible="false">
        <li><a href="agent.aspx">经纪人店铺设置</a></li>
        </asp:PlaceHolder>
        <asp:PlaceHolder ID="phBrokerNav" runat="server" Visible="false">
        <li><a href="broker.aspx">中介店铺设置</a></li>
        <li><a href="brokerphoto.aspx">店铺形象图片</a> | <a href="brokertopbanner.aspx">店铺顶部广告</a></li>
        </asp:PlaceHolder>
        <li><a href="profile.aspx">个人资料</a> | <a href="password.aspx">修改密码</a> | <a href="avatar.aspx">上传头像</a></li>
        <li><a href="pm.aspx">站内短信</a></li>
        <li><a href="/logout.aspx">退出登录</a></li>
    </ul>
</div>
