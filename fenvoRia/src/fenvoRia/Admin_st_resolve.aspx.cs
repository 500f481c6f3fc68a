/*
 * Shows statistics for the session's site over a date range, using the same date controls and
 * button flow as the referring-domain page. Show calls GetDate to load one visit table into
 * dtTimeSpan, which is passed as-is with no URL rewriting. That table then feeds a repeater and a
 * report viewer. The viewer is shown only when the report table's S1 column sums to something
 * other than zero.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
namespace fenvoRia
{
    public class Admin_st_resolve : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lbStartDate;
        protected Label lbEndDate;
        protected Button btnTd;
        protected Button btnYd;
        protected Button btn7d;
        protected Button btnMd;
        protected Button btnPro;
        protected Button btnNext;
        protected TextBox txtStartDate;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RangeValidator RangeValidator1;
        protected TextBox txtEndDate;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RangeValidator RangeValidator2;
        protected CompareValidator CompareValidator1;
        protected Button btnShowTime;
        protected Microsoft.Reporting.WebForms.ReportViewer Rpv_resolve;
        protected Repeater rptResolve;
        /// <summary>
        /// Filled by GetDate on each request and read by ShowResolve and ShowResolveReport; it is
        /// not kept across postbacks.
        /// </summary>
        private DataTable dtTimeSpan;//需要统计的时间
        protected string pvCount;
        protected string ipCount;
        protected string pvAvg;
        protected string mcCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request before the dates are touched.
            Fun_Power.chkWebid();
            // Only the first load calls Show; postback handlers call it themselves.
            if (!IsPostBack)
            {
                //初始化时间框
                txtStartDate.Text = DateTime.Now.ToShortDateString();
                txtEndDate.Text = DateTime.Now.ToShortDateString();
                lbStartDate.Text = txtStartDate.Text;
                lbEndDate.Text = txtEndDate.Text;
                Show();
            }

        }
        protected void Show()
        {
            // GetDate has to run first, because both display methods read dtTimeSpan.
            GetDate();
            ShowResolve();
            
            ShowResolveReport();
        }
         protected void ShowResolve()
        {
            FillTorptdayData(rptResolve, BLL_GetResolve.GetResolve(dtTimeSpan));
        }
        protected void ShowResolveReport()
        {
            DataTable myTable = BLL_GetResolve.GetResolveReport(dtTimeSpan);
            // The viewer starts hidden and is shown only when S1 does not sum to the text "0", so
            // an all-zero report leaves it hidden.
            Rpv_resolve.Visible = false;
            if (myTable.Compute("SUM(S1)", "").ToString() != "0")
            {
                Rpv_resolve.Visible = true;
                //显示报表数据
                Microsoft.Reporting.WebForms.ReportDataSource rptSource = new Microsoft.Reporting.WebForms.ReportDataSource("SystemRPT_DataTable1", myTable);
                // Clearing first keeps exactly one data source bound per refresh.
                Rpv_resolve.LocalReport.DataSources.Clear();
                Rpv_resolve.LocalReport.DataSources.Add(rptSource);
                Rpv_resolve.LocalReport.Refresh();
            }
        }
        /// <summary>
        /// 绑定到输出repeater上
        /// </summary>
        /// <param name="rpt">repeater的唯一ID标识</param>
        /// <param name="dt">数据源</param>
        protected void FillTorptdayData(Repeater rpt, DataTable dt)
        {
            rpt.DataSource = dt;
            rpt.DataBind();
        }

        /// <summary>
        /// 获取需要添加的数据
        /// </summary>
        protected void GetDate()
        {
            //调用数据库查询一次。
            string myWebId = Session["Webid"].ToString();
            DateTime myStartDate = Convert.ToDateTime(txtStartDate.Text);
            // Adding a day moves the end to the following midnight, so choosing the same start and
            // end day still covers that whole day.
            DateTime myEndDate = Convert.ToDateTime(txtEndDate.Text).AddDays(1);

            dtTimeSpan = BLL_WebSites.GetViewOnClick(myWebId, myStartDate, myEndDate);
        }
        protected void btnTd_Click(object sender, EventArgs e)
        {
            //点击今日按钮
            txtStartDate.Text = DateTime.Now.ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }
        protected void btnYd_Click(object sender, EventArgs e)
        {
            //点击昨日按钮
            txtStartDate.Text = DateTime.Now.AddDays(-1).ToShortDateString();
            txtEndDate.Text = DateTime.Now.AddDays(-1).ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }
        protected void btn7d_Click(object sender, EventArgs e)
        {
            // Six days back plus today makes a seven-day range.
            txtStartDate.Text = DateTime.Now.AddDays(-6).ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }
        protected void btnMd_Click(object sender, EventArgs e)
        {
            // The range runs from the 1st of this month to the day before the 1st of next month,
            // which is this month's last day.
            DateTime myDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            txtStartDate.Text = myDate.ToShortDateString();
            txtEndDate.Text = myDate.AddMonths(1).AddDays(-1).ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }
        protected void btnPro_Click(object sender, EventArgs e)
        {
            // Returning on invalid input keeps Convert.ToDateTime from parsing text that failed
            // the validators.
            if (!Page.IsValid) return;
            txtStartDate.Text = Convert.ToDateTime(txtStartDate.Text).AddDays(-1).ToShortDateString();
            txtEndDate.Text = Convert.ToDateTime(txtEndDate.Text).AddDays(-1).ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }
        protected void btnNext_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            // Each end moves forward a day but is capped at today's midnight, so repeated clicks
            // stop at today and the range can shrink to a single day.
            DateTime tmp = Convert.ToDateTime(txtStartDate.Text).AddDays(1);
            tmp = (tmp > Convert.ToDateTime(DateTime.Now.ToShortDateString())) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : tmp;
            DateTime tmp2 = Convert.ToDateTime(txtEndDate.Text).AddDays(1);
            tmp2 = (tmp2 > Convert.ToDateTime(DateTime.Now.ToShortDateString())) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : tmp2;
            txtStartDate.Text = tmp.ToShortDateString();
            txtEndDate.Text = tmp2.ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }
        protected void btnShowTime_Click(object sender, EventArgs e)
        {
            // Shows the typed range as entered, once the validators pass.
            if (!Page.IsValid) return;
            //查询按钮的点击
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }
    }
}
