/*
 * Shows traffic per day and per hour for one site over a date range, each as a repeater table and
 * a report chart. The first request takes its start and end dates from the st and et query values;
 * later requests change them through the date buttons or the page dropdown. Show fills the shared
 * dtTimeSpan table through GetDate and then builds two views. The daily view is paged 31 rows at a
 * time, with its chart shown only for pages of five rows or more; the hourly view's chart is
 * always shown. The page dropdown is rebuilt after each daily bind, and its selection carries
 * across date changes, clamped to the new page count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;
using BLL;
using Model;

namespace fenvoRia
{
    public class Admin_st_timeflux : System.Web.UI.Page
    {
        /// <summary>
        /// Filled by GetDate for the current request; ShowDay and ShowHour both read it, so GetDate
        /// must run first.
        /// </summary>
        private DataTable dtTimeSpan;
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
        protected RangeValidator RangeValidator1;
        protected TextBox txtEndDate;
        protected RangeValidator RangeValidator2;
        protected CompareValidator CompareValidator1;
        protected Button btnShowTime;
        protected ReportViewer rpvDay;
        protected DropDownList dpdListPageIndex;
        protected Repeater rptdayData;
        protected ReportViewer rpvHour;
        protected Repeater rptHourData;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request; only the first request reads the dates from the query string.
            BLL.Fun_Power.chkWebid();
            if (!IsPostBack)
            {
                string st = BLL.Fun_Public.Rq("st");
                string et = BLL.Fun_Public.Rq("et");
                lbStartDate.Text = st;
                lbEndDate.Text = et;
                txtStartDate.Text = st;
                txtEndDate.Text = et;
                Show();
            }
        }
        #region 小时绑定到Report中显示
        protected void ShowHour()
        {
            DataTable dt = BLL_GetHour.GetHour(dtTimeSpan);
            // The repeater is bound before ShowReportHour renames columns, so its templates see
            // the original column names.
            FillTorptdayData(rptHourData, dt);
            ShowReportHour(dt);
        }
        #endregion

        #region 天绑定到Report中显示
        protected void ShowDay()
        {
            // GetDay takes the raw box texts as well as the visit table.
            DataTable dt = BLL_GetDay.GetDay(dtTimeSpan, txtStartDate.Text, txtEndDate.Text);
            FillTorptdayData(rptdayData, dt, rpvDay);
        }
        protected void ShowReportDay(PagedDataSource pds)
        {
            rpvDay.Visible = false;
            // pds.Count is the number of rows on the current page, so a three-day range keeps the
            // chart hidden while a seven-day range shows it.
            if (pds.Count >= 5)
            {
                rpvDay.Visible = true;
                // The name must match the dataset name in the day report definition. Because the
                // source is the paged one, the chart shows only the current page.
                ReportDataSource rds = new ReportDataSource("timefluxDay_DataTable1", pds);
                // 在Report中绑定数据源
                rpvDay.LocalReport.DataSources.Clear();
                rpvDay.LocalReport.DataSources.Add(rds);
                // Refresh记得加啊
                rpvDay.LocalReport.Refresh();
            }
        }
        #endregion

        #region 小时绑定到Report中显示
        protected void ShowReportHour(DataTable dt)
        {
            int i;
            // Overwrites column 0 with 1, 2, 3 and so on in row order, so 24 rows are numbered 1
            // to 24.
            for (i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i][0] = i + 1;
            }
            // Renamed to the PV and IP names used by the hour report; this changes the table
            // itself.
            dt.Columns[1].ColumnName = "PV";
            dt.Columns[2].ColumnName = "IP";
            rpvHour.Visible = true;
            ReportDataSource rds = new ReportDataSource("timefluxHour_DataTable1", dt);
            // 在Report中绑定数据源
            rpvHour.LocalReport.DataSources.Clear();
            rpvHour.LocalReport.DataSources.Add(rds);
            // Refresh记得加啊
            rpvHour.LocalReport.Refresh();
        }
        #endregion
        #region 总体显示
        protected void Show()
        {
            GetDate();
            ShowDay();
            ShowHour();
        }
        protected void GetDate()
        {
            // Convert.ToInt32 parses the session value, which is then turned back into text for
            // GetViewOnClick.
            int webid = Convert.ToInt32(Session["Webid"]);
            DateTime st = Convert.ToDateTime(txtStartDate.Text);
            // One day is added so the whole end day is included.
            DateTime et = Convert.ToDateTime(txtEndDate.Text).AddDays(1);

            dtTimeSpan = BLL_WebSites.GetViewOnClick(webid.ToString(), st, et);
        }

        #region bind 数据绑定到tp上
        //把bind 数据绑定
        protected void FillTorptdayData(Repeater rpt, DataTable dt)
        {
            rpt.DataSource = dt;
            rpt.DataBind();
        }
        #endregion

        #region bind 数据绑定到tp上  到匿名方的 日表示
        //把bind 数据绑定
        protected void FillTorptdayData(Repeater rpt, DataTable dt, ReportViewer rpv)
        {
            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = dt.DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = 31;//31条
            // Same clamping as on the site list. 40 days give 2 pages, so a selected "2" becomes
            // index 1 and shows rows 32 to 40: nine rows, enough for the chart.
            int curpage = Convert.ToInt32(dpdListPageIndex.SelectedItem.Text);
            curpage = curpage < 0 ? 0 : curpage;
            curpage = curpage > pds.PageCount ? pds.PageCount : curpage;
            pds.CurrentPageIndex = curpage - 1;//显示当前页
            rpt.DataSource = pds;
            rpt.DataBind();
            // The chart gets the same current page as the repeater, before the dropdown is
            // rebuilt.
            ShowReportDay(pds);//显示匿名方的统计
            FillTodpdPageIndex(pds.PageCount, curpage);//调用
        }

        /// <summary>
        /// 填充下拉
        /// </summary>
        /// <param name="size"></param>
        /// <param name="Cur"></param>
        protected void FillTodpdPageIndex(int size, int Cur)
        {
            // Rebuilt to list pages 1 to size and reselect Cur; with no rows the list is left
            // empty.
            dpdListPageIndex.Items.Clear();
            for (int i = 1; i <= size; i++)
            {
                ListItem li = new ListItem();
                li.Text = i.ToString();
                dpdListPageIndex.Items.Add(li);
            }
            if (dpdListPageIndex.Items.FindByText(Cur.ToString()) != null)
            {
                dpdListPageIndex.Items.FindByText(Cur.ToString()).Selected = true;
            }
        }

        /// <summary>
        /// 选择当前索引触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void dpdListPageIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Show rereads both date boxes and picks up the newly selected page.
            Show();
        }
        #endregion
        #endregion

        protected void btnShowTime_Click(object sender, EventArgs e)
        {
            // Stops when the page validators fail, before any date text is parsed.
            if (!Page.IsValid) return;
            //经查询后
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            // The same three steps as Show, in the same order.
            GetDate();
            ShowDay();
            ShowHour();
        }

        protected void btnPro_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            // Both ends move back one day, keeping the range width.
            txtStartDate.Text = Convert.ToDateTime(txtStartDate.Text).AddDays(-1).ToShortDateString();
            txtEndDate.Text = Convert.ToDateTime(txtEndDate.Text).AddDays(-1).ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        protected void btnNext_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            DateTime s = Convert.ToDateTime(txtStartDate.Text).AddDays(1);
            // Each end moves forward a day, capped at today's midnight. A range ending today
            // therefore shifts only its start until both ends reach today.
            s = s > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : s;
            DateTime d = Convert.ToDateTime(txtEndDate.Text).AddDays(1);
            d = d > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : d;
            txtStartDate.Text = s.ToShortDateString();
            txtEndDate.Text = d.ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }


        #region 快捷查询
        protected void btnTd_Click(object sender, EventArgs e)
        {
            // Quick ranges overwrite both boxes, so no validity check is needed before Show parses
            // them.
            txtStartDate.Text = DateTime.Now.ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            // The page dropdown keeps its selection, so the page is clamped to the new range: page
            // 2 with a one-day range becomes page 1.
            Show();
        }

        protected void btnYd_Click(object sender, EventArgs e)
        {
            txtStartDate.Text = DateTime.Now.AddDays(-1).ToShortDateString();
            txtEndDate.Text = DateTime.Now.AddDays(-1).ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        protected void btn7d_Click(object sender, EventArgs e)
        {
            // Seven days, counting both ends.
            txtStartDate.Text = DateTime.Now.AddDays(-6).ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        protected void btnMd_Click(object sender, EventArgs e)
        {
            // First to last day of the current month.
            DateTime d = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            txtStartDate.Text = d.ToShortDateString();
            txtEndDate.Text = d.AddMonths(1).AddDays(-1).ToShortDateString();
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        #endregion
    }
}
