/*
 * Shows search-engine statistics for a chosen date range as a repeater list and as a ReportViewer
 * chart. Every request first calls BLL.Fun_Power.chkWebid. The first load and each range button
 * set the range text boxes and labels, then call Show. GetDate loads rows for the session's Webid
 * into dtTimeSpan. BLL.BLL_GetEngine then shapes them twice, once for rptEngine and once for
 * rpv_engine, so both views always reflect the same range.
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

namespace fenvoRia
{
    public partial class Admin_st_engine : System.Web.UI.Page
    {
        /// <summary>
        /// Rebuilt by GetDate on every Show; it is not kept across postbacks, so it must be filled
        /// before ShowEngine or ShowEngineRepor read it.
        /// </summary>
        DataTable dtTimeSpan;
       
        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.Fun_Power.chkWebid();
            // Posted text box values survive postbacks, so the range starts at today only on the
            // first request.
            if (!Page.IsPostBack)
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
            ShowEngine();
            // Both views read dtTimeSpan, so GetDate has to come first.
            ShowEngineRepor();
        }
        protected void GetDate()
        {
            string wID = Session["Webid"].ToString();

            DateTime d1 = Convert.ToDateTime(txtStartDate.Text);
            // Adding a day to the end date makes a range of the 3rd to the 3rd run from midnight
            // of the 3rd to midnight of the 4th.
            DateTime d2 = Convert.ToDateTime(txtEndDate.Text).AddDays(1);
            dtTimeSpan = BLL.BLL_WebSites.GetViewOnClick(wID, d1, d2);


        }

        protected void ShowEngine()
        {

            FillTorptdayData(rptEngine, BLL.BLL_GetEngine.GetEngine(dtTimeSpan));
        }

        protected void FillTorptdayData(Repeater rpt, DataTable dt)
        {
            // The table is bound in the order GetEngine returns it; unlike the other statistics
            // pages, nothing is sorted here.
            rpt.DataSource = dt;
            rpt.DataBind();
        }

        protected void ShowEngineRepor()
        {
            rpv_engine.Visible = true;

            // The name given to ReportDataSource must match the dataset name used in the local
            // report definition, or the report gets no data.
            ReportDataSource rds = new ReportDataSource("engine_DataTable1", BLL.BLL_GetEngine.GetEngineReport(dtTimeSpan));

            // Clearing first leaves exactly one data source, so a repeat Show does not stack a
            // second copy.
            rpv_engine.LocalReport.DataSources.Clear();
            rpv_engine.LocalReport.DataSources.Add(rds);
            // Refresh makes the viewer render again with the new data during this request.
            rpv_engine.LocalReport.Refresh();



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
            // Seven days ending today: on the 10th, the start is the 4th.
            txtStartDate.Text = DateTime.Now.AddDays(-6).ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();


            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;

            Show();


        }

        protected void btnMd_Click(object sender, EventArgs e)
        {
            DateTime d = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            txtStartDate.Text = d.ToShortDateString();
            txtEndDate.Text = d.AddMonths(1).AddDays(-1).ToShortDateString();

            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;

            Show();
        }


        protected void btnPro_Click(object sender, EventArgs e)
        {
            // Validation must pass before the text boxes are parsed; both bounds then step back
            // one day.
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
            DateTime d1 = Convert.ToDateTime(txtStartDate.Text).AddDays(1);
            // Stepping forward never passes midnight today, built by parsing today's short date
            // string; a range already ending today keeps its end fixed.
            d1 = d1 > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : d1;

            DateTime d2 = Convert.ToDateTime(txtEndDate.Text).AddDays(1);
            d2 = d2 > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : d2;



            txtStartDate.Text = d1.ToShortDateString();
            txtEndDate.Text = d2.ToShortDateString();

            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;

            Show();
        }

        protected void btnShowTime_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;

            Show();

        }
    }
}
