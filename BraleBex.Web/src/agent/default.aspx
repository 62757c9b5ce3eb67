<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="BraleBex.Web.agent._default" %>
<%@ Register Src="~/siteheader.ascx" TagName="siteheader" TagPrefix="uc1" %>
<%@ Register Src="~/sitefooter.ascx" TagName="sitefooter" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title><%= HttpUtility.HtmlEncode(AgentInfo.realname) %>的店铺 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc1:siteheader ID="siteheader1" runat="server" />
        <div id="left">
            <h3><%= HttpUtility.HtmlEncode(AgentInfo.realname) %><%= AgentInfo.isauthenticated ? " [已认证]" : "" %></h3>
            <img src="/avatar/<%= MemberInfo.avatar == string.Empty ? "nophoto.gif" : MemberInfo.avatar %>" width="100" height="100" alt="" />
            <p>公司: <%= HttpUtility.HtmlEncode(AgentInfo.companyname) %></p>
            <p>区域: <%= HttpUtility.HtmlEncode(AgentInfo.areaname) %></p>
            <p>电话: <%= HttpUtility.HtmlEncode(AgentInfo.tel) %></p>
            <p>QQ: <%= HttpUtility.HtmlEncode(AgentInfo.qq) %> MSN: <%= HttpUtility.HtmlEncode(AgentInfo.msn) %></p>
            <p>Email: <%= HttpUtility.HtmlEncode(AgentInfo.email) %></p>
            <p>出售 <%= AgentInfo.sellcount %> 套 出租 <%= AgentInfo.rentalcount %> 套 店铺浏览 <%= AgentInfo.views %> 次</p>
            <p><%= HttpUtility.HtmlEncode(AgentInfo.signature) %></p>
        </div>
        <div id="content">
            <ul id="shopnav">
                <li class="<%= getnavclassname("") %>"><a href="?uid=<%= MemberInfo.uid %>">全部房源</a></li>
                <li class="<%= getnavclassname("sell") %>"><a href="?uid=<%= MemberInfo.uid %>&amp;t=sell">出售房源</a></li>
                <li class="<%= getnavclassname("rental") %>"><a href="?uid=<%= MemberInfo.uid %>&amp;t=rental">出租房源</a></li>
            </ul>
            <h2><asp:Literal ID="ltlHouseTypetips" runat="server" Text="全部房源" /></h2>
            <table id="houselist">
                <tr><th>标题</th><th>区域</th><th>户型</th><th>面积</th><th>价格</th><th>更新时间</th></tr>
                <asp:Repeater ID="rptHouseList" runat="server">
                    <ItemTemplate>
                        <tr>
                            <td><%# (int)Eval("sourcetype") == 1 ? "[出租]" : "[出售]" %> <a href="<%# Eval("viewurl") %>" target="_blank"><%# HttpUtility.HtmlEncode(Eval("title")) %></a></td>
                            <td><%# HttpUtility.HtmlEncode(Eval("areaname")) %> <%# HttpUtility.HtmlEncode(Eval("zone")) %></td>
                            <td><%# Eval("roomtypedesc") %></td>
                            <td><%# Eval("buildingarea") %>㎡</td>
                            <td><%# (int)Eval("sourcetype") == 1 ? ((int)Eval("rentmoney") == 0 ? "面议" : Eval("rentmoney") + "元/月") : ((decimal)Eval("sellmoney") == 0 ? "面议" : Eval("sellmoney", "{0:0.##}") + "万元") %></td>
                            <td><%# Eval("dateupdated", "{0:yyyy-MM-dd}") %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
            <div class="pager"><asp:Literal ID="ltlPager" runat="server" /></div>
        </div>
        <uc1:sitefooter ID="sitefooter1" runat="server" />
    </form>
</body>
</html>
