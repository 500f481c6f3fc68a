<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin_pelvara.Admin_WebSite" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>站点管理</title></head>
<body>
<form id="form1" runat="server">
    <asp:HiddenField ID="hdfWebId" runat="server" />
    <asp:HiddenField ID="webid" runat="server" />
    <asp:Panel ID="pnWebAdd" runat="server" Visible="false">
        <h2>站点信息</h2>
        <p>站点名称：<asp:TextBox ID="txtWebName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtWebName" ErrorMessage="请输入站点名称" /></p>
        <p>站点地址：<asp:TextBox ID="txtWebUrl" runat="server" Text="http://" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtWebUrl" ErrorMessage="请输入站点地址" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtWebUrl" ValidationExpression="^https?://\S+$" ErrorMessage="地址以 http:// 开头" Display="Dynamic" /></p>
        <p>初始浏览量：<asp:TextBox ID="txtInitPV" runat="server" Text="0" />
            <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtInitPV" Type="Integer" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请输入整数" /></p>
        <p>初始IP数：<asp:TextBox ID="txtInitIP" runat="server" Text="0" />
            <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtInitIP" Type="Integer" MinimumValue="0" MaximumValue="999999999" ErrorMessage="请输入整数" /></p>
        <p>查看方式：<asp:RadioButtonList ID="rBtnShowStype" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1" Selected="True">公开</asp:ListItem>
                <asp:ListItem Value="0">需要查看密码</asp:ListItem>
            </asp:RadioButtonList></p>
        <p><asp:Button ID="btnSaveWebSite" runat="server" Text="添加" OnClick="btnSaveWebSite_Click" />
            <asp:Button ID="btnEditSave" runat="server" Text="保存修改" Visible="false" OnClick="btnEditSave_Click" /></p>
    </asp:Panel>
    <asp:Panel ID="pnWebList" runat="server">
        <h2>我的站点 <a href="Admin_WebSite.aspx?ac=Add">添加站点</a></h2>
        <asp:GridView ID="gvWebList" runat="server" AutoGenerateColumns="false" EmptyDataText="还没有站点"
            OnRowDeleting="gvWebList_RowDeleting" OnRowEditing="gvWebList_RowEditing"
            OnRowCommand="gvWebList_RowCommand" OnRowDataBound="gvWebList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="WebId" HeaderText="编号" />
                <asp:BoundField DataField="WebName" HeaderText="站点名称" />
                <asp:BoundField DataField="WebUrl" HeaderText="站点地址" />
                <asp:BoundField DataField="ViewStype" HeaderText="公开" />
                <asp:BoundField DataField="AddTime" HeaderText="添加时间" DataFormatString="{0:d}" />
                <asp:CommandField ShowEditButton="true" EditText="编辑" />
                <asp:TemplateField HeaderText="统计">
                    <ItemTemplate>
                        <asp:LinkButton runat="server" CommandName="setPWD" CommandArgument='<%# Eval("WebId") %>' CausesValidation="false" Text="查看密码" />
                        <asp:LinkButton runat="server" CommandName="ShowStat" CommandArgument='<%# Eval("WebId") %>' CausesValidation="false" Text="打开统计" />
                        <a href='Admin_Web_Code.aspx?id=<%# Eval("WebId") %>'>统计代码</a>
                        <a href='main.htm?showid=<%# Eval("WebId") %>' target="_blank">查看统计</a>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="pnAddUser" runat="server" Visible="false">
        <h2>设置查看密码</h2>
        <p>查看密码：<asp:TextBox ID="txtUserPWD1" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtUserPWD1" ErrorMessage="请输入密码" /></p>
        <p>确认密码：<asp:TextBox ID="txtUserPWD2" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtUserPWD2" ErrorMessage="请再次输入密码" Display="Dynamic" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtUserPWD2" ControlToCompare="txtUserPWD1" ErrorMessage="两次输入的密码不一致" Display="Dynamic" /></p>
        <p><asp:Button ID="btnSaveUser" runat="server" Text="保存" OnClick="btnSaveUser_Click" /></p>
    </asp:Panel>
</form>
</body>
</html>
