<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_bot" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>bot</title></head>
<body><form id="form1" runat="server"><small>站长统计</small></form></body>
</html>
