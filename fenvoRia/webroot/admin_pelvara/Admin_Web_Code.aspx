<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin_pelvara.Admin_Web_Code" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>统计代码</title></head>
<body>
<form id="form1" runat="server">
    <asp:Panel ID="pnWebCode" runat="server">
        <h2>统计代码</h2>
        <p>把下面任一段代码放进您网站的页面：</p>
        <p>文字样式（总访问量）：<br /><textarea cols="90" rows="2" readonly="readonly"><%= HttpUtility.HtmlEncode("<script src=\"http://" + ServerUrl + "/stat.aspx?id=" + WebId + "&style=t1\"></script>") %></textarea></p>
        <p>文字样式（今日、昨日、总访问量）：<br /><textarea cols="90" rows="2" readonly="readonly"><%= HttpUtility.HtmlEncode("<script src=\"http://" + ServerUrl + "/stat.aspx?id=" + WebId + "&style=t2\"></script>") %></textarea></p>
        <p>图标样式：<br /><textarea cols="90" rows="2" readonly="readonly"><%= HttpUtility.HtmlEncode("<script src=\"http://" + ServerUrl + "/stat.aspx?id=" + WebId + "&style=p1\"></script>") %></textarea></p>
    </asp:Panel>
    <asp:Panel ID="pnErr" runat="server" Visible="false"><p>参数错误：没有指定站点。</p></asp:Panel>
</form>
</body>
</html>
