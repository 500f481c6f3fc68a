<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.UserReg" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户注册</title></head>
<body>
<form id="form1" runat="server">
    <asp:Panel ID="pnUserAdd" runat="server">
        <h1>用户注册</h1>
        <p>用户名：<asp:TextBox ID="txtUname" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtUname" ErrorMessage="请输入用户名" Display="Dynamic" />
            <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtUname" ErrorMessage="用户名已存在" Display="Dynamic" OnServerValidate="CustomValidator1_ServerValidate" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtUname" ValidationExpression="^\w{2,20}$" ErrorMessage="用户名为2到20个字母、数字或汉字" Display="Dynamic" /></p>
        <p>密码：<asp:TextBox ID="txtUserPWD1" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtUserPWD1" ErrorMessage="请输入密码" /></p>
        <p>确认密码：<asp:TextBox ID="txtUserPWD2" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtUserPWD2" ErrorMessage="请再次输入密码" Display="Dynamic" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtUserPWD2" ControlToCompare="txtUserPWD1" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></p>
        <p><asp:Button ID="btnSaveUser" runat="server" Text="注册" OnClick="btnSaveUser_Click" /> <a href="Default.aspx">返回首页</a></p>
    </asp:Panel>
</form>
</body>
</html>
