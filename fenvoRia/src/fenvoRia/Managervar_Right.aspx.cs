/*
 * Builds the summary page for the session's site. With no UserId in the session, Page_Load loads
 * two days of clicks and the per-day totals, then reads the site row. It breaks today's clicks
 * down by source domain and by page. Last, it works out totals, averages, today's projections,
 * yesterday's figures and record days into the protected website and pro objects. With a UserId
 * present, the user is redirected to a group-specific page instead. Call order matters because
 * each step reads fields set by the one before.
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

namespace fenvoRia
{
public class Managervar_Right : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected Label lbCurDate;
    protected GridView gvFromHost;
    protected GridView gvViewUrl;
    protected DropDownList ddlPageIndex;
    private DataTable dtSite;
    private DataTable dtTod;
    private DataTable dtCount;
    protected Model.WebSites website = new WebSites();
    protected Probably pro = new Probably();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Userid"] == null)
        {

            string REFERER = Request.ServerVariables["HTTP_REFERER"] ?? string.Empty;
            // IndexOf must be above 0, so the login check runs only when the referrer contains
            // that text after its first character.
            if (REFERER.ToLower().IndexOf("main.htm?s=show") > 0)
            {
                BLL.Fun_Power.chkLogin();
            }
            website.WebId = Convert.ToInt32(Session["Webid"]);
            // getdata must precede getToday and getGuaiKuang, which read dtSite and dtCount;
            // getSiteInfo must precede getGuaiKuang, which parses webStartDate and adds the
            // initial counts.
            getdata();
            getSiteInfo();
            getToday();
            pro.Webrank = Convert.ToInt32(BLL.BLL_WebSites.GetDayRank(website.WebId));
            // Runs after getToday so pro.td_alVisitor and yd_alVisitor are already set when
            // today's and yesterday's averages are computed.
            getGuaiKuang();
        }
        else
        {
            BLL.Fun_Power.chkLogin();
            // Groups "1" and "0" go to separate pages; any other value falls through, and the page
            // renders without loading data.
            if (Session["UserGroup"].ToString() == "1")
            {
                Response.Redirect("RightUser.aspx", true);
                Response.End();
            }
            else if (Session["UserGroup"].ToString() == "0")
            {
                Response.Redirect("RightAdmin.aspx", true);
                Response.End();
            }
        }

    }

    #region  成员区
    protected void getSiteInfo()
    {

        DataTable dtWeb = BLL.BLL_WebSites.GetWebSiteInfo(website.WebId.ToString());
        if (dtWeb.Rows.Count > 0)
        {
            website.WebName = dtWeb.Rows[0]["WebName"].ToString();
            website.WebUrl = dtWeb.Rows[0]["WebUrl"].ToString();
            website.webStartDate = Convert.ToDateTime(dtWeb.Rows[0]["AddTime"]).ToShortDateString();
            pro.webInitPV = Convert.ToInt32(dtWeb.Rows[0]["InitPV"]);
            pro.webInitIP = Convert.ToInt32(dtWeb.Rows[0]["InitIP"]);
        }
        else
        {
            // A missing site row ends the response here, so nothing after getSiteInfo runs.
            Response.Write("<script>alert('您查看的站点已经被删除！');location.href='admin_logout.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 根据网站ID得到统计数据
    /// </summary>
    protected void getdata()
    {
        DateTime dtTemp = System.DateTime.Now.AddDays(-1);
        // Round-tripping through the short date string drops the time, leaving yesterday's
        // midnight; adding two days then covers all of yesterday and today.
        DateTime sDate = Convert.ToDateTime(dtTemp.ToShortDateString());
        //前一天数据
        dtSite = BLL.BLL_WebSites.GetViewOnClick(website.WebId.ToString(), sDate, sDate.AddDays(2));
        dtCount = BLL.BLL_ViewDay.GetViewDay(website.WebId.ToString());
    }
    protected void getToday()
    {
        string year = DateTime.Now.Year.ToString();
        string month = DateTime.Now.Month.ToString();
        string day = DateTime.Now.Day.ToString();
        DataView dv = dtSite.DefaultView;
        // Keeps only rows whose vYear, vMonth and vDay match today, so dtTod is today's share of
        // the two-day window.
        dv.RowFilter = "vYear=" + year + " and vMonth=" + month + " and vDay=" + day;
        dtTod = dv.ToTable();
        if (dtTod.Rows.Count > 0)
        {
            ShowDomain();
            ShowUrl();
            // Runs only when today has rows; otherwise the visitor fields keep whatever value pro
            // already holds.
            ShowAlVistor();
        }
        else
        {
            this.gvFromHost.DataSource = null;
            this.gvFromHost.DataBind();
        }
    }
    /// <summary>
    /// 访问人数比较
    /// </summary>
    protected void ShowAlVistor()
    {
        pro.td_alVisitor = BLL.BLL_GetStatInfo.GetTDAlVistor(dtSite);
        pro.yd_alVisitor = BLL.BLL_GetStatInfo.ShowAlVistor(dtSite);
    }
    /// <summary>
    /// 统计URL
    /// </summary>
    protected void ShowUrl()
    {
        DataTable dt = new DataTable();
        for (int i = 0; i < 2; i++)
        {

            DataColumn dc;
            if (i == 1)
            {
                // Column u0 holds the page and u1 its count; FillTorptdayData sorts on u1, so
                // these names must stay.
                dc = new DataColumn("u" + i.ToString(), typeof(int));
            }
            else
            {
                dc = new DataColumn("u" + i.ToString(), typeof(string));
            }
            dc.ReadOnly = false;
            dt.Columns.Add(dc);
        }
        DataView dv = new DataView(dtTod);
        DataTable dtTemp = dv.ToTable(true, "UrlPage");
        for (int i = 0; i < dtTemp.Rows.Count; i++)
        {

            DataRow dr = dt.NewRow();
            dt.Rows.Add(dr);
            dt.Rows[i][0] = dtTemp.Rows[i][0].ToString();
            // Single quotes are doubled so a page address containing an apostrophe still forms a
            // valid filter; each distinct page gets the number of today's rows that name it.
            dt.Rows[i][1] = Convert.ToInt32(dtTod.Compute("Count(UrlPage)", "UrlPage='" + dt.Rows[i][0].ToString().Replace("'", "''") + "'"));

        }

        FillTorptdayData(gvViewUrl, dt);
    }
    /// <summary>
    /// 统计域名
    /// </summary>
    protected void ShowDomain()
    {
        for (int i = 0; i < dtTod.Rows.Count; i++)
        {
            // Each referrer is reduced in place to its domain before grouping, so dtTod's UrlFrom
            // values change for any later reader.
            dtTod.Rows[i]["UrlFrom"] = BLL.Fun_Public.GetDoMainOnStr(dtTod.Rows[i]["UrlFrom"].ToString());
        }
        DataTable dt = new DataTable();
        for (int i = 0; i < 2; i++)
        {

            DataColumn dc;
            if (i == 1)
            {
                dc = new DataColumn("dm" + i.ToString(), typeof(int));
            }
            else
            {
                dc = new DataColumn("dm" + i.ToString(), typeof(string));
            }
            dc.ReadOnly = false;
            dt.Columns.Add(dc);
        }
        DataView dv = dtTod.DefaultView;

        // Empty referrers are dropped so direct visits are not counted as a domain.
        dv.RowFilter = "UrlFrom<>''";
        DataTable dtTemp = dv.ToTable();

        DataTable dtgv = dtTemp.DefaultView.ToTable(true, "UrlFrom");
        for (int i = 0; i < dtgv.Rows.Count; i++)
        {

            DataRow dr = dt.NewRow();
            dt.Rows.Add(dr);
            dt.Rows[i][0] = dtgv.Rows[i][0].ToString();
            dt.Rows[i][1] = Convert.ToInt32(dtTemp.Compute("Count(UrlFrom)", "UrlFrom='" + dt.Rows[i][0].ToString().Replace("'", "''") + "'"));

        }



        DataView dvgv = dt.DefaultView;
        // Sorting dm1 descending lists the domains with the most of today's visits first.
        dvgv.Sort = "dm1 desc";
        this.gvFromHost.DataSource = dvgv;
        this.gvFromHost.DataBind();
    }

    protected void getGuaiKuang()
    {

        if (dtSite.Rows.Count > 0)
        {
            DateTime systemDate = System.DateTime.Now; //系统时间
            this.lbCurDate.Text = DateTime.Now.ToShortDateString();
            TimeSpan tSpan = systemDate.Subtract(Convert.ToDateTime(website.webStartDate));
            pro.WebDataSum = tSpan.Days; // 建站天数
            // A site started today gives 0 days, which is raised to 1 so the averages below never
            // divide by zero.
            pro.WebDataSum = pro.WebDataSum == 0 ? 1 : pro.WebDataSum;
            pro.pvCount = Convert.ToInt32(dtCount.Compute("SUM(pvCount)", "")); //历史总的浏览量
            pro.WebDayPVAvg = pro.pvCount / pro.WebDataSum;//平均浏览量
            pro.webViewSumPV = pro.webInitPV + pro.pvCount;
            pro.ipCount = Convert.ToInt32(dtCount.Compute("SUM(ipCount)", ""));
            pro.webViewSumIP = pro.webInitIP + pro.ipCount;
            pro.WebDayIPAvg = pro.ipCount / pro.WebDataSum;//日平均IP
            string getEval = "vYear=" + systemDate.Year + " and vMonth=" + systemDate.Month + " and vDay=" + systemDate.Day;
            //计算pv预计!!
            if (dtCount.Compute("SUM(pvCount)", getEval) == DBNull.Value)
            {
                pro.WebTodayPV = 0;
            }
            else
            {
                pro.WebTodayPV = Convert.ToInt32(dtCount.Compute("SUM(pvCount)", getEval));
            }
            double pronum = DateTime.Now.Hour;
            // Before 6 a.m. the elapsed hours are replaced by 0.1. Example: 120 views at 10
            // o'clock project 120/10*24 = 288, while 30 views at 3 o'clock project 30/0.1*24 =
            // 7200.
            pronum = pronum <= 5 ? 0.1 : pronum;//为预算时间太短时设一下初始值
            pro.yjTdPV = (Convert.ToInt32((pro.WebTodayPV / pronum) * 24)).ToString();
            //落实pv预计！
            getEval = "vYear=" + systemDate.Year + " and vMonth=" + systemDate.Month + " and vDay=" + systemDate.Day;
            if (dtCount.Compute("SUM(ipCount)", getEval) == DBNull.Value)//v前IP数
            {
                pro.WebTodayIP = 0;
            }
            else
            {
                pro.WebTodayIP = Convert.ToInt32(dtCount.Compute("SUM(ipCount)", getEval));

            }
            //计算IP预计!
            pro.yjTdIP = (Convert.ToInt32((pro.WebTodayIP / pronum) * 24)).ToString();
            //！落实IP预计								
            double getNum = pro.td_alVisitor == 0 ? 1 : pro.td_alVisitor;
            // Views per visitor today, with a zero visitor count treated as 1; 90 views over 30
            // visitors gives "3.00".
            pro.WebTodayAvg = (pro.WebTodayPV / getNum).ToString("0.00");
            try
            {
                DateTime yesterday = systemDate.AddDays(-1);
                // When yesterday has no rows, Compute returns DBNull and Convert.ToInt32 throws,
                // so the catch sets yesterday's figures to zero.
                pro.WebYestdayPV = Convert.ToInt32(dtCount.Compute("SUM(pvCount)", " vYear=" + yesterday.Year + " and vMonth=" + yesterday.Month + " and vDay=" + yesterday.Day));
                pro.WebYestdayIP = Convert.ToInt32(dtCount.Compute("SUM(ipCount)", " vYear=" + yesterday.Year + " and vMonth=" + yesterday.Month + " and vDay=" + yesterday.Day)); 
                double getNumYd = pro.yd_alVisitor == 0 ? 1 : pro.yd_alVisitor;
                pro.WebYesTodayAvg = (pro.WebYestdayPV / getNumYd).ToString("0.00");
            }
            catch (Exception)
            {
                pro.WebYestdayPV = 0;
                pro.WebYestdayIP = 0;
                pro.WebYesTodayAvg = "0";
            }

            DataView dv = dtCount.DefaultView;
            dv.Sort = "pvCount desc";
            DataTable dtHigh = dv.ToTable();
            // After the descending sort on pvCount, row 0 is the busiest day, shown as its count
            // followed by year-month-day in brackets.
            pro.theHightPV = dtHigh.Rows[0]["pvCount"].ToString() + " (" + dtHigh.Rows[0]["vYear"].ToString() + "-" + dtHigh.Rows[0]["vMonth"].ToString() + "-" + dtHigh.Rows[0]["vDay"].ToString() + ")";
            DataView dvip = dtCount.DefaultView;
            dvip.Sort = "ipCount desc";
            DataTable dtHighIP = dvip.ToTable();
            // The same default view is re-sorted on ipCount, so row 0 is now the day with the most
            // visitors.
            pro.theHightIP = dtHighIP.Rows[0]["ipCount"].ToString() + " (" + dtHighIP.Rows[0]["vYear"].ToString() + "-" + dtHighIP.Rows[0]["vMonth"].ToString() + "-" + dtHighIP.Rows[0]["vDay"].ToString() + ")";

        }
    }
    /// <summary>
    /// 填充数据
    /// </summary>
    /// <param name="gv"></param>
    /// <param name="dt"></param>
    protected void FillTorptdayData(GridView gv, DataTable dt)
    {
        DataView dv = dt.DefaultView;
        // The sort names u1, so this method only works with tables built like the one in ShowUrl.
        dv.Sort = "u1 desc";
        //分页控件
        PagedDataSource pgd = new PagedDataSource();
        pgd.DataSource = dv;
        pgd.AllowPaging = true;
        // Ten rows per page; the posted index goes through the same range check and dropdown
        // rebuild as the other lists, falling back to page 1.
        pgd.PageSize = 10;

        int pageidx = 1;
        try
        {
            pageidx = Convert.ToInt32(ddlPageIndex.SelectedValue);
        }
        catch (Exception)
        {

            pageidx = 0;
        }
        if (pageidx < 1 || pageidx > pgd.PageCount) pageidx = 1;
        try
        {
            ddlPageIndex.Items.Clear();
            for (int i = 1; i <= pgd.PageCount; i++)
            {

                ListItem listItem = new ListItem();
                listItem.Text = i.ToString();
                ddlPageIndex.Items.Add(listItem);
            }
            ddlPageIndex.Items.FindByValue(pageidx.ToString()).Selected = true;
        }
        catch (Exception)
        {

        }


        pgd.CurrentPageIndex = pageidx - 1;
        gv.DataSource = pgd;
        gv.DataBind();
    }
    #endregion
    #region  事件处理
    protected void ddlPageIndex_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    #endregion
}
}
