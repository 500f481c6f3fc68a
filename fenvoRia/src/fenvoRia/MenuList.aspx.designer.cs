namespace fenvoRia
{
    public partial class Admin_MenuList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Panel plMenu;
    }
}
