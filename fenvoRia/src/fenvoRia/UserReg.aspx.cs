/*
 * Registers a new user. On save, if every validator on the page passed, a Users object is built
 * from the cleaned name and the password and handed to BLL_Users.Add, and a script reports the
 * result. CustomValidator1_ServerValidate feeds into that check by failing when
 * BLL_Users.CheckUserName reports the name already exists.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;

namespace fenvoRia
{
    public partial class UserReg : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        //保存
        protected void btnSaveUser_Click(object sender, EventArgs e)
        {
            //首先判断输入是否为空
            if (Page.IsValid == true)
            {
                Users um = new Users();

                // Cleaned and trimmed the same way as in CustomValidator1_ServerValidate, so the
                // name checked is the name saved.
                um.UserName =Fun_Public.SafeRequest(txtUname.Text).Trim();
                um.UserPwd = txtUserPWD1.Text;
                if (BLL_Users.Add(um) == true)
                {
                    // On success the script alerts and then moves to Default.aspx.
                    Response.Write("<script>alert('注册成功！');location.href='Default.aspx';</script>");
                }
                else
                {

                    Response.Write("<script>alert('操作失败');</script>");
                }
            }
        }
        //防止用户名重复
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            string strName = Fun_Public.SafeRequest(txtUname.Text).Trim();

            string result = BLL_Users.CheckUserName(strName);

            // The result is parsed as an integer; above zero marks the name as taken, which makes
            // Page.IsValid false so nothing is saved, and a non-numeric result makes
            // Convert.ToInt32 throw.
            if (Convert.ToInt32(result) > 0)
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
