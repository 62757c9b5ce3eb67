<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="map.aspx.cs" Inherits="BraleBex.Web.member.map" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>标注地图位置 - BraleBex 房产信息网</title>
    <script type="text/javascript">
        function SetMapLngLat() {
            var value = document.getElementById('lng').value + ',' + document.getElementById('lat').value;
            if (window.opener && window.opener.document.getElementById('txtmaplnglat')) {
                window.opener.document.getElementById('txtmaplnglat').value = value;
                window.close();
            }
            else document.getElementById('result').innerHTML = value;
        }
    </script>
</head>
<body>
    <h2>标注地图位置</h2>
    <p>请填写房源所在位置的经纬度，点击“确定”后将填入发布页面的地图坐标。</p>
    <p>经度：<input type="text" id="lng" /> 纬度：<input type="text" id="lat" /> <input type="button" value="确定" onclick="SetMapLngLat();" /></p>
    <p id="result"></p>
    <p><a href="googlemap.aspx">在 Google 地图上查找位置</a></p>
</body>
</html>
