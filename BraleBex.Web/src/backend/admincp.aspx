<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="admincp.aspx.cs" Inherits="BraleBex.Web.backend.admincp" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>后台管理 - BraleBex 房产信息网</title>
</head>
<body>
    <form id="Form1" runat="server">
        <div id="top">
            <b>BraleBex 房产信息网 后台管理</b>　当前管理员：<asp:Literal ID="ltlUsername" runat="server" />
            | <a href="/" target="_blank">网站首页</a> | <a href="/logout.aspx">退出</a>
        </div>
        <table width="100%">
            <tr>
                <td valign="top" width="160">
                    <dl>
                        <dt>系统</dt>
                        <dd><a href="main.aspx" target="main">后台首页</a></dd>
                        <dd><a href="setting.aspx" target="main">网站设置</a></dd>
                        <dd><a href="userlist.aspx" target="main">管理员</a></dd>
                        <dd><a href="oplog.aspx" target="main">操作日志</a></dd>
                        <dd><a href="database.aspx" target="main">数据库备份</a></dd>
                        <dt>基础数据</dt>
                        <dd><a href="arealist.aspx" target="main">区域管理</a></dd>
                        <dd><a href="houseclasslist.aspx" target="main">房屋类型</a></dd>
                        <dt>资讯</dt>
                        <dd><a href="articlecategorylist.aspx" target="main">文章分类</a></dd>
                        <dd><a href="articlelist.aspx" target="main">文章管理</a></dd>
                        <dt>房源</dt>
                        <dd><a href="houselist.aspx" target="main">房源管理</a></dd>
                        <dd><a href="requestlist.aspx" target="main">求租求购</a></dd>
                        <dd><a href="newhouselist.aspx" target="main">新楼盘</a></dd>
                        <dd><a href="newhouseedit.aspx?action=add" target="main">添加新楼盘</a></dd>
                        <dt>会员</dt>
                        <dd><a href="memberlist.aspx" target="main">会员管理</a></dd>
                        <dd><a href="agentlist.aspx" target="main">经纪人管理</a></dd>
                        <dd><a href="brokerlist.aspx" target="main">房产中介</a></dd>
                        <dd><a href="brokeradd.aspx" target="main">添加房产中介</a></dd>
                        <dt>网站</dt>
                        <dd><a href="flashlinklist.aspx" target="main">首页幻灯片</a></dd>
                        <dd><a href="friendlinklist.aspx" target="main">友情链接</a></dd>
                    </dl>
                </td>
                <td valign="top">
                    <iframe name="main" src="main.aspx" width="100%" height="600" frameborder="0"></iframe>
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
