/*
 * Clears the Userid, UserPower, UserGroup and Webid session keys, then writes a script that shows
 * an alert and sends the top frame to the parent folder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_admin_logout : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Session["Userid"] = null;
        Session["UserPower"] = null;
        Session["UserGroup"] = null;
        Session["Webid"] = null;
        Response.Write("<script>alert('成功退出！');top.location.href='../';</script>");
    }
}
