<%@ Page Language="C#" AutoEventWireup="true" Inherits="Default2" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Default2</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
