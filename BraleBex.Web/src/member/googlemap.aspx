<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="googlemap.aspx.cs" Inherits="BraleBex.Web.member.googlemap" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Google 地图 - BraleBex 房产信息网</title>
</head>
<body>
    <h2>Google 地图</h2>
    <p>在 <a href="http://ditu.google.cn/" target="_blank">Google 地图</a> 上找到房源位置，记下经纬度后回到<a href="map.aspx">标注地图位置</a>页面填写。</p>
</body>
</html>
