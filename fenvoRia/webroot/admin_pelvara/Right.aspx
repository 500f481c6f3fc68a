<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.Managervar_Right" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>统计概况</title></head>
<body>
<form id="form1" runat="server">
    <h2>统计概况 <asp:Label ID="lbCurDate" runat="server" /></h2>
    <p>站点：<%= HttpUtility.HtmlEncode(website.WebName) %> (<%= HttpUtility.HtmlEncode(website.WebUrl) %>)，开始统计：<%= website.webStartDate %>，统计天数：<%= pro.WebDataSum %></p>
    <table border="1" cellspacing="0" cellpadding="3">
        <tr><th></th><th>浏览量(PV)</th><th>IP</th><th>独立访客</th><th>人均浏览</th></tr>
        <tr><td>今日</td><td><%= pro.WebTodayPV %></td><td><%= pro.WebTodayIP %></td><td><%= pro.td_alVisitor %></td><td><%= pro.WebTodayAvg %></td></tr>
        <tr><td>昨日</td><td><%= pro.WebYestdayPV %></td><td><%= pro.WebYestdayIP %></td><td><%= pro.yd_alVisitor %></td><td><%= pro.WebYesTodayAvg %></td></tr>
        <tr><td>今日预计</td><td><%= pro.yjTdPV %></td><td><%= pro.yjTdIP %></td><td></td><td></td></tr>
        <tr><td>每日平均</td><td><%= pro.WebDayPVAvg %></td><td><%= pro.WebDayIPAvg %></td><td></td><td></td></tr>
        <tr><td>历史最高</td><td><%= pro.theHightPV %></td><td><%= pro.theHightIP %></td><td></td><td></td></tr>
        <tr><td>总计</td><td id="sumPV"><%= pro.webViewSumPV %></td><td id="sumIP"><%= pro.webViewSumIP %></td><td></td><td></td></tr>
    </table>
    <p>今日排名：第 <%= pro.Webrank %> 名</p>
    <h3>今日来路域名</h3>
    <asp:GridView ID="gvFromHost" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无数据">
        <Columns>
            <asp:BoundField DataField="dm0" HeaderText="来路域名" />
            <asp:BoundField DataField="dm1" HeaderText="次数" />
        </Columns>
    </asp:GridView>
    <h3>今日受访页面</h3>
    <asp:GridView ID="gvViewUrl" runat="server" AutoGenerateColumns="false" EmptyDataText="暂无数据">
        <Columns>
            <asp:BoundField DataField="u0" HeaderText="页面" />
            <asp:BoundField DataField="u1" HeaderText="次数" />
        </Columns>
    </asp:GridView>
    页码：<asp:DropDownList ID="ddlPageIndex" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageIndex_SelectedIndexChanged" />
</form>
</body>
</html>
