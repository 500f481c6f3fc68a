<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_admin_Master_Error" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>没有权限</title></head>
<body>
<form id="form1" runat="server">
    <asp:Panel ID="Panel1" runat="server"><h2>没有权限</h2><p>您没有查看此站点的权限。</p></asp:Panel>
</form>
</body>
</html>
