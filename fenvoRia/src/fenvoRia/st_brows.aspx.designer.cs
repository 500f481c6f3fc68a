namespace fenvoRia
{
    public partial class Admin_st_brows
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lbStartDate;
        protected global::System.Web.UI.WebControls.Label lbEndDate;
        protected global::System.Web.UI.WebControls.Button btnTd;
        protected global::System.Web.UI.WebControls.Button btnYd;
        protected global::System.Web.UI.WebControls.Button btn7d;
        protected global::System.Web.UI.WebControls.Button btnMd;
        protected global::System.Web.UI.WebControls.Button btnPro;
        protected global::System.Web.UI.WebControls.Button btnNext;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator2;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.Button btnShowTime;
        protected global::Microsoft.Reporting.WebForms.ReportViewer rpv_brows;
        protected global::System.Web.UI.WebControls.Repeater rptBrows;
    }
}
