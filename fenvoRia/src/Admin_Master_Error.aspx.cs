/*
 * Code-behind for a page that declares only a form and a panel; its load handler is empty, so the
 * page runs no server logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


public class Admin_admin_Master_Error : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected Panel Panel1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
