/*
 * Manages the websites visible to the logged-in user. Three panels (add/edit form, site list,
 * account password) are switched on or off depending on the query string and on which grid command
 * or button fired. Without ac=Add, the list is rebound on every load, postbacks included, using
 * the power string kept in session. The hidden field hdfWebId carries the chosen site id from an
 * edit or password command to the save button on the next postback. The statistics command instead
 * puts the id into Session["Webid"] and opens the main page.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BLL;
using Model;

namespace web.Admin_pelvara
{
    public class Admin_WebSite : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Panel pnWebAdd;
        protected TextBox txtWebName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtWebUrl;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox txtInitPV;
        protected RangeValidator RangeValidator1;
        protected TextBox txtInitIP;
        protected RangeValidator RangeValidator2;
        protected RadioButtonList rBtnShowStype;
        protected Button btnSaveWebSite;
        protected Button btnEditSave;
        protected HiddenField hdfWebId;
        protected Panel pnWebList;
        protected GridView gvWebList;
        protected Panel pnAddUser;
        protected TextBox txtUserPWD1;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox txtUserPWD2;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected CompareValidator CompareValidator1;
        protected Button btnSaveUser;
        protected HiddenField webid;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both checks run first on every request, before any panel is shown or data is read.
            Fun_Power.chkLogin();
            Fun_Power.chkUser();
            // ac=Add shows only the add form; every other request shows the list.
            if (Fun_Public.Rq("ac") == "Add")
            {
                pnWebAdd.Visible = true;
                pnWebList.Visible = false;
                pnAddUser.Visible = false;
            }
            else
            {
                pnWebAdd.Visible = false;
                pnAddUser.Visible = false;
                pnWebList.Visible = true;
                // Because the grid is rebound before the events run, its DataKeys are filled by
                // the time the row handlers read them.
                GetWebList();
            }
        }
        /// <summary>
        /// 绑定当前网站列表数据
        /// </summary>
        private void GetWebList()
        {
            // Only the sites matching the session's UserPower string are listed.
            DataTable myTable = BLL_WebSites.GetWebsitesInPower(Session["UserPower"].ToString());
            gvWebList.DataSource = myTable;
            // Setting WebId as the key lets the row handlers get a site id through
            // DataKeys[rowIndex][0].
            gvWebList.DataKeyNames = new String[] { "WebId" };
            gvWebList.DataBind();
        }

        protected void btnSaveWebSite_Click(object sender, EventArgs e)
        {
            WebSites myWebSite = new WebSites();
            // Only the name goes through SafeRequest; the URL is stored as typed, and the two
            // counts are parsed with Convert.ToInt32.
            myWebSite.WebName = Fun_Public.SafeRequest(txtWebName.Text);
            myWebSite.WebUrl = txtWebUrl.Text;
            myWebSite.UserId = Convert.ToInt32(Session["Userid"].ToString());
            myWebSite.ViewStype = Convert.ToInt32(rBtnShowStype.SelectedValue);
            myWebSite.InitPV = Convert.ToInt32(txtInitPV.Text);
            myWebSite.InitIP = Convert.ToInt32(txtInitIP.Text);

            if (BLL_WebSites.Add(myWebSite))
            {
                //如果是普通管理员则直接跳到统计主页面
                Response.Write("<script>alert('添加成功！');location.href='?';</script>");
                DataTable dt = BLL_Users.GetUserInfo(Session["Userid"].ToString());
                if (Fun_Power.steupMaster(dt))
                {
                    // The top window navigates to main.htm, and Response.End stops any further
                    // output.
                    Response.Write("<script>top.location.href='main.htm';</script>");
                    Response.End();
                }
            }
            else
            {
                Response.Write("<script>alert('操作失败！');</script>");
            }
        }

        protected void gvWebList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int webid = Convert.ToInt32(gvWebList.DataKeys[e.RowIndex][0]);
            if(BLL_WebSites.Delete(webid))
            {
               // location.href='?' reloads without the query string, which brings back the list.
               Response.Write("<script>alert('成功删除！');location.href='?';</script>");
            }
            else
            {
                Response.Write("<script>alert('操作失败！');</script>");
            }
        }

        protected void gvWebList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows have index -1, so only data rows get the hover colours and
            // the delete prompt.
            if (e.Row.RowIndex >= 0)
            {

                e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#66FF66';");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor='';");
                //增加删除确认提示框 
                ((LinkButton)(e.Row.Cells[7].Controls[0])).Attributes.Add("onclick", "return confirm('确认要删除吗？');");

            }
        }

        protected void gvWebList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            //修改网站
            pnAddUser.Visible = false;
            pnWebList.Visible = false;
            pnWebAdd.Visible = true;
            // Swapping the buttons sends the filled form to btnEditSave_Click instead of the add
            // handler.
            btnSaveWebSite.Visible = false;
            btnEditSave.Visible = true;
            string webid = gvWebList.DataKeys[e.NewEditIndex][0].ToString();
            DataTable dt = BLL_WebSites.GetWebSiteInfo(webid);
            if (dt.Rows.Count > 0)
            {
                txtWebName.Text = dt.Rows[0]["webName"].ToString();
                txtWebUrl.Text = dt.Rows[0]["webUrl"].ToString();
                // The id is kept in the hidden field so the save button can read it on the next
                // postback.
                hdfWebId.Value = dt.Rows[0]["webid"].ToString();
                txtInitPV.Text = dt.Rows[0]["InitPV"].ToString();
                txtInitIP.Text = dt.Rows[0]["InitIP"].ToString();
                // FindByValue returns null when no item matches the stored ViewStype, and then
                // setting Selected throws.
                rBtnShowStype.Items.FindByValue(dt.Rows[0]["ViewStype"].ToString()).Selected = true;
            }
            


        }

        protected void btnEditSave_Click(object sender, EventArgs e)
        {
            //保存修改网站信息
            Fun_Power.chkPower(hdfWebId.Value);
            WebSites myWebSite = new WebSites();
            myWebSite.WebName = Fun_Public.SafeRequest(txtWebName.Text);
            myWebSite.WebUrl = txtWebUrl.Text;
            // The id comes from the hidden field, so Edit updates the site chosen in
            // gvWebList_RowEditing.
            myWebSite.WebId = Convert.ToInt32(hdfWebId.Value);
            myWebSite.ViewStype = Convert.ToInt32(rBtnShowStype.SelectedValue);
            myWebSite.InitPV = Convert.ToInt32(txtInitPV.Text);
            myWebSite.InitIP = Convert.ToInt32(txtInitIP.Text);

            if (BLL_WebSites.Edit(myWebSite))
            {
                Response.Write("<script>alert('修改成功！');location.href='?';</script>");
            }
            else
            {
                Response.Write("<script>alert('操作失败！');</script>");
            }
        }

        protected void gvWebList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "setPWD")
            {
                pnAddUser.Visible = true;
                pnWebAdd.Visible = false;
                pnWebList.Visible = false;
                // The command argument is the site id; btnSaveUser_Click later uses it as the
                // account's user name.
                hdfWebId.Value = e.CommandArgument.ToString();
            }
            else if (e.CommandName == "ShowStat")
            {
                // The chosen site becomes the session site id that the statistics pages read. A
                // new window opens the main page, and the response ends here.
                Session["Webid"] = e.CommandArgument.ToString();
                Response.Write("<script>window.open('main.htm?s=Show');</script>");
                Response.End();
            }
        }

        protected void btnSaveUser_Click(object sender, EventArgs e)
        {
            // Checks that the user has power over the site in the hidden field before any account
            // change.
            Fun_Power.chkPower(hdfWebId.Value);
            Users model=new Users();
            // The site id is used as the user name. A count above zero means the account exists
            // and only its password changes; otherwise a new account is created.
            if (Convert.ToInt32(BLL_Users.CheckUserName(hdfWebId.Value)) > 0)
            {
                //如果存在则改密码
                model.UserName = hdfWebId.Value;
                model.UserPwd = txtUserPWD1.Text;
                if (new BLL_Users().EditPWD(model))
                {
                    Response.Write("<script>alert('修改成功！');location.href='?';</script>");
                }
                else
                {
                    Response.Write("<script>alert('操作失败');</script>");
                }
            }
            else
            {
                //如果账户不存在则创建
                model.UserName = hdfWebId.Value;
                model.UserPwd = txtUserPWD1.Text;
                // For site id 15, this creates user name "15" in group 2 with power string ",15".
                // The leading comma matches the comma-separated form used for power strings.
                model.UserGroup = 2;
                model.UserPower = "," + hdfWebId.Value;
                if (BLL_Users.Add(model))
                {
                    Response.Write("<script>alert('添加成功！');location.href='?';</script>");
                }
                else
                {
                    Response.Write("<script>alert('操作失败');</script>");
                }
            }
        }

    }
}
