/*
 * Builds the page's side menu as a server-side table. Page_Load picks a two-dimensional menu array
 * from BLL_SystemMenu by the referring URL and session values. It then turns each array row into a
 * clickable header row followed by a submenu row, and adds the finished table to the plMenu panel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using System.Data.SqlClient;
using Model;

namespace fenvoRia
{
    public partial class Admin_MenuList : System.Web.UI.Page
    {
        protected string RightUrl = "Right.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "统计菜单";
            string[,] Arrlist;
            // The referer may be absent, so falling back to an empty string keeps the ToLower call
            // below from failing on null.
            string url = Request.ServerVariables["HTTP_REFERER"] ?? string.Empty;
            // With "> 0", a match at index 0 is not taken, so text must come before
            // "main.htm?showid=".
            if(url.ToLower().IndexOf("main.htm?showid=") > 0)
            {
                // 16 is the length of "main.htm?showid=", so start points just past it;
                // ".../main.htm?showid=7" gives webid "7", and anything after it is kept too.
                int start=url.ToLower().IndexOf("main.htm?showid=")+16;
                string webid = url.ToLower().Substring(start);                
                // Only user group "1" skips the permission check on webid.
                if (Session["UserGroup"] == null || Session["UserGroup"].ToString() != "1")
                {
                    Fun_Power.chkPower(webid);
                } 
                Session["Webid"] = webid;
                Arrlist = BLL_SystemMenu.leftMenuArr();
            }
            else
            {
                if (Session["Userid"] != null)
                {
                      Fun_Power.chkLogin();
                      // Session["UserGroup"] must be set here, or ToString throws.
                      if (Session["UserGroup"].ToString() == "1")
                      {
                          Arrlist = BLL_SystemMenu.MastMenuArr();
                      }
                      else
                      {
                          Arrlist = BLL_SystemMenu.UserMenuArr();
                      }
                }
                else
                {
                    Arrlist = BLL_SystemMenu.leftMenuArr();
                }
            }
            Table Maintable = new Table();
            Maintable.Width = 176;
            Maintable.CellPadding = 0;
            Maintable.CellSpacing = 0;
            // Each first-dimension row is one menu: column 0 is the header text, and the later
            // columns are its items.
            for (int i = 0; i < Arrlist.GetLength(0); i++)
            {
                //总菜单头
                TableRow Row1 = new TableRow();
                TableCell cel1 = new TableCell();
                cel1.Height = 25;
                cel1.Attributes.Add("background", "Img/" + i.ToString() + ".gif");
                // The header index i matches the id "menu"+i given to the next row, so
                // showsubmenu(i) can find its submenu.
                cel1.Attributes.Add("onclick", "showsubmenu(" + i.ToString() + ")");
                cel1.Attributes.Add("class", "MenuCss");
                cel1.Text = Arrlist[i, 0];
                Row1.Cells.Add(cel1);
                Maintable.Rows.Add(Row1);
                

                Row1 = new TableRow();
                cel1 = new TableCell();
                cel1.Attributes.Add("style", "");
                
                cel1.Attributes.Add("id", "menu" + i.ToString());
                string strCel = "<table class='sunMenuCss'>";
                for (int j = 1; j < Arrlist.GetLength(1); j++)
                {
                    // The first null ends this menu's items, so no later column is read.
                    if (Arrlist[i, j] == null)
                        break;
                    else
                    {
                        strCel+="<tr><td class='Menu_item'><img src='Img/ico.gif'/> ";
                        strCel += Arrlist[i, j];
                        strCel += "</td></tr>";
                    }
                }
                strCel += "</table>";
                cel1.Text = strCel;
                Row1.Cells.Add(cel1);
                Maintable.Rows.Add(Row1);                
            }
            plMenu.Controls.Add(Maintable);
        }
    }
}
