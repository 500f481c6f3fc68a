/*
 * Login page reached with a wid query value. Load sends a request without wid to Default.aspx,
 * fills the site and user totals, and, when BLL.BLL_WebSites.StatViewStype returns "1" for that
 * wid, stores the wid in Session["Webid"] and sends the top frame straight to the admin main page.
 * Otherwise the page offers two logins through BLL.Fun_Power.chkMaster: a user name with a
 * password, or the wid with a viewing password.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace fenvoRia
{
    public partial class login : System.Web.UI.Page
    {
        protected string webSum;
        protected string userSum;
        protected void Page_Load(object sender, EventArgs e)
        {
            //防止非法访问
            if (BLL.Fun_Public.Rq("wid") == null || BLL.Fun_Public.Rq("wid") == "")
            {
                // Passing true ends the response, so the rest of Page_Load runs only when wid is
                // present.
                Response.Redirect("Default.aspx", true);
            }

            getSum();

            string viewStype = BLL.BLL_WebSites.StatViewStype(BLL.Fun_Public.Rq("wid"));
            if (viewStype == "1")//如果允许查看统计
            {
                // The wid is stored as an integer string, so a non-numeric wid throws here; the
                // statistics pages read this key.
                Session["Webid"] = Convert.ToInt32(BLL.Fun_Public.Rq("wid")).ToString();
                Response.Write("<script>top.location.href='admin_pelvara/main.htm';</script>");
                // Response.End stops the login form from being rendered after the redirect script.
                Response.End();
            }
        }
        protected void getSum()
        {
            webSum = BLL.BLL_WebSites.GetWebSum();
            userSum = BLL.BLL_Users.GetUserSum();

        }

        protected void iBtnLogin_Click(object sender, ImageClickEventArgs e)
        {
            string strUserName = BLL.Fun_Public.SafeRequest(txtUserName.Text).Trim();
            string strPwd = txtUserPwd.Text;

            if (BLL.Fun_Power.chkMaster(strUserName, strPwd))
            {
                Response.Write("<script>top.location.href='admin_pelvara/main.htm';</script>");
                Response.End();
            }
            else
            {
                Response.Write("<script>alert('用户密码错误！');</script>");
                // Ending the response here leaves the alert script as the whole output.
                Response.End();

            }
        }
        protected void iBtnReg_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("userReg.aspx", true);
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            // The wid from the query string, passed through an int, stands in for the user name in
            // chkMaster alongside the typed password.
            string wid = Convert.ToInt32(BLL.Fun_Public.Rq("wid")).ToString();
            string strPwd = txtShowPwd.Text;

            if (BLL.Fun_Power.chkMaster(wid, strPwd))
            {
                Response.Write("<script>top.location.href='admin_pelvara/main.htm';</script>");
                Response.End();
            }
            else
            {
                Response.Write("<script>alert('用户密码错误！');</script>");

            }
        }

    }
}
