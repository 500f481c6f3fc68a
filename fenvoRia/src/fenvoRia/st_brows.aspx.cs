/*
 * Browser statistics for the site id in session, over a chosen date range. Each button sets the
 * start and end text boxes, copies them to the display labels and calls Show. Show runs GetDate,
 * ShowBrows and ShowBrowsReport in that order, because both display steps read dtTimeSpan, which
 * GetDate fills. The repeater always gets the browser summary, while the report viewer appears
 * only when its data has a nonzero total. On the first load both dates default to today.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using Microsoft.Reporting.WebForms;
using System.Data.SqlClient;


namespace fenvoRia
{
    public partial class Admin_st_brows : System.Web.UI.Page
    {
        /// <summary>
        /// Visit rows for the selected range. GetDate fills them and both display methods read them
        /// within the same request.
        /// </summary>
        DataTable dtTimeSpan;
        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.Fun_Power.chkWebid();
            // Only on the first load; later requests depend on a button handler calling Show.
            if (!IsPostBack)
            {
                txtStartDate.Text = DateTime.Now.ToShortDateString();
                txtEndDate.Text = DateTime.Now.ToShortDateString();

                lbStartDate.Text = txtStartDate.Text;
                lbEndDate.Text = txtEndDate.Text;

                Show();

            }
               
        }


        protected void Show()
        {
            GetDate();
            ShowBrows();
            ShowBrowsReport();
        }

        protected void ShowBrows()
        {

            FillTorptdayData(this.rptBrows, BLL_GetBrowser.GetBrowser(dtTimeSpan));
        }

        protected void ShowBrowsReport()
        {
            DataTable dt = BLL_GetBrowser.GetBrowserReport(dtTimeSpan);

            this.rpv_brows.Visible = false;
            // Compute returns the total of column S1 as a string. The viewer stays hidden unless
            // that total is something other than 0, so a period with no data shows no chart.
            if (dt.Compute("SUM(S1)", "").ToString() != "0")
            {
                this.rpv_brows.Visible = true;
                // The name passed here must match the dataset name the local report expects.
                ReportDataSource rd = new ReportDataSource("SystemRPT_DataTable1", dt);

                // Earlier sources are cleared first so repeated Show calls don't stack datasets on
                // the report.
                this.rpv_brows.LocalReport.DataSources.Clear();
                this.rpv_brows.LocalReport.DataSources.Add(rd);
                this.rpv_brows.LocalReport.Refresh();
            }
        }
        protected void FillTorptdayData(Repeater rpt, DataTable dt)
        {


            rpt.DataSource = dt;
            rpt.DataBind();
        }


        protected void GetDate()
        {
            string wid = Session["Webid"].ToString();
            System.DateTime StartDate = Convert.ToDateTime(txtStartDate.Text);
            // One day is added to the end date so the whole end day is included: a range of the
            // 3rd to the 3rd queries from the 3rd 00:00 to the 4th 00:00.
            System.DateTime EndDate = Convert.ToDateTime(txtEndDate.Text).AddDays(1);

            dtTimeSpan = BLL_WebSites.GetViewOnClick(wid, StartDate, EndDate);
        }


        protected void btnTd_Click(object sender, EventArgs e)
        {
            txtStartDate.Text = DateTime.Now.ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();

            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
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
            // Seven days counting today: today minus 6 through today.
            txtStartDate.Text = DateTime.Now.AddDays(-6).ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();

            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        protected void btnMd_Click(object sender, EventArgs e)
        {
            // First to last day of the current month. Adding a month and subtracting a day gives
            // the 29th in a leap-year February.
            System.DateTime StartDate = new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            txtStartDate.Text = StartDate.ToShortDateString();
            txtEndDate.Text = StartDate.AddMonths(1).AddDays(-1).ToShortDateString();

            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;
            Show();
        }

        protected void btnPro_Click(object sender, EventArgs e)
        {
            // Moves both dates back one day, keeping the range's length, and only when validators
            // pass.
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

            // Moves both dates forward one day but caps each at today's date. With start on the
            // 1st and end on today the 5th, the result is the 2nd to the 5th, so a range touching
            // today shrinks from the start.
            System.DateTime StartDate = Convert.ToDateTime(txtStartDate.Text).AddDays(1);
            StartDate = StartDate > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : StartDate;

            System.DateTime EndDate = Convert.ToDateTime(txtEndDate.Text).AddDays(1);
            EndDate = EndDate > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : EndDate;

            txtStartDate.Text = StartDate.ToShortDateString();
            txtEndDate.Text = EndDate.ToShortDateString();

            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;

            Show();


        }

        protected void btnShowTime_Click(object sender, EventArgs e)
        {
            // Uses the dates typed into the boxes as they stand.
            if (!Page.IsValid) return;

            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;

            Show();
        }
    }
}
