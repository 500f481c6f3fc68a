/*
 * Shows the page for a site's code, given an id in the query string. With an id it reveals
 * pnWebCode and fills WebId and ServerUrl for the markup; without one it hides that panel and
 * shows pnErr.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.Admin_pelvara
{
    public partial class Admin_Web_Code : System.Web.UI.Page
    {
        /// <summary>
        /// Host plus the application path, built by GetServerUrl.
        /// </summary>
        public string ServerUrl;
        public string WebId;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (BLL.Fun_Public.Rq("id") != "")
            {
                pnWebCode.Visible = true;
                WebId = BLL.Fun_Public.Rq("id");
                ServerUrl = GetServerUrl();
            }
            else
            {
                pnWebCode.Visible = false;
                pnErr.Visible = true;

            }
        }

        /*-------------------------------------------------------
        获取服务器地址
        -------------------------------------------------------*/
        private string GetServerUrl()
        {
            string hostName = Request.ServerVariables["HTTP_HOST"].ToString();
            string urlName = Request.ServerVariables["Url"].ToLower();
            // The path is lowercased first so the folder name matches in any case; for a Url of
            // /stat/admin_pelvara/admin_web_code.aspx this keeps /stat, giving host plus /stat.
            urlName = urlName.Substring(0, urlName.LastIndexOf("/admin_pelvara/")).Trim();

            return hostName + urlName;

        }
    }
}
