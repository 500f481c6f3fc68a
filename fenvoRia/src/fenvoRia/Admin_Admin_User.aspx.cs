/*
 * Lets a logged-in user change their own password. Every request runs the two Fun_Power checks,
 * and the first load fills the read-only user name from the row found by the session UserId.
 * Saving needs all validators to pass, including CustomValidator2, which compares the hash of the
 * typed old password with the stored UserPWD; only then is BLL_Users.Edit called with the new
 * password.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;

namespace fenvoRia
{
public class Admin_Admin_User : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected Panel pnUserAdd;
    protected TextBox txtUserName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected HiddenField hdfUserId;
    protected TextBox txtOldPWD;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected CustomValidator CustomValidator2;
    protected TextBox txtUserPWD1;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox txtUserPWD2;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected CompareValidator CompareValidator1;
    protected Button btnSaveUser;
    protected HiddenField hdfOldPWD;
    protected void Page_Load(object sender, EventArgs e)
    {BLL.Fun_Power.chkLogin();
        BLL.Fun_Power.chkUser();
        if (!this.Page.IsPostBack)
        {
            FillUserInfo();
        }
    }
    protected void FillUserInfo()
    {
        // Session["UserId"] is read with ToString, so this relies on the login checks in Page_Load
        // having run first.
        DataTable dt = BLL_Users.GetUserInfo(Session["UserId"].ToString());
        if (dt.Rows.Count > 0)
        {
            this.txtUserName.Text = dt.Rows[0]["UserName"].ToString();
            // Disabled so the name shows but cannot be edited; the save below never reads it.
            this.txtUserName.Enabled = false;
           
            this.hdfUserId.Value = dt.Rows[0]["UserId"].ToString();

        }
    }
    protected void btnSaveUser_Click(object sender, EventArgs e)
    {
        if (this.Page.IsValid)
        {
            Users users = new Users();
            // The id comes from the session, not from hdfUserId, so the row edited is always the
            // logged-in user's.
            users.UserId = Convert.ToInt32(Session["UserId"].ToString());
            users.UserPwd = txtUserPWD1.Text;
            users.UserState = 1;
            if (BLL_Users.Edit(users))
            {
                // Setting location to '?' reloads the page as a fresh GET, so FillUserInfo runs
                // again.
                Response.Write("<script>alert('修改成功！');location.href='?';</script>");
            }
            else
            {
                Response.Write("<script>alert('操作失败');</script>");
            }
        }
    }
    protected void CustomValidator2_ServerValidate(object source, ServerValidateEventArgs args)
    {
        string oldPwdHash = Fun_Public.Get_MD5_Method(this.txtOldPWD.Text);
        DataTable dt = BLL_Users.GetUserInfo(Session["UserId"].ToString());
        // A missing row counts as a wrong old password, so an unknown session id can never pass.
        if (dt.Rows.Count == 0 || oldPwdHash != dt.Rows[0]["UserPWD"].ToString())
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
}
}
