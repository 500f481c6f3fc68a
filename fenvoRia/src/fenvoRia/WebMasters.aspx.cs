/*
 * Admin page that lists users in a paged grid, deletes a user and edits a user's password and
 * state. Every load runs the master-login check and then rebinds the list from BLL_Users. The page
 * dropdown's current text picks which page of 20 rows is shown, and the dropdown is rebuilt after
 * each bind so its selection follows the page actually displayed. Choosing Edit hides the list
 * panel and shows the edit panel, filled from GetUserInfo, with the user id kept in a hidden field
 * that the save handler reads back.
 */
using System;
using System.Data;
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
    public partial class Admin_Master_WebMasters : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The login check is called before any data is read, so the list is bound only after
            // it.
            BLL.Fun_Power.chkMasterLogin();
            // Runs on every request, postbacks included, so the grid reflects deletes and edits
            // and the posted page choice is applied.
            GetUserList();
        }



        /// <summary>
        /// 获取用户列表
        /// </summary>
        private void GetUserList()
        {
            DataTable dt = BLL_Users.GetUserList();

            FillToGvWebList(dt);
        }

        /// <summary>
        ///分页显示用户列表
        /// </summary>
        /// <param name="dt"></param>
        protected void FillToGvWebList(DataTable dt)
        {
            // Wraps the default view of the whole table, so paging happens in memory over every
            // row returned.
            PagedDataSource page = new PagedDataSource();
            page.DataSource = dt.DefaultView;
            page.AllowPaging = true;
            page.PageSize = 20;

            // The dropdown text is the 1-based page number the user chose. It is capped at
            // PageCount, so with 45 rows (3 pages) a stale choice of 5 becomes 3.
            int pageIndex = Convert.ToInt32(this.dpdListPageIndex.SelectedItem.Text);
            pageIndex = pageIndex < 0 ? 0 : pageIndex;
            pageIndex = pageIndex > page.PageCount ? page.PageCount : pageIndex;

            // PagedDataSource counts pages from 0, so page 3 becomes index 2.
            page.CurrentPageIndex = pageIndex - 1;
            this.gvUserList.DataSource = page;
            // Userid is registered as the data key so the delete and edit handlers can read the
            // row's id by its row index.
            this.gvUserList.DataKeyNames = new string[] { "Userid" };
            this.gvUserList.DataBind();

            // page.Count is the number of rows on the current page, which matches the grid's row
            // count after the bind.
            for (int i = 0; i < page.Count; i++)
            {

                // Column 2 holds a role code: 0 shows as user, 1 shows as admin in blue, and any
                // other value shows as view.
                if (gvUserList.Rows[i].Cells[2].Text == "0")
                {
                    gvUserList.Rows[i].Cells[2].Text = "用户";
                }
                else if (gvUserList.Rows[i].Cells[2].Text == "1")
                {
                    gvUserList.Rows[i].Cells[2].Text = "<font color=#0000FF>管理</font>";
                }
                else
                {
                    gvUserList.Rows[i].Cells[2].Text = "查看";
                }


                // Column 3 holds the state: 1 shows enabled, and anything else shows disabled in
                // red.
                if (gvUserList.Rows[i].Cells[3].Text == "1")
                {
                    gvUserList.Rows[i].Cells[3].Text = "启用";
                }
                else
                {
                    gvUserList.Rows[i].Cells[3].Text = "<font color=#FF0000>禁用</font>";
                }

            }
            // Rebuilds the dropdown after binding so it lists 1..PageCount and selects the page
            // just shown.
            FillTodpdPageIndex(page.PageCount, pageIndex);
        }


        /// <summary>
        /// Rebuilds the page dropdown with one item per page, texts 1 to size. Cur is selected only
        /// if such an item exists, so with zero pages nothing is selected.
        /// </summary>
        protected void FillTodpdPageIndex(int size, int Cur)
        {
            this.dpdListPageIndex.Items.Clear();
            for (int i = 1; i <= size; i++)
            {
                ListItem li = new ListItem();
                li.Text = i.ToString();
                this.dpdListPageIndex.Items.Add(li);
            }

            if (this.dpdListPageIndex.Items.FindByText(Cur.ToString()) != null)
            {
                this.dpdListPageIndex.Items.FindByText(Cur.ToString()).Selected = true;
            }


        }



        /// <summary>
        /// Adds hover highlighting and a browser delete confirmation to data rows only; header and
        /// footer rows have RowIndex -1 and are skipped. The first control in cell 6 is cast to the
        /// delete LinkButton.
        /// </summary>
        protected void gvUserList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowIndex >= 0)
            {
                e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#66FF66';");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor='';");

                ((LinkButton)e.Row.Cells[6].Controls[0]).Attributes.Add("onclick", "return confirm('确认要删除吗？');");


            }
        }



        /// <summary>
        /// Deletes the user keyed at the clicked row. On success an alert reloads the page with an
        /// empty query string; on failure it only alerts.
        /// </summary>
        protected void gvUserList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            string Uid = gvUserList.DataKeys[e.RowIndex].Values[0].ToString();

            if (BLL_Users.Delete(Uid))
            {
                Response.Write("<script>alert('操作成功！');location.href='?';</script>");
            }
            else
            {
                Response.Write("<script>alert('操作失败！');</script>");
            }
        }

        /// <summary>
        /// Takes the user id from the row's data key and switches to the edit panel instead of
        /// putting the grid into inline edit mode.
        /// </summary>
        protected void gvUserList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            string Uid = gvUserList.DataKeys[e.NewEditIndex].Values[0].ToString();
            FillUserInfo(Uid);
        }


        /// <summary>
        /// Swaps the panels, then fills the name (made read-only), the hidden user id and the state
        /// radio button from the first returned row. If no row comes back, the fields keep their
        /// earlier values.
        /// </summary>
        protected void FillUserInfo(string uid)
        {
            pnUserList.Visible = false;
            pnUserAdd.Visible = true;
            DataTable dt = BLL_Users.GetUserInfo(uid);

            if (dt.Rows.Count > 0)
            {
                this.txtUserName.Text = dt.Rows[0]["UserName"].ToString();
                this.txtUserName.Enabled = false;
                this.hdfUserId.Value = dt.Rows[0]["UserId"].ToString();
                this.rBtnList.Items.FindByValue(dt.Rows[0]["UserState"].ToString()).Selected = true;
            }

        }

        /// <summary>
        /// Saves only when the page validators pass. The model carries the id from the hidden
        /// field, the new password and the selected state, and the boolean from Edit picks which
        /// alert is shown.
        /// </summary>
        protected void btnSaveUser_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                Users mode = new Users();

                mode.UserId = Convert.ToInt32(this.hdfUserId.Value);
                mode.UserPwd = this.txtUserPWD1.Text;
                mode.UserState = Convert.ToInt32(this.rBtnList.SelectedValue);

                if (BLL_Users.Edit(mode))
                {
                    Response.Write("<script>alert('修改成功！');location.href='?';</script>");
                }
                else
                {
                    Response.Write("<script>alert('操作失败');</script>");
                }
            }

        }
    }
}
