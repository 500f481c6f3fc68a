<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia._Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>站长统计</title></head>
<body>
<form id="form1" runat="server">
    <h1>站长统计</h1>
    <p>统计站点：<%= webSum %> 个，注册用户：<%= userSum %> 个</p>
    <p>用户名：<asp:TextBox ID="txtUserName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="请输入用户名" /></p>
    <p>密　码：<asp:TextBox ID="txtUserPwd" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtUserPwd" ErrorMessage="请输入密码" /></p>
    <p><label for="iBtnLogin">登录</label> <asp:ImageButton ID="iBtnLogin" runat="server" ImageUrl="img/login.gif" AlternateText="登录" ToolTip="登录" Width="60" Height="22" OnClick="iBtnLogin_Click" />
        <label for="iBtnReg">注册</label> <asp:ImageButton ID="iBtnReg" runat="server" ImageUrl="img/reg.gif" AlternateText="注册" ToolTip="注册" Width="60" Height="22" CausesValidation="false" OnClick="iBtnReg_Click" /></p>
</form>
</body>
</html>
