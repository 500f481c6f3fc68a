namespace fenvoRia
{
    public partial class Admin_st_PageUrl
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbCurDate;
        protected global::System.Web.UI.WebControls.DropDownList ddlPageIndex;
        protected global::System.Web.UI.WebControls.Repeater rptOLurl;
    }
}
