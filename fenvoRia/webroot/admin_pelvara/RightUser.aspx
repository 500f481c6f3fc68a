<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_RightUser" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理</title></head>
<body><form id="form1" runat="server"><h2>欢迎使用站长统计</h2><p>请从左侧菜单管理站点和用户。</p></form></body>
</html>
