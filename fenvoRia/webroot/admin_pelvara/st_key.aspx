<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.Admin_st_key" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>关键字</title>
<style>table.data td, table.data th { border: 1px solid #cedfef; padding: 2px 6px; }</style>
</head>
<body>
<form id="form1" runat="server">
    <h2>关键字</h2>
    <p>统计时间：<asp:Label ID="lbStartDate" runat="server" /> 至 <asp:Label ID="lbEndDate" runat="server" /></p>
    <p><asp:Button ID="btnTd" runat="server" Text="今天" CausesValidation="false" OnClick="btnTd_Click" />
        <asp:Button ID="btnYd" runat="server" Text="昨天" CausesValidation="false" OnClick="btnYd_Click" />
        <asp:Button ID="btn7d" runat="server" Text="最近7天" CausesValidation="false" OnClick="btn7d_Click" />
        <asp:Button ID="btnMd" runat="server" Text="本月" CausesValidation="false" OnClick="btnMd_Click" />
        <asp:Button ID="btnPro" runat="server" Text="前一天" OnClick="btnPro_Click" />
        <asp:Button ID="btnNext" runat="server" Text="后一天" OnClick="btnNext_Click" /></p>
    <p>从 <asp:TextBox ID="txtStartDate" runat="server" Columns="10" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtStartDate" ErrorMessage="请输入开始日期" Display="Dynamic" />
        <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtStartDate" Type="Date" MinimumValue="2000/1/1" MaximumValue="2099/12/31" ErrorMessage="开始日期格式为 年/月/日" Display="Dynamic" />
        到 <asp:TextBox ID="txtEndDate" runat="server" Columns="10" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtEndDate" ErrorMessage="请输入结束日期" Display="Dynamic" />
        <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtEndDate" Type="Date" MinimumValue="2000/1/1" MaximumValue="2099/12/31" ErrorMessage="结束日期格式为 年/月/日" Display="Dynamic" />
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtEndDate" ControlToCompare="txtStartDate" Operator="GreaterThanEqual" Type="Date" ErrorMessage="结束日期不能早于开始日期" Display="Dynamic" />
        <asp:Button ID="btnShowTime" runat="server" Text="查询" OnClick="btnShowTime_Click" /></p>
    <asp:Repeater ID="rptKeyWord" runat="server">
        <HeaderTemplate><table class="data" id="rptKeyWord_table"><tr><th>关键字</th><th>搜索次数</th><th>天数</th><th>日均</th><th>百分比(%)</th><th>访客数</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("K1")) %></td><td><%# Eval("K2") %></td><td><%# Eval("K3") %></td><td><%# Eval("K4") %></td><td><%# Eval("K5") %></td><td><%# Eval("K6") %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    页码：<asp:DropDownList ID="ddlPageIndex" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageIndex_SelectedIndexChanged" />
</form>
</body>
</html>
