/*
 * Session-based page guards and login setup. steupMaster writes Userid, UserGroup, UserPower and
 * Webid into the session after a login lookup. The chk methods later read those keys and either
 * let the request continue or send the top frame to ../Default.aspx and end the response. chkPower
 * checks a required code against the comma list that steupMaster stored.
 */
using System;
using System.Data;
using System.Web;

namespace BLL
{
	public class Fun_Power
	{
        public static void chkUser()
        {
            // Only UserGroup "0" passes; a missing key or any other group is sent away.
            if (System.Web.HttpContext.Current.Session["UserGroup"] == null || System.Web.HttpContext.Current.Session["UserGroup"].ToString() != "0")
            {
                System.Web.HttpContext.Current.Response.Write("<script>top.location.href='../Default.aspx';</script>");
                System.Web.HttpContext.Current.Response.End();
            }
        }

        ////////////////////前台 Session["Webid"]用户验证////////////////////
         public static void chkWebid()
         {
             if (System.Web.HttpContext.Current.Session["Webid"] == null )
             {
                 System.Web.HttpContext.Current.Response.Write("<script>top.location.href='../Default.aspx';</script>");
                 System.Web.HttpContext.Current.Response.End();
             }
         }

        ////////////////////后台检查用户是否已登陆////////////////////
         public static void chkLogin()
         {
             if (System.Web.HttpContext.Current.Session["Userid"] == null)
             {
                 System.Web.HttpContext.Current.Response.Write("<script>top.location.href='../Default.aspx';</script>");
                 System.Web.HttpContext.Current.Response.End();
             }
         }

        ////////////////////后台系统管理员用户验证////////////////////
         public static void chkMasterLogin()
         {
             // Both keys must be present before UserGroup is compared with "1", so ToString is
             // never called on a missing value.
             if (System.Web.HttpContext.Current.Session["Userid"] == null || System.Web.HttpContext.Current.Session["UserGroup"] == null)
             {
                 System.Web.HttpContext.Current.Response.Write("<script>top.location.href='../Default.aspx';</script>");
                 System.Web.HttpContext.Current.Response.End();
             }
             else
             {
                 if (System.Web.HttpContext.Current.Session["UserGroup"].ToString() != "1")
                 {
                     System.Web.HttpContext.Current.Response.Write("<script>top.location.href='../Default.aspx';</script>");
                     System.Web.HttpContext.Current.Response.End();
                 }
             }
         }

         public static bool chkMaster(string UserName,string Userpwd) 
         {
             // GetUserLogin hashes the password itself, so Userpwd arrives here in plain form.
             DataTable dt = BLL_Users.GetUserLogin(UserName, Userpwd);
             if (steupMaster(dt))
             { return true; }
             else { return false; }
         }

         public static bool steupMaster(DataTable dt)
         {
             // No matching user returns false without changing the session.
             if (dt.Rows.Count < 1) { return false; }

             // A UserState of "0" shows an alert, sends the browser to Default.aspx and ends the
             // response instead of logging in.
             if (dt.Rows[0]["UserState"].ToString() == "0")
             {
                 System.Web.HttpContext.Current.Response.Write("<script>alert('您被禁止访问，请联系管理员！');top.location.href='Default.aspx';</script>");
                 System.Web.HttpContext.Current.Response.End();
                 return false;
             }

             if (dt.Rows[0]["UserGroup"].ToString() == "2") 
             {
                 // Group "2" gets only Webid, taken from UserPower with its commas removed; Userid
                 // and UserGroup are not set here.
                 System.Web.HttpContext.Current.Session["Webid"] = dt.Rows[0]["UserPower"].ToString().Replace(",", "").Trim();
             }
             else 
             {
                 System.Web.HttpContext.Current.Session["Userid"] = dt.Rows[0]["Userid"].ToString();

                 // The "0" prefix and ",0" suffix let chkPower search a comma-delimited list; for
                 // example, a stored ",3,5" becomes "0,3,5,0".
                 System.Web.HttpContext.Current.Session["UserPower"] = "0" + dt.Rows[0]["UserPower"].ToString() + ",0";
                 System.Web.HttpContext.Current.Session["UserGroup"] = dt.Rows[0]["UserGroup"].ToString();

                 System.Web.HttpContext.Current.Session["Webid"]= "";
             }

             return true;
         }

         /// <summary>
        /// /////////////////////////////////后台是否有权限//////////////////////////////////////
        /// </summary>
        /// <param name="uPower"></param>
        public static void chkPower(string uPower)
        {
            ///1-9只有管理员有权限进入系统设置/////// 
            ///10-开始免费用户查看权限
           
            if (System.Web.HttpContext.Current.Session["UserPower"] != null)
            {
                // Both strings are bracketed with commas so only whole codes match: with
                // "0,3,5,0", uPower "5" finds ",5," but "15" would not. A failed match or a
                // missing UserPower redirects to admin_Master_Error.aspx.
                if (!Fun_Public.chkStrIn("," + System.Web.HttpContext.Current.Session["UserPower"].ToString() + ",", "," + uPower + ","))
                {
                    System.Web.HttpContext.Current.Response.Redirect("admin_Master_Error.aspx", true);
                }
            }
            else
            {
                System.Web.HttpContext.Current.Response.Redirect("admin_Master_Error.aspx", true);
            }
        }
	}
}
