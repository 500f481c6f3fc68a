<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.Admin_st_Online" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>在线情况</title>
<style>table.data td, table.data th { border: 1px solid #cedfef; padding: 2px 6px; }</style>
</head>
<body>
<form id="form1" runat="server">
    <h2>在线情况</h2>
    <p>最近15分钟（<asp:Label ID="lbCurDate" runat="server" />）：浏览量 <%= OnlinePV %>，访客 <%= OnlineIP %></p>
    <asp:Repeater ID="rptOnline" runat="server">
        <HeaderTemplate><table class="data" id="rptOnline_table"><tr><th>时间</th><th>IP</th><th>地区</th><th>来路</th><th>受访页面</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# Eval("ViewTime") %></td><td><%# HttpUtility.HtmlEncode(Eval("IP")) %></td><td><%# HttpUtility.HtmlEncode(Eval("ipinfo")) %></td><td><%# HttpUtility.HtmlEncode(UrlFM(Eval("UrlFrom").ToString())) %></td><td><%# HttpUtility.HtmlEncode(Eval("UrlPage")) %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    页码：<asp:DropDownList ID="ddlPageIndex" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
