/*
 * Shows which pages of the session's site were viewed in the last 15 minutes, sorted by fp1
 * descending, 13 per page. Page_Load checks the site id and reads it into wid. getOnLine then
 * calls GetData, which fills dtOnline and the two online counters, and binds the grouped page list
 * to the repeater.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using BLL;

namespace fenvoRia
{
    public partial class Admin_st_PageUrl : System.Web.UI.Page
    {
        /// <summary>
        /// OnlineIP counts distinct Mac values and OnlinePV counts rows in the 15-minute window.
        /// Both stay 0 when no rows are found.
        /// </summary>
        protected int OnlineIP;
        protected int OnlinePV;
        int wid;
        DataTable dtOnline;
        protected void Page_Load(object sender, EventArgs e)
        {

            BLL.Fun_Power.chkWebid();
            wid = Convert.ToInt32(Session["Webid"].ToString());
            getOnLine();
            lbCurDate.Text = DateTime.Now.ToShortDateString();

        }

        protected void GetData()
        {
            DateTime now = DateTime.Now;
            dtOnline = BLL.BLL_WebSites.GetViewOnClick(wid.ToString(), now.AddMinutes(-15), now);
            if (dtOnline.Rows.Count > 0)
            {
                // ToTable(true, Mac) keeps one row per distinct Mac, so 5 views from 2 Macs give
                // IP 2 and PV 5.
                OnlineIP = dtOnline.DefaultView.ToTable(true, new string[] { "Mac" }).Rows.Count;
                OnlinePV = dtOnline.Rows.Count;
            }
           
        }


        protected void getOnLine()
        {
            GetData();
            DataView dv = BLL_GetPageUrl.GetPageUrl(dtOnline).DefaultView;
            dv.Sort = "fp1 DESC";
            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = dv;
            pds.AllowPaging = true;
            pds.PageSize = 13;
            int pageIndex = 1;

            // A value that fails to parse becomes 0, and the next check turns anything outside
            // 1..PageCount into 1, so the first page is the fallback.
            try
            {
                pageIndex = Convert.ToInt32(this.ddlPageIndex.SelectedValue);

            }
            catch (Exception)
            {
                pageIndex = 0;
            }

            if (!(pageIndex >= 1 && pageIndex <= pds.PageCount)) pageIndex = 1;
            // Each list item's value equals its text, so FindByValue finds the page number. With
            // no pages the lookup returns null, and the empty catch absorbs the resulting
            // exception.
            try
            {
                this.ddlPageIndex.Items.Clear();
                for (int i = 1; i <= pds.PageCount; i++)
                {
                    ListItem li = new ListItem();
                    li.Text = i.ToString();
                    this.ddlPageIndex.Items.Add(li);
                }


                this.ddlPageIndex.Items.FindByValue(pageIndex.ToString()).Selected = true;
            }
            catch (Exception)
            {
            }
            pds.CurrentPageIndex = pageIndex - 1;
            this.rptOLurl.DataSource = pds;
            this.rptOLurl.DataBind();
        }
    }
}
