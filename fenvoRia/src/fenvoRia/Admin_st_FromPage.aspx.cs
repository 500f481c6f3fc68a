/*
 * Shows where current visitors to the session's site arrived from. Every request, postbacks
 * included, makes GetData load the last 15 minutes of clicks and set the visitor and view counts.
 * getOnLine then groups those rows by source page through BLL_GetFromPage and sorts them by fp1
 * descending. It binds one 13-row page to the repeater and rebuilds the page dropdown around the
 * posted selection.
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
public class Admin_st_FromPage : System.Web.UI.Page
{
    #region 成员
    private int wid;
    private DataTable dtOnline;
    protected int OnlineIP;
    protected int OnlinePV;
    protected HtmlForm form1;
    protected Label lbCurDate;
    protected DropDownList ddlPageIndex;
    protected Repeater rptOnline;
    #endregion


    protected void Page_Load(object sender, EventArgs e)
    {
        BLL.Fun_Power.chkWebid();
        wid = Convert.ToInt32(Session["Webid"].ToString());
        getOnLine();
        lbCurDate.Text = DateTime.Now.ToShortDateString();
    }
    /// <summary>
    /// 得到在线用户的数据
    /// </summary>
    protected void GetData()
    {
        DateTime dt = System.DateTime.Now;
        dtOnline = BLL.BLL_WebSites.GetViewOnClick(wid.ToString(), dt.AddMinutes(-15), dt);
        if (dtOnline.Rows.Count > 0)
        {
            // Distinct Mac values count visitors, while every row counts as a view; with no rows
            // both fields keep their default.
            OnlineIP = dtOnline.DefaultView.ToTable(true, "Mac").Rows.Count;
            OnlinePV = dtOnline.Rows.Count;
        }
    }
    protected void getOnLine()
    {
        GetData();

        //得到来访页面的URL
        //按访问量倒序

        DataView dv = BLL.BLL_GetFromPage.GetFromPage(dtOnline).DefaultView;
        
        dv.Sort = "fp1 DESC";
        //分页控件
        PagedDataSource pgd = new PagedDataSource();
        pgd.DataSource = dv;
        pgd.AllowPaging = true;
        pgd.PageSize = 13;
        //判断选中的页面是否合法
        int pageidx = 1;
        try
        {
            // On first load nothing is selected, so the conversion fails and the index drops to 0,
            // then to 1 below.
            pageidx = Convert.ToInt32(ddlPageIndex.SelectedValue);
        }
        catch (Exception)
        {

            pageidx = 0;
        }
        // Example: 30 rows make 3 pages, so a posted "5" or a 0 resets to page 1.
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
            // Items get only Text, which also serves as Value, so FindByValue matches; with zero
            // pages it returns null and the exception is caught so binding still happens.
            ddlPageIndex.Items.FindByValue(pageidx.ToString()).Selected = true;
        }
        catch (Exception)
        {

        }
        pgd.CurrentPageIndex = pageidx - 1;
        this.rptOnline.DataSource = pgd;
        rptOnline.DataBind();
    }
    protected string UrlFM(string url)
    {
        // An empty referrer shows a fixed label for direct entry or a bookmark instead of a blank.
        return url == "" ? "用户直接输入或者书签" : url;

    }
}
}
