<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.Admin_Master_WebMasters" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户管理</title></head>
<body>
<form id="form1" runat="server">
    <asp:HiddenField ID="hdfUserId" runat="server" />
    <asp:HiddenField ID="hdfOldPWD" runat="server" />
    <asp:Panel ID="pnUserList" runat="server">
        <h2>所有用户</h2>
        <asp:GridView ID="gvUserList" runat="server" AutoGenerateColumns="false" EmptyDataText="还没有用户"
            OnRowDeleting="gvUserList_RowDeleting" OnRowEditing="gvUserList_RowEditing" OnRowDataBound="gvUserList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="Userid" HeaderText="编号" />
                <asp:BoundField DataField="UserName" HeaderText="用户名" />
                <asp:BoundField DataField="UserGroup" HeaderText="类型" HtmlEncode="false" />
                <asp:BoundField DataField="UserState" HeaderText="状态" HtmlEncode="false" />
                <asp:BoundField DataField="UserPower" HeaderText="站点" />
                <asp:CommandField ShowEditButton="true" EditText="编辑" />
                <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
            </Columns>
        </asp:GridView>
        页码：<asp:DropDownList ID="dpdListPageIndex" runat="server" AutoPostBack="true"><asp:ListItem>1</asp:ListItem></asp:DropDownList>
    </asp:Panel>
    <asp:Panel ID="pnUserAdd" runat="server" Visible="false">
        <h2>修改用户</h2>
        <p>用户名：<asp:TextBox ID="txtUserName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="请输入用户名" /></p>
        <p>密码：<asp:TextBox ID="txtUserPWD1" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtUserPWD1" ErrorMessage="请输入密码" /></p>
        <p>确认密码：<asp:TextBox ID="txtUserPWD2" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtUserPWD2" ErrorMessage="请再次输入密码" Display="Dynamic" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtUserPWD2" ControlToCompare="txtUserPWD1" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></p>
        <p>状态：<asp:RadioButtonList ID="rBtnList" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1">启用</asp:ListItem>
                <asp:ListItem Value="0">禁用</asp:ListItem>
            </asp:RadioButtonList></p>
        <p><asp:Button ID="btnSaveUser" runat="server" Text="保存" OnClick="btnSaveUser_Click" /></p>
    </asp:Panel>
</form>
</body>
</html>
