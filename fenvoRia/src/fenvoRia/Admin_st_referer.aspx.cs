/*
 * Reports where visits to the session's site came from over a chosen date range. The two date text
 * boxes hold the range and the two labels echo it; each button handler rewrites them and calls
 * Show. Show loads the range's clicks into dtTimeSpan once and passes that table to BLL_GetReferer
 * to fill three repeaters (external links, direct entries, in-site references) and the ranking
 * report. Postbacks draw nothing by themselves, so any handler that changes the dates must call
 * Show.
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
public class Admin_st_referer : System.Web.UI.Page
{
    DataTable dtTimeSpan;
    protected string outPV;
    protected string outIP;
    protected string outCA;
    protected string outAVG;
    protected string outPers;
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
    protected ReportViewer rpv_Referer;
    protected Repeater rptOutData;
    protected Repeater rptInstData;
    protected Repeater rptZhanNei;
    protected void Page_Load(object sender, EventArgs e)
    {BLL.Fun_Power.chkWebid();
        // Only the first load defaults the range to today; later requests rely on the button
        // handlers to call Show.
        if (!IsPostBack)
        {
            this.txtStartDate.Text = DateTime.Now.ToShortDateString();
            this.txtEndDate.Text = DateTime.Now.ToShortDateString();
            this.lbStartDate.Text = this.txtStartDate.Text;
            this.lbEndDate.Text = this.txtEndDate.Text;
            Show();
        }
    }
    #region  成员
    protected void GetDate()
    {
        int wid=Convert.ToInt32(Session["Webid"]);
        DateTime sDate = Convert.ToDateTime(this.txtStartDate.Text);
        // The end date moves to the next midnight so visits during the end day itself fall before
        // eDate; a one-day range on the 5th asks from the 5th to the 6th.
        DateTime eDate = Convert.ToDateTime(this.txtEndDate.Text).AddDays(1);
       dtTimeSpan = BLL.BLL_WebSites.GetViewOnClick(wid.ToString(), sDate, eDate);
        //按条件查询的来源页//选中日期
    }
    /// <summary>
    /// 绘制报表
    /// </summary>
    protected void Show()
    {

        // GetDate must run first because every display step below reads dtTimeSpan.
        GetDate();
       
        FillTorptdayData(rptOutData, BLL.BLL_GetReferer.ShowOutPage(dtTimeSpan)); //显示外部链入
        FillTorptdayData(rptInstData, BLL.BLL_GetReferer.ShowInput(dtTimeSpan));//显示直接输入
        FillTorptdayData(rptZhanNei, BLL.BLL_GetReferer.ShowZhanNei(dtTimeSpan)); //显示站内引用
        ShowReportView(); //绘报表

    }
    /// <summary>
    /// 报表插件_显示
    /// </summary>
    protected void ShowReportView()
    {
        rpv_Referer.Visible = true;
        DataTable dtReport = BLL.BLL_GetReferer.ShowRefererReport(dtTimeSpan);//得到来源排行数据
        // The name must match the dataset named in the local report definition, or the report
        // finds no data.
        Microsoft.Reporting.WebForms.ReportDataSource rds = new Microsoft.Reporting.WebForms.ReportDataSource("referer_DataTable1", dtReport); //绑定
        // Clearing first keeps repeated Show calls from stacking data sources.
        rpv_Referer.LocalReport.DataSources.Clear();
        rpv_Referer.LocalReport.DataSources.Add(rds);
        rpv_Referer.LocalReport.Refresh(); //报表刷新

    }

    /// <summary>
    /// 截断字符串
    /// </summary>
    protected string StrLen25(string s)
    {
        // Example: a 30-character string keeps its first 25 characters plus "...", so at most 28
        // characters come back.
        if (s.Length > 25)
        {
            return s.Substring(0, 25) + "...";
        }
        else
        {
            return s;
        }
    }
    /// <summary>
    /// 填充数据
    /// </summary>
    protected void FillTorptdayData(Repeater rpt, DataTable dt)
    {
        rpt.DataSource = dt;
        rpt.DataBind();
    }
    #endregion

    #region 事件处理

    protected void btnPro_Click(object sender, EventArgs e)
    {
        // The shift parses the text boxes, so it runs only after the date validators pass.
        if (!Page.IsValid) return;
        txtStartDate.Text = Convert.ToDateTime(this.txtStartDate.Text).AddDays(-1).ToShortDateString();
        txtEndDate.Text = Convert.ToDateTime(this.txtEndDate.Text).AddDays(-1).ToShortDateString();
        lbStartDate.Text = txtStartDate.Text;
        lbEndDate.Text = txtEndDate.Text;
        Show();

    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        if (!Page.IsValid) return;
        DateTime sDate = Convert.ToDateTime(this.txtStartDate.Text).AddDays(1);
        DateTime eDate = Convert.ToDateTime(this.txtEndDate.Text).AddDays(1);
        // Both ends are capped at today's midnight; with a range of the 5th to the 6th and today
        // the 6th, the result is the 6th to the 6th.
        sDate = sDate > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : sDate;
        eDate = eDate > Convert.ToDateTime(DateTime.Now.ToShortDateString()) ? Convert.ToDateTime(DateTime.Now.ToShortDateString()) : eDate;
        txtStartDate.Text = sDate.ToShortDateString();
        txtEndDate.Text = eDate.ToShortDateString();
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
    protected void btnTd_Click(object sender, EventArgs e)
    {
        // The quick-range buttons skip the validity check because they overwrite both dates before
        // use.
        this.txtStartDate.Text = DateTime.Now.ToShortDateString();
        this.txtEndDate.Text = DateTime.Now.ToShortDateString();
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
        // Today minus six days through today spans seven days.
        txtStartDate.Text = DateTime.Now.AddDays(-6).ToShortDateString();
        txtEndDate.Text = DateTime.Now.ToShortDateString();
        lbStartDate.Text = txtStartDate.Text;
        lbEndDate.Text = txtEndDate.Text;
        Show();
    }

    protected void btnMd_Click(object sender, EventArgs e)
    {
        DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

        txtStartDate.Text = dt.ToShortDateString();
        // The first of next month minus one day gives this month's last day, for example 28
        // February in a non-leap year.
        txtEndDate.Text = dt.AddMonths(1).AddDays(-1).ToShortDateString();
        lbStartDate.Text = txtStartDate.Text;
        lbEndDate.Text = txtEndDate.Text;
        Show();

    }
    #endregion
    protected void rptOutData_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {

    }
}
}
