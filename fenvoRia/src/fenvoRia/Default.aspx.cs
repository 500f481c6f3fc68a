/*
 * Front page that shows site and user totals and takes a login. Every load fills webSum and
 * userSum for the markup. The login button checks the typed name and password with
 * BLL.Fun_Power.chkMaster; on success a script sends the top frame to the admin main page, and on
 * failure a script shows an alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace fenvoRia
{
    public partial class _Default : System.Web.UI.Page
    {
        /// <summary>
        /// Read by the markup; set by getSum on every load, postbacks included.
        /// </summary>
        protected string webSum;
        protected string userSum;
        protected void Page_Load(object sender, EventArgs e)
        {
            getSum();
        }
        protected void getSum()
        {
            webSum = BLL.BLL_WebSites.GetWebSum();
            userSum = BLL.BLL_Users.GetUserSum();

        }

        protected void iBtnLogin_Click(object sender, ImageClickEventArgs e)
        {
            // The name is cleaned and trimmed, but the password is passed exactly as typed.
            string strUserName = BLL.Fun_Public.SafeRequest(txtUserName.Text).Trim();
            string strPwd = txtUserPwd.Text;

            if (BLL.Fun_Power.chkMaster(strUserName, strPwd))
            {
                Response.Write("<script>top.location.href='admin_pelvara/main.htm';</script>");
                // Ending the response stops anything after the redirect script from being written.
                Response.End();
            }
            else
            {
                Response.Write("<script>alert('用户密码错误！');</script>");
            }
        }


        protected void iBtnReg_Click(object sender, ImageClickEventArgs e)
        {
            Response.Redirect("userReg.aspx", true);
        }

    }
}
