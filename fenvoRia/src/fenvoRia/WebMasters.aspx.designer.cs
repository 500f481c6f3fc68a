namespace fenvoRia
{
    public partial class Admin_Master_WebMasters
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pnUserList;
        protected global::System.Web.UI.WebControls.GridView gvUserList;
        protected global::System.Web.UI.WebControls.DropDownList dpdListPageIndex;
        protected global::System.Web.UI.WebControls.Panel pnUserAdd;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.HiddenField hdfUserId;
        protected global::System.Web.UI.WebControls.TextBox txtUserPWD1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox txtUserPWD2;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.RadioButtonList rBtnList;
        protected global::System.Web.UI.WebControls.Button btnSaveUser;
        protected global::System.Web.UI.WebControls.HiddenField hdfOldPWD;
    }
}
