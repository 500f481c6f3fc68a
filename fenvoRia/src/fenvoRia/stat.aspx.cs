/*
 * Returns JavaScript for an embeddable counter: the id query value picks the site and style picks
 * the markup written into the host page. A non-numeric id ends the response with nothing written.
 * If the site's cache entry is missing, StartSys is called and the cache is checked again. When
 * the entry is present, the script writes a tag that loads Count.aspx from this server with the
 * referrer, cookie values and screen width, followed by the markup for the style; otherwise it
 * writes Error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace fenvoRia
{
    public partial class stat : System.Web.UI.Page
    {
        /// <summary>
        /// wid and style come from the query string, wCount holds the total view count, and WebUrl
        /// holds the host plus the directory path.
        /// </summary>
        public string wid, style, wCount, WebUrl, Mac;
        protected void Page_Load(object sender, EventArgs e)
        {
            wid = BLL.Fun_Public.Rq("id");
            style = BLL.Fun_Public.Rq("style");
            if (BLL.Fun_Public.IsNumeric(wid) == false)
            {
                Response.End();
            }
            else
            {
                // The cache key wraps Url plus the id in literal single quotes, e.g. 'Url12' for
                // id 12.
                if (Cache["'Url" + wid + "'"] == null)
                {
                    BLL.Fun_Public.StartSys(wid);
                }
                WebUrl = GetServerUrl();

                if (Cache["'Url" + wid + "'"] != null)
                {
                    // This becomes the body of a JavaScript string. The escaped quotes close and
                    // reopen the literal so escape(document.referrer), the readCookie calls and
                    // screen.width are evaluated in the visitor's browser.
                    string sc = "<script src=http://" + WebUrl + "/Count.aspx?wid=" + wid + "&referer=\"+escape(document.referrer)+\"&Mac=\"+readCookie('stat_Mac')+\"&cs=\"+readCookie('stat_cs_" + wid + "')+\"&f=\"+readCookie('stat_f_" + wid + "')+\"&screenwidth=\"+(screen.width)+\"></script>";
                    Response.Write("document.write(\"" + sc + "\");");
                    string output = Output(style);
                    Response.Write(output);

                }
                else
                {
                    //当缓存没创建的时候输出错误提示
                    Response.Write("document.write(\"Error\")");
                }
            }
        }
        /// <summary>
        /// t1 writes the total view count, t2 adds today's and yesterday's counts, and p1 writes an
        /// image. All three link to login.aspx on this server with the site id; any other style,
        /// including none, writes an empty string.
        /// </summary>
        protected string Output(string style)
        {

            string output = "";
            switch (style)
            {
                case "t1":
                    wCount = BLL.BLL_WebSites.GetViewSum(wid);
                    output = "document.write(\"<a href='http://" + GetServerUrl() + "/login.aspx?wid=" + wid + "' target='_blank' alt='站长统计'>总访问量：" + wCount + " 次</a>\");";
                    break;
                case "t2":
                    wCount = BLL.BLL_WebSites.GetViewSum(wid);
                    string[] count = GetYesToday(wid);
                    string yes = count[0];
                    string tod = count[1];
                    output = "document.write(\"<a href='http://" + GetServerUrl() + "/login.aspx?wid=" + wid + "' target='_blank' alt='站长统计'>今日访问：[" + tod + "],昨日访问：[" + yes + "]总访问量：[" + wCount + "]</a>\");";
                    break;
                case "p1":
                    string imgUrl = "http://" + GetServerUrl() + "/img/01.gif";
                    string img = "<img src=" + imgUrl + " border='0' alt='站长统计' height=12 width=50>";
                    output = "document.write(\"<a href='http://" + GetServerUrl() + "/login.aspx?wid=" + wid + "' target='_blank' alt='站长统计'>" + img + "</a>\");";
                    break;
                default:
                    output = "document.write(\"\");";
                    break;
            }
            return output;

        }

        private string GetServerUrl()
        {
            string uHost = Request.ServerVariables["HTTP_HOST"].ToString();
            string uUrl = Request.ServerVariables["Url"].ToString();
            uUrl = uUrl.Substring(0, uUrl.LastIndexOf("/")).Trim();
            return uHost + uUrl;
        }

        /// <summary>
        /// 获取昨日和今日访问量
        /// </summary>
        /// <param name="wid"></param>
        /// <returns></returns>
        protected string[] GetYesToday(string wid)
        {

            DateTime now = DateTime.Now;
            // Truncating now to midnight makes the query span yesterday 00:00 to tomorrow 00:00.
            DateTime csdate = Convert.ToDateTime(now.ToString("yyyy-MM-dd"));
            DataTable dt = BLL.BLL_WebSites.GetViewOnClick(wid, csdate.AddDays(-1), csdate.AddDays(1));
            string[] count = new string[2];
            // Matches rows on day of month only. That is enough because the query already limits
            // rows to yesterday and today, which have different day numbers.
            count[0] = dt.Compute("Count(id)", "vDay=" + DateTime.Now.AddDays(-1).Day).ToString();
            count[1] = dt.Compute("Count(id)", "vDay=" + DateTime.Now.Day).ToString();

            return count;

        }

    }
}
