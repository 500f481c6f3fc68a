<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.Admin_MenuList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <style>
        .MenuCss { cursor: pointer; font-weight: bold; padding-left: 8px; background-color: #cedfef; }
        .sunMenuCss { width: 100%; }
        .Menu_item { padding: 2px 8px; font-size: 12px; }
        .black { color: #000; }
    </style>
    <script>
        function showsubmenu(i) {
            var menu = document.getElementById("menu" + i);
            menu.style.display = menu.style.display == "none" ? "" : "none";
        }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <asp:Panel ID="plMenu" runat="server" />
</form>
</body>
</html>
