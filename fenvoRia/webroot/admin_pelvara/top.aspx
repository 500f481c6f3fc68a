<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_top" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>top</title></head>
<body>
<form id="form1" runat="server">
    <strong>站长统计</strong> | <a href="../Default.aspx" target="_top">首页</a> | <a href="admin_logout.aspx" target="fmain">退出</a>
</form>
</body>
</html>
