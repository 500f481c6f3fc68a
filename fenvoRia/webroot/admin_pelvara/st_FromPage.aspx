<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.Admin_st_FromPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>最近来路</title>
<style>table.data td, table.data th { border: 1px solid #cedfef; padding: 2px 6px; }</style>
</head>
<body>
<form id="form1" runat="server">
    <h2>最近来路</h2>
    <p>最近15分钟（<asp:Label ID="lbCurDate" runat="server" />）：浏览量 <%= OnlinePV %>，访客 <%= OnlineIP %></p>
    <asp:Repeater ID="rptOnline" runat="server">
        <HeaderTemplate><table class="data" id="rptOnline_table"><tr><th>来路</th><th>次数</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(UrlFM(Eval("fp0").ToString())) %></td><td><%# Eval("fp1") %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    页码：<asp:DropDownList ID="ddlPageIndex" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
