<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="siteheader.ascx.cs" Inherits="BraleBex.Web.siteheader" %>
<div id="header">
    <h1><a href="/">BraleBex 房产信息网</a></h1>
    <div id="loginbar">
        <asp:PlaceHolder ID="phNoLoginArea" runat="server"><a href="/login.aspx">登录</a> | <a href="/register.aspx">免费注册</a></asp:PlaceHolder>
        <asp:PlaceHolder ID="phLoginArea" runat="server"><asp:Label ID="lblHelloTips" runat="server" /> | <a href="/member/">会员中心</a> | <a href="/logout.aspx">退出</a></asp:PlaceHolder>
    </div>
    <div id="nav">
        <a href="/">首页</a> | <a href="/rentallist.aspx">出租</a> | <a href="/selllist.aspx">出售</a> | <a href="/hiringlist.aspx">求租</a> | <a href="/buylist.aspx">求购</a> | <a href="/newhouse/">新楼盘</a> | <a href="/agentlist.aspx">经纪人</a> | <a href="/news.aspx">资讯</a> | <a href="/tools/tools.aspx">工具</a> | <a href="/member/">会员中心</a>
    </div>
    <asp:PlaceHolder ID="phTopSearchArea" runat="server">
    <script type="text/javascript">
        var priceRanks = new Array();
        <%= OutputPriceRankArrays() %>
        function ChangePriceRanks(st) {
            var pr = document.getElementById('topsearch_pr');
            pr.options.length = 1;
            for (var i = 0; i < priceRanks.length; i++)
                if (priceRanks[i][1] == st) pr.options[pr.options.length] = new Option(priceRanks[i][0], priceRanks[i][2]);
        }
        function TopSearch() {
            function v(id) { return document.getElementById(id).value; }
            var url = (v('topsearch_st') == '1' ? '/rentallist.aspx' : '/selllist.aspx') + '?areaid=' + v('topsearch_area') + '&pr=' + v('topsearch_pr') + '&cid=' + v('topsearch_cid') + '&room=' + v('topsearch_room');
            if (v('topsearch_kw') != '') url += '&kw=' + encodeURIComponent(v('topsearch_kw'));
            window.location = url;
            return false;
        }
    </script>
    <div id="topsearch">
        <select id="topsearch_st" onchange="ChangePriceRanks(this.value)"><%= BuildSourcetypeOptions() %></select>
        <select id="topsearch_area"><option value="0">不限区域</option><%= BuildAreaOptions() %></select>
        <select id="topsearch_pr"><option value="0">不限价格</option><%= BuildPriceRankOptions() %></select>
        <select id="topsearch_cid"><option value="0">不限类型</option><%= BuildHouseClassOptions() %></select>
        <select id="topsearch_room"><option value="0">不限户型</option><%= BuildRoomCountOptions() %></select>
        关键字 <input type="text" id="topsearch_kw" value="<%= Server.HtmlEncode(CurrentKeyword) %>" onkeydown="if (event.keyCode == 13) return TopSearch();" />
        <input type="button" value="搜索房源" onclick="TopSearch()" />
    </div>
    </asp:PlaceHolder>
</div>
