<%@ Page Language="C#" AutoEventWireup="true" Inherits="fenvoRia.Admin_Mast_WebLists" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>站点列表</title></head>
<body>
<form id="form1" runat="server">
    <asp:HiddenField ID="hdfWebid" runat="server" />
    <asp:HiddenField ID="hdfEditWebid" runat="server" />
    <asp:Panel ID="pnWebList" runat="server">
        <h2>所有站点</h2>
        <asp:GridView ID="gvWebList" runat="server" AutoGenerateColumns="false" EmptyDataText="还没有站点"
            OnRowDeleting="gvWebList_RowDeleting" OnRowEditing="gvWebList_RowEditing"
            OnRowCommand="AddUser" OnRowDataBound="gvWebList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="WebId" HeaderText="编号" />
                <asp:BoundField DataField="WebName" HeaderText="站点名称" />
                <asp:BoundField DataField="WebUrl" HeaderText="站点地址" />
                <asp:BoundField DataField="UserId" HeaderText="站长编号" />
                <asp:BoundField DataField="AddTime" HeaderText="添加时间" DataFormatString="{0:d}" />
                <asp:CommandField ShowEditButton="true" EditText="编辑" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton runat="server" CommandName="AddUser" CommandArgument='<%# Eval("WebId") %>' CausesValidation="false" Text="添加账户" />
                        <asp:LinkButton runat="server" CommandName="ShowStat" CommandArgument='<%# Eval("WebId") %>' CausesValidation="false" Text="打开统计" />
                        <a href='main.htm?showid=<%# Eval("WebId") %>' target="_blank">查看统计</a>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
            </Columns>
        </asp:GridView>
        页码：<asp:DropDownList ID="dpdListPageIndex" runat="server" AutoPostBack="true"><asp:ListItem>1</asp:ListItem></asp:DropDownList>
    </asp:Panel>
    <asp:Panel ID="pnAddUser" runat="server" Visible="false">
        <h2>添加查看账户</h2>
        <p>用户名：<asp:TextBox ID="txtUserName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="请输入用户名" Display="Dynamic" />
            <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="用户名已存在" Display="Dynamic" OnServerValidate="CustomValidator1_ServerValidate" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtUserName" ValidationExpression="^\w{2,20}$" ErrorMessage="用户名为2到20个字母、数字或汉字" Display="Dynamic" /></p>
        <p>密码：<asp:TextBox ID="txtUserPWD1" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtUserPWD1" ErrorMessage="请输入密码" /></p>
        <p>确认密码：<asp:TextBox ID="txtUserPWD2" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtUserPWD2" ErrorMessage="请再次输入密码" Display="Dynamic" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtUserPWD2" ControlToCompare="txtUserPWD1" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></p>
        <p><asp:Button ID="btnSaveUser" runat="server" Text="保存" OnClick="btnSaveUser_Click" /></p>
    </asp:Panel>
    <asp:Panel ID="pnEditWeb" runat="server" Visible="false">
        <h2>修改站点</h2>
        <p>站点名称：<asp:TextBox ID="txtWebName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtWebName" ErrorMessage="请输入站点名称" /></p>
        <p>站点地址：<asp:TextBox ID="txtWebUrl" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtWebUrl" ErrorMessage="请输入站点地址" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtWebUrl" ValidationExpression="^https?://\S+$" ErrorMessage="地址以 http:// 开头" Display="Dynamic" /></p>
        <p>初始浏览量：<asp:TextBox ID="txtInitPV" runat="server" />
            <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtInitPV" Type="Integer" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请输入整数" /></p>
        <p>初始IP数：<asp:TextBox ID="txtInitIP" runat="server" />
            <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtInitIP" Type="Integer" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请输入整数" /></p>
        <p>查看方式：<asp:RadioButtonList ID="rBtnShowStype" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1">公开</asp:ListItem>
                <asp:ListItem Value="0">需要查看密码</asp:ListItem>
            </asp:RadioButtonList></p>
        <p><asp:Button ID="btnEditSave" runat="server" Text="保存修改" OnClick="btnEditSave_Click" /></p>
    </asp:Panel>
</form>
</body>
</html>
