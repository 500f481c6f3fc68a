/*
 * Admin page that lists the tracked web sites in a paged grid. From it an administrator can delete
 * a site, edit its settings, create a user account tied to one site, or open the statistics view
 * for a site. Each request calls the master-login check and then rebinds the grid, paging by the
 * number chosen in the page dropdown, and the dropdown is then rebuilt to match the page count.
 * Three panels share the page (the list, the add-user form and the edit form), and row commands
 * switch which one is visible. Hidden fields carry the chosen site id from the grid command to the
 * matching save button, and Session["Webid"] carries it to the statistics pages that read that
 * key.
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
    public class Admin_Mast_WebLists : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Panel pnWebList;
        protected GridView gvWebList;
        /// <summary>
        /// Page-number dropdown: its selected text decides which grid page is shown, and it is
        /// rebuilt after every bind.
        /// </summary>
        protected DropDownList dpdListPageIndex;
        protected Panel pnAddUser;
        protected TextBox txtUserName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected CustomValidator CustomValidator1;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected TextBox txtUserPWD1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txtUserPWD2;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected CompareValidator CompareValidator1;
        protected Button btnSaveUser;
        /// <summary>
        /// Site id taken from the AddUser row command; btnSaveUser_Click turns it into the new
        /// user's power string.
        /// </summary>
        protected HiddenField hdfWebid;
        protected Panel pnEditWeb;
        protected TextBox txtWebName;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox txtWebUrl;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox txtInitPV;
        protected RangeValidator RangeValidator1;
        protected TextBox txtInitIP;
        protected RangeValidator RangeValidator2;
        protected RadioButtonList rBtnShowStype;
        protected Button btnEditSave;
        /// <summary>
        /// Site id loaded by gvWebList_RowEditing and read back by btnEditSave_Click to choose the
        /// row to update.
        /// </summary>
        protected HiddenField hdfEditWebid;

        protected void Page_Load(object sender, EventArgs e)
        {
            // There is no IsPostBack test, so the login check and the grid rebind run on every
            // request, before any button or grid event handler.
            BLL.Fun_Power.chkMasterLogin();
            GetWebList();
        }

        /// <summary>
        /// 绑定列表
        /// </summary>
        private void GetWebList()
        {
            DataTable dt = BLL_WebSites.GetWebSitesList();
            FillToGvWebList(dt);
        }
        protected void FillToGvWebList(DataTable dt)
        {
            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = dt.DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = 20;//20行
            // The page number comes from the dropdown's text, is clamped to 0..PageCount and is
            // then made zero-based. With 45 rows there are 3 pages, so a selected "5" becomes 3
            // and index 2, showing rows 41 to 45.
            int curpage = Convert.ToInt32(dpdListPageIndex.SelectedItem.Text);
            curpage = curpage < 0 ? 0 : curpage;
            curpage = curpage > pds.PageCount ? pds.PageCount : curpage;
            pds.CurrentPageIndex = curpage - 1;//显示当前页
            gvWebList.DataSource = pds;
            // Webid is the data key that gvWebList_RowDeleting and gvWebList_RowEditing read
            // through DataKeys.
            gvWebList.DataKeyNames = new string[] { "Webid" };
            gvWebList.DataBind();
            // Rebuilt after binding so the dropdown lists exactly the current page count, with the
            // clamped page selected.
            FillTodpdPageIndex(pds.PageCount, curpage);//调用
        }

        /// <summary>
        /// 页码索引填充
        /// </summary>
        /// <param name="size">总页数</param>
        /// <param name="Cur">当前页</param>
        protected void FillTodpdPageIndex(int size, int Cur)
        {
            // Lists pages 1 to size. When size is 0 the dropdown ends up empty, and when Cur has
            // no matching item nothing is selected.
            dpdListPageIndex.Items.Clear();
            for (int i = 1; i <= size; i++)
            {
                ListItem li = new ListItem();
                li.Text = i.ToString();
                dpdListPageIndex.Items.Add(li);
            }
            if (dpdListPageIndex.Items.FindByText(Cur.ToString()) != null)
            {
                dpdListPageIndex.Items.FindByText(Cur.ToString()).Selected = true;
            }
        }

        protected void gvWebList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows have RowIndex -1, so only data rows get the hover colour and
            // the delete prompt. The first control in cell 7 is cast to LinkButton, and cancelling
            // its confirm returns false, so no delete postback is sent.
            if (e.Row.RowIndex >= 0)
            {
                e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#66FF66';");//当鼠标放上时所变换的背景色
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor='';");
                ((LinkButton)e.Row.Cells[7].Controls[0]).Attributes.Add("onclick", "return confirm('确认要删除吗？');");
            }
        }
        /// <summary>
        /// 添加账户
        /// </summary>
        protected void AddUser(object sender, GridViewCommandEventArgs e)
        {

            // AddUser keeps the row's site id for btnSaveUser_Click and swaps the list panel for
            // the add-user panel.
            if (e.CommandName == "AddUser")
            {
                pnWebList.Visible = false;
                pnAddUser.Visible = true;
                hdfWebid.Value = e.CommandArgument.ToString();
            }
            else if (e.CommandName == "ShowStat")
            {
                // ShowStat stores the id under the session key the statistics pages read and
                // writes a script that opens main.htm in a new window. It then ends the response,
                // so nothing else is rendered after the script.
                Session["Webid"] = e.CommandArgument.ToString();
                Response.Write("<script>window.open('main.htm?s=Show');</script>");
                Response.End();
            }
        }

        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // The name is cleaned and trimmed the same way as in btnSaveUser_Click, so the
            // uniqueness check and the insert use the same string; any count above 0 means the
            // name is taken.
            if (Convert.ToInt32(BLL_Users.CheckUserName(BLL.Fun_Public.SafeRequest(txtUserName.Text).Trim())) > 0)
            {

                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }

        }

        protected void btnSaveUser_Click(object sender, EventArgs e)
        {
            // Page.IsValid includes CustomValidator1, so a taken user name stops the insert.
            if (Page.IsValid)
            {
                Users uses = new Users();
                uses.UserName = BLL.Fun_Public.SafeRequest(txtUserName.Text).Trim();
                uses.UserPwd = txtUserPWD1.Text;
                // The power string is the site id with a leading comma: site 12 gives ",12".
                uses.UserPower = "," + hdfWebid.Value;
                if (BLL_Users.Add(uses))
                {
                    // Setting location.href to '?' reloads the page without a query string, which
                    // brings back the list panel.
                    Response.Write("<script>alert('操作成功！');location.href='?';</script>");
                }
                else
                {
                    Response.Write("<script>alert('操作失败');</script>");
                }

            }
        }

        protected void gvWebList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Reads the Webid data key of the clicked row.
            int webid = Convert.ToInt32(gvWebList.DataKeys[e.RowIndex][0]);
            if (BLL_WebSites.Delete(webid))
            {
                Response.Write("<script>alert('成功删除！');location.href='?';</script>");
            }
            else
            {
                Response.Write("<script>alert('操作失败！');</script>");
            }


        }

        protected void btnEditSave_Click(object sender, EventArgs e)
        {
            WebSites ws = new WebSites();
            ws.WebName = BLL.Fun_Public.SafeRequest(txtWebName.Text);
            ws.WebUrl = txtWebUrl.Text;
            // Convert.ToInt32 throws FormatException for non-numeric text, here and in the three
            // conversions below.
            ws.WebId = Convert.ToInt32(hdfEditWebid.Value);
            ws.ViewStype = Convert.ToInt32(rBtnShowStype.SelectedValue);
            ws.InitPV = Convert.ToInt32(txtInitPV.Text);
            ws.InitIP = Convert.ToInt32(txtInitIP.Text);
            if (BLL_WebSites.Edit(ws))
            {
                Response.Write("<script>alert('修改成功！');location.href='?';</script>");
            }
            else
            {
                Response.Write("<script>alert('操作失败！');</script>");
            }
        }

        protected void gvWebList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            pnWebList.Visible = false;
            pnAddUser.Visible = false;
            pnEditWeb.Visible = true;
            // The site id comes from the Webid data key, and the site is then reloaded through
            // BLL_WebSites.GetWebSiteInfo, so the form shows the returned values rather than the
            // grid text.
            string webid = gvWebList.DataKeys[e.NewEditIndex][0].ToString();
            DataTable dt = BLL_WebSites.GetWebSiteInfo(webid);
            // When no row comes back, the edit panel still opens with its fields as they were.
            if (dt.Rows.Count > 0)
            {
                txtWebName.Text = dt.Rows[0]["webName"].ToString();
                txtWebUrl.Text = dt.Rows[0]["webUrl"].ToString();
                hdfEditWebid.Value = dt.Rows[0]["webid"].ToString();
                txtInitPV.Text = dt.Rows[0]["InitPV"].ToString();
                txtInitIP.Text = dt.Rows[0]["InitIP"].ToString();
                // Selects the radio item whose value equals the stored ViewStype text.
                rBtnShowStype.Items.FindByValue(dt.Rows[0]["ViewStype"].ToString()).Selected = true;
            }
        }

        /// <summary>
        /// Same data-row decoration as gvWebList_RowDataBound.
        /// </summary>
        protected void gvWebList_RowDataBound1(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowIndex >= 0)
            {

                e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#66FF66';");//当鼠标放上时所变换的背景色
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor='';");
                ((LinkButton)e.Row.Cells[7].Controls[0]).Attributes.Add("onclick", "return confirm('确认要删除吗？');");
            }
        }
    }
}
