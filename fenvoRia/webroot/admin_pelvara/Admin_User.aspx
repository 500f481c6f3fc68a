<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.Admin_Admin_User" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
    <asp:Panel ID="pnUserAdd" runat="server">
        <h2>修改密码</h2>
        <asp:HiddenField ID="hdfUserId" runat="server" />
        <asp:HiddenField ID="hdfOldPWD" runat="server" />
        <p>用户名：<asp:TextBox ID="txtUserName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="请输入用户名" /></p>
        <p>原密码：<asp:TextBox ID="txtOldPWD" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtOldPWD" ErrorMessage="请输入原密码" Display="Dynamic" />
            <asp:CustomValidator ID="CustomValidator2" runat="server" ControlToValidate="txtOldPWD" ErrorMessage="原密码错误" Display="Dynamic" OnServerValidate="CustomValidator2_ServerValidate" /></p>
        <p>新密码：<asp:TextBox ID="txtUserPWD1" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtUserPWD1" ErrorMessage="请输入新密码" /></p>
        <p>确认新密码：<asp:TextBox ID="txtUserPWD2" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtUserPWD2" ErrorMessage="请再次输入新密码" Display="Dynamic" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtUserPWD2" ControlToCompare="txtUserPWD1" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></p>
        <p><asp:Button ID="btnSaveUser" runat="server" Text="保存" OnClick="btnSaveUser_Click" /></p>
    </asp:Panel>
</form>
</body>
</html>
