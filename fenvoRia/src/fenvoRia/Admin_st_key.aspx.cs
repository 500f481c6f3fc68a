/*
 * Lists incoming search keywords for a chosen date range, 13 to a page, with a drop-down to pick
 * the page. Every request first calls BLL.Fun_Power.chkWebid. The first load, the range buttons
 * and a change of page all call Show, which reloads rows for the session's Webid into dtTimeSpan
 * and passes them through BLL.BLL_GetKeyWord.GetKey. FillTorptdayData sorts the result, works out
 * the page count, rebuilds ddlPageIndex and binds the chosen page to rptKeyWord. The selected page
 * is read before the list is rebuilt, so it survives a change of date range if it is still in
 * range.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace fenvoRia
{
    public partial class Admin_st_key : System.Web.UI.Page
    {
        /// <summary>
        /// Per-request field filled by GetDate; ShowKey reads it, so GetDate must run first.
        /// </summary>
        DataTable dtTimeSpan;
        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.Fun_Power.chkWebid();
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
            // Show refetches the data every time, even when only the page number changes.
            GetDate();
            ShowKey();
        }
        // 显示来路关键词统计
        protected void ShowKey()
        {

            FillTorptdayData(rptKeyWord, BLL.BLL_GetKeyWord.GetKey(dtTimeSpan));
        }

        protected void FillTorptdayData(Repeater rpt, DataTable dt)
        {
            DataView dv = dt.DefaultView;
            // K2 descending puts the keywords with the highest K2 values first.
            dv.Sort = "K2 DESC";

            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = dv;
            pds.AllowPaging = true;
            pds.PageSize = 13;
            int pageIndx=1;

            try
            {
                // The selection from the last render is read before the list is cleared below; an
                // empty or non-numeric value throws and becomes 0.
                pageIndx = Convert.ToInt32(ddlPageIndex.SelectedValue);

            }
            catch (Exception)
            {
                pageIndx = 0;
            }
            // Zero or anything past the last page falls back to page 1: with 30 rows, PageCount is
            // 3, so a selected 5 becomes 1.
            if (pageIndx < 1 || pageIndx > pds.PageCount) pageIndx = 1;
            try
            {
                ddlPageIndex.Items.Clear();
                // Items get text only, and a ListItem with no value uses its text as value, so
                // FindByValue finds the page number.
                for (int i = 1; i <= pds.PageCount; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = i.ToString();
                    ddlPageIndex.Items.Add(li);
                }
                // Any exception while rebuilding or selecting is swallowed, and binding still goes
                // ahead.
                ddlPageIndex.Items.FindByValue(pageIndx.ToString()).Selected = true;

            }
            catch (Exception)
            {


            }
            // The drop-down counts from 1 but CurrentPageIndex from 0, so page 1 is index 0.
            pds.CurrentPageIndex = pageIndx - 1;

            rpt.DataSource = pds;
            rpt.DataBind();
        }


        protected void GetDate()
        {
            string wID = Session["Webid"].ToString();

            DateTime d1 = Convert.ToDateTime(txtStartDate.Text);
            // A range of the 7th to the 7th passes midnight of the 7th and of the 8th, so the
            // whole end day counts.
            DateTime d2 = Convert.ToDateTime(txtEndDate.Text).AddDays(1);
            dtTimeSpan = BLL.BLL_WebSites.GetViewOnClick(wID, d1, d2);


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
            // First day of this month to its last: in a 31-day month the 1st plus a month minus a
            // day is the 31st.
            txtEndDate.Text = d.AddMonths(1).AddDays(-1).ToShortDateString();

            lbStartDate.Text = txtStartDate.Text;
            lbEndDate.Text = txtEndDate.Text;

            Show();
        }


        protected void btnPro_Click(object sender, EventArgs e)
        {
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
            // Each bound moves ahead a day but not past midnight today.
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

        /// <summary>
        /// The new selection is read inside FillTorptdayData, so calling Show is enough to bind
        /// that page.
        /// </summary>
        protected void ddlPageIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            Show();
        }
    }
}
