/*
 * Site table access: reads site details, lists and counters, and adds, edits and deletes sites,
 * each through one named stored procedure. Lookups that yield a single number (total views, rank,
 * display style, site count) rely on DataHelper.ExecutePro_String reading the output parameter at
 * index 1 as text; table reads return the first result set or null; writes return true when
 * execution did not throw. String site ids are converted either in C# with Convert.ToInt32 or by
 * the provider at execution, which decides whether bad input throws or comes back as a failure
 * value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace DAL
{
    /// <summary>
    /// 网站表数据库访问类
    /// </summary>
    public class DAL_WebSites
    {
        /// <summary>
        /// 获取当前网站的信息
        /// </summary>
        /// <returns>网站列表</returns>
        public static DataTable GetWebSiteInfo(string webid)
        {
            // Returns the first table from pro_websites, or null if the query fails or yields no
            // result set.
            SqlCommand cmd = new SqlCommand("pro_websites");
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter param = new SqlParameter("@Webid", SqlDbType.Int);
            cmd.Parameters.Add(param);
            // Conversion happens here, outside DataHelper's try, so non-numeric text throws
            // FormatException to the caller; a null webid becomes site 0.
            cmd.Parameters["@Webid"].Value = Convert.ToInt32(webid);
            return DataHelper.ExecutePro_DataTable(cmd);
        }

        public static string GetViewSum(string webid)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_sum");

            cmd2.CommandType = CommandType.StoredProcedure;
            SqlParameter param = new SqlParameter("@Webid", SqlDbType.Int);
            cmd2.Parameters.Add(param);
            cmd2.Parameters["@Webid"].Value = Convert.ToInt32(webid);

            // @sum sits at index 1, which is where ExecutePro_String reads the total from; an
            // empty string is returned when the call fails.
            SqlParameter param1 = new SqlParameter("@sum", SqlDbType.Int);
            cmd2.Parameters.Add(param1);
            cmd2.Parameters["@sum"].Direction = ParameterDirection.Output;
            return DataHelper.ExecutePro_String(cmd2);
        }

        public static DataTable GetViewOnClick(string webid, DateTime t1, DateTime t2)
        {
            // Same parameters as DAL_ViewOnClick.GetViewOnClick_IP but a different procedure; t1
            // and t2 must be within the SQL DateTime range from 1753, or the method returns null.
            SqlCommand cmd2 = new SqlCommand("Pro_ViewOnClick");

            cmd2.CommandType = CommandType.StoredProcedure;
            SqlParameter param = new SqlParameter("@Webid", SqlDbType.Int);
            cmd2.Parameters.Add(param);
            cmd2.Parameters["@Webid"].Value = Convert.ToInt32(webid);

            SqlParameter param1 = new SqlParameter("@t1", SqlDbType.DateTime);
            cmd2.Parameters.Add(param1);
            cmd2.Parameters["@t1"].Value = t1;
            SqlParameter param2 = new SqlParameter("@t2", SqlDbType.DateTime);
            cmd2.Parameters.Add(param2);
            cmd2.Parameters["@t2"].Value = t2;
            return DataHelper.ExecutePro_DataTable(cmd2);
        }

        /// <summary>
        /// 统计排名
        /// </summary>
        /// <param name="webid"></param>
        /// <returns></returns>
        public static string GetDayRank(int webid)
        {
            // The rank is read back from the second parameter.
            SqlCommand cmd = new SqlCommand("Pro_DayRank");
            cmd.CommandType = CommandType.StoredProcedure;
            // webid is already an int here, so no conversion can fail before the call.
            SqlParameter param = new SqlParameter("@Webid", SqlDbType.Int);
            cmd.Parameters.Add(param);
            cmd.Parameters["@Webid"].Value = webid;
            SqlParameter param1 = new SqlParameter("@rank", SqlDbType.Int);
            cmd.Parameters.Add(param1);
            cmd.Parameters["@rank"].Direction = ParameterDirection.Output;
            return DataHelper.ExecutePro_String(cmd);
        }
        /// <summary>
        /// 获取网站列表
        /// </summary>
        /// <returns>网站列表</returns>
        public static DataTable GetWebSitesList()
        {
            // No parameters; the full list is the first table returned, or null on failure.
            SqlCommand cmd = new SqlCommand("Pro_WebSiteList");
            cmd.CommandType = CommandType.StoredProcedure;
            return DataHelper.ExecutePro_DataTable(cmd);
        }
        /// <summary>
        /// 获取一个用户权限范围之内的网站管理列表
        /// </summary>
        /// <returns>网站列表</returns>
        public static DataTable GetWebsitesInPower(string nPower)
        {
            SqlCommand cmd = new SqlCommand("Pro_websitesIn");
            cmd.CommandType = CommandType.StoredProcedure;
            // nPower is passed as text exactly as given; which sites match it is decided by
            // Pro_websitesIn.
            SqlParameter param = new SqlParameter("@nPower", SqlDbType.NVarChar);
            cmd.Parameters.Add(param);
            cmd.Parameters["@nPower"].Value = nPower;
            return DataHelper.ExecutePro_DataTable(cmd);
        }
        /// <summary>
        /// 添加网站
        /// </summary>
        /// <returns>网站列表</returns>
        public static bool Add(Model.WebSites w)
        {
            // Seven values from w are sent; WebId is not, and NVarChar lengths follow the values.
            SqlCommand cmd2 = new SqlCommand("Pro_WebSites_Add");
            cmd2.CommandType = CommandType.StoredProcedure;
            cmd2.Parameters.Add(new SqlParameter("@WebName", SqlDbType.NVarChar));
            cmd2.Parameters["@WebName"].Value = w.WebName;
            cmd2.Parameters.Add(new SqlParameter("@WebUrl", SqlDbType.NVarChar));
            cmd2.Parameters["@WebUrl"].Value = w.WebUrl;
            cmd2.Parameters.Add(new SqlParameter("@WebState", SqlDbType.TinyInt));
            cmd2.Parameters["@WebState"].Value = w.WebState;
            cmd2.Parameters.Add(new SqlParameter("@UserId", SqlDbType.Int));
            cmd2.Parameters["@UserId"].Value = w.UserId;
            // ViewStype is bound as Int when adding but as TinyInt in Edit, so a value above 255
            // is accepted by this parameter yet makes Edit's execution fail and return false.
            cmd2.Parameters.Add(new SqlParameter("@ViewStype", SqlDbType.Int));
            cmd2.Parameters["@ViewStype"].Value = w.ViewStype;
            cmd2.Parameters.Add(new SqlParameter("@InitPV", SqlDbType.Int));
            cmd2.Parameters["@InitPV"].Value = w.InitPV;
            cmd2.Parameters.Add(new SqlParameter("@InitIP", SqlDbType.Int));
            cmd2.Parameters["@InitIP"].Value = w.InitIP;
            return DataHelper.ExecutePro_Bool(cmd2);
        }
        /// <summary>
        /// 修改网站信息
        /// </summary>
        /// <returns>网站列表</returns>
        public static bool Edit(Model.WebSites w)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_Website_Edit");
            cmd2.CommandType = CommandType.StoredProcedure;
            // The site is chosen by w.WebId; WebState and UserId from w are not sent to this
            // procedure.
            cmd2.Parameters.Add(new SqlParameter("@webid", SqlDbType.Int));
            cmd2.Parameters["@webid"].Value = w.WebId;
            cmd2.Parameters.Add(new SqlParameter("@WebName", SqlDbType.NVarChar));
            cmd2.Parameters["@WebName"].Value = w.WebName;
            cmd2.Parameters.Add(new SqlParameter("@WebUrl", SqlDbType.NVarChar));
            cmd2.Parameters["@WebUrl"].Value = w.WebUrl;
            cmd2.Parameters.Add(new SqlParameter("@ViewStype", SqlDbType.TinyInt));
            cmd2.Parameters["@ViewStype"].Value = w.ViewStype;
            cmd2.Parameters.Add(new SqlParameter("@InitPV", SqlDbType.Int));
            cmd2.Parameters["@InitPV"].Value = w.InitPV;
            cmd2.Parameters.Add(new SqlParameter("@InitIP", SqlDbType.Int));
            cmd2.Parameters["@InitIP"].Value = w.InitIP;
            return DataHelper.ExecutePro_Bool(cmd2);
        }
        /// <summary>
        /// 调统计样式存储过程
        /// </summary>
        /// <param name="Webid"></param>
        public static string StatViewStype(string Webid)
        {
            SqlCommand cmd2 = new SqlCommand("StatViewStype");
            cmd2.CommandType = CommandType.StoredProcedure;
            SqlParameter param = new SqlParameter("@Webid", SqlDbType.Int);
            cmd2.Parameters.Add(param);
            // The Webid string goes straight into an Int parameter, so conversion happens at
            // execution inside the helper; text that is not a number returns an empty string
            // instead of throwing.
            cmd2.Parameters[0].Value = Webid;
            // The style code comes back through this output, read at index 1 and returned as text.
            SqlParameter paramOut = new SqlParameter("@vStype", SqlDbType.Int);
            cmd2.Parameters.Add(paramOut);
            cmd2.Parameters["@vStype"].Direction = ParameterDirection.Output;
            return DataHelper.ExecutePro_String(cmd2);
        }
        
       /// <summary>
        /// 删除网站及相关数据。
        /// </summary>
        /// <returns></returns>
        public static bool Delete(int id)
        {
            SqlCommand cmd = new SqlCommand("Pro_Website_Delete");

            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter paramInput = new SqlParameter("@WebId", SqlDbType.Int);
            cmd.Parameters.Add(paramInput);
            cmd.Parameters["@WebId"].Value = id;
            // True only means the procedure ran without error; whether a site with this id existed
            // is not checked.
            return DataHelper.ExecutePro_Bool(cmd);
        }

        /// <summary>
        /// 统计网站总数
        /// </summary>
        /// <returns></returns>
        public static string GetWebSum()
        {
            SqlCommand cmd2 = new SqlCommand("Pro_WebSum");

            cmd2.CommandType = CommandType.StoredProcedure;
            // As in DAL_Users.GetUserSum, a fixed @userid of 0 is sent and the count is returned
            // from the second parameter.
            SqlParameter param = new SqlParameter("@userid", SqlDbType.Int);
            cmd2.Parameters.Add(param);
            cmd2.Parameters[0].Value = 0;

            SqlParameter param1 = new SqlParameter("@wCount", SqlDbType.Int);
            cmd2.Parameters.Add(param1);
            cmd2.Parameters["@wCount"].Direction = ParameterDirection.Output;
            return DataHelper.ExecutePro_String(cmd2);
        }
    }
}
