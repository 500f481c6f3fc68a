/*
 * Shows returning-visitor figures for one site over a date range, as a repeater table and, when
 * the S1 sum is not zero, a report chart. Every request calls the session web-id check, and the
 * first request starts with today as both start and end date. Date buttons rewrite the two text
 * boxes and mirror them into the labels before calling Show. Show must run GetDate first, because
 * the repeater and report methods both read the dtTimeSpan table it fills. Date text round-trips
 * through ToShortDateString and Convert.ToDateTime, both of which use the current culture.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using BLL;
using Model;

namespace fenvoRia
{
    /// <summary>
    /// Returning-visitor report page for the site whose id sits in Session["Webid"]; every handler
    /// whose dates are valid ends in Show(), which reloads the data for the dates in the two text
    /// boxes.
    /// </summary>
    public class Admin_pelvara_st_returnuser : System.Web.UI.Page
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
        protected ReportViewer rpv_returnUser;
        protected Repeater rptReturnUser;
        /// <summary>
        /// Visit data for the selected site and range, loaded by GetDate on each request; it is
        /// null on every new page instance until then.
        /// </summary>
        private DataTable dtTimeSpan;
        protected string pvCount;
        protected string ipCount;
        protected string pvAvg;
        protected string mcCount;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, before the first-load defaults.
            BLL.Fun_Power.chkWebid();
            if (!IsPostBack)
            {
                txtStartDate.Text = DateTime.Now.ToShortDateString();
                txtEndDate.Text = DateTime.Now.ToShortDateString();
                lbStartDate.Text = txtStartDate.Text;
                lbEndDate.Text = txtEndDate.Text;
                Show();
            }
        }

        #region 总体显示
        protected void Show()
        {
            //获取时间
            GetDate();
            //回访统计
            ShowRetrunUser();
            //回访报表
            ShowRetrunUserReport();
        }

        /// <summary>
        /// 回访统计报表
        /// </summary>
        protected void ShowRetrunUserReport()
        {
            DataTable dt = BLL_GetReturnUser.GetReturnUserReport(dtTimeSpan);
            rpv_returnUser.Visible = false;
            // Compute with an empty filter sums S1 over all rows. When that sum's text is "0", as
            // with three rows whose S1 values are all 0, the viewer stays hidden.
            if (dt.Compute("SUM(S1)", "").ToString() != "0")
            {
                rpv_returnUser.Visible = true;
                // The name must match the dataset name in the report definition.
                ReportDataSource rds = new ReportDataSource("SystemRPT_DataTable1", dt);
                // Clearing first keeps repeated Show calls from stacking data sources.
                rpv_returnUser.LocalReport.DataSources.Clear();
                rpv_returnUser.LocalReport.DataSources.Add(rds);
                rpv_returnUser.LocalReport.Refresh();
            }
        }

        /// <summary>
        /// 回访用户统计
        /// </summary>
        protected void ShowRetrunUser()
        {
            FillTorptdayData(rptReturnUser, BLL_GetReturnUser.GetReturnUser(dtTimeSpan));
        }

        //把bind 数据绑定
        protected void FillTorptdayData(Repeater rpt, DataTable dt)
        {
            rpt.DataSource = null;
            rpt.DataSource = dt;
            rpt.DataBind();
        }
        #endregion

        /// <summary>
        /// 获取当前统计网站的时间数据
        /// </summary>
        protected void GetDate()
        {
            // This is the session key the site list's ShowStat command sets.
            string webid = Session["Webid"].ToString();
            DateTime st = Convert.ToDateTime(txtStartDate.Text);
            // One day is added to the end so the range covers the whole end day: an end of day D
            // becomes midnight at the start of D+1.
            DateTime et = Convert.ToDateTime(txtEndDate.Text).AddDays(1);

            dtTimeSpan = BLL_WebSites.GetViewOnClick(webid, st, et);
        }

        #region 快捷查询
        /// <summary>
        /// 今天
        /// </summary>
        protected void btnTd_Click(object sender, EventArgs e)
        {
            // No Page.IsValid check here: both boxes are overwritten with generated dates before
            // Show parses them.
            txtStartDate.Text = DateTime.Now.ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        /// <summary>
        /// 昨天
        /// </summary>
        protected void btnYd_Click(object sender, EventArgs e)
        {
            txtStartDate.Text = DateTime.Now.AddDays(-1).ToShortDateString();
            txtEndDate.Text = DateTime.Now.AddDays(-1).ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        /// <summary>
        /// 近七天
        /// </summary>
        protected void btn7d_Click(object sender, EventArgs e)
        {
            // Today minus 6 through today is seven days, counting both ends.
            txtStartDate.Text = DateTime.Now.AddDays(-6).ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        /// <summary>
        /// 本月
        /// </summary>
        protected void btnMd_Click(object sender, EventArgs e)
        {
            // First day of this month. Adding a month and subtracting a day gives the last day,
            // e.g. day 1 to day 30 in a 30-day month.
            DateTime d = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            txtStartDate.Text = d.ToShortDateString();
            txtEndDate.Text = d.AddMonths(1).AddDays(-1).ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        /// <summary>
        /// 上一天
        /// </summary>
        protected void btnPro_Click(object sender, EventArgs e)
        {
            // Stops when the date validators fail, since the next lines parse the box text. Both
            // ends then move back a day, so the range width is kept.
            if (!Page.IsValid) return;
            txtStartDate.Text = Convert.ToDateTime(txtStartDate.Text).AddDays(-1).ToShortDateString();
            txtEndDate.Text = Convert.ToDateTime(txtEndDate.Text).AddDays(-1).ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        /// <summary>
        /// 下一天
        /// </summary>
        protected void btnNext_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            DateTime s = Convert.ToDateTime(txtStartDate.Text).AddDays(1);
            // Each end moves forward a day but not past today's midnight. A range from yesterday
            // to today becomes today to today, narrowing to one day.
            s = s > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : s;
            DateTime d = Convert.ToDateTime(txtEndDate.Text).AddDays(1);
            d = d > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : d;
            txtStartDate.Text = s.ToShortDateString();
            txtEndDate.Text = d.ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }
        #endregion

        /// <summary>
        /// Runs the query on dates typed in by hand, unless the validators on the page have
        /// found the text invalid.
        /// </summary>
        protected void btnShowTime_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            //经查询后
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }
    }
}
