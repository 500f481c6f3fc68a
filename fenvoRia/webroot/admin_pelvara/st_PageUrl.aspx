<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.Admin_st_PageUrl" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>停留页面</title>
<style>table.data td, table.data th { border: 1px solid #cedfef; padding: 2px 6px; }</style>
</head>
<body>
<form id="form1" runat="server">
    <h2>停留页面</h2>
    <p>最近15分钟（<asp:Label ID="lbCurDate" runat="server" />）：浏览量 <%= OnlinePV %>，访客 <%= OnlineIP %></p>
    <asp:Repeater ID="rptOLurl" runat="server">
        <HeaderTemplate><table class="data" id="rptOLurl_table"><tr><th>受访页面</th><th>次数</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("fp0")) %></td><td><%# Eval("fp1") %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    页码：<asp:DropDownList ID="ddlPageIndex" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
