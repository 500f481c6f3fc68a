/*
 * Fetches the per-day view rows for one site from Pro_ViewDay as a DataTable, or null when the
 * query fails.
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
    /// 数据库访问类ViewDay
    /// </summary>
    public class DAL_ViewDay
    {
        public static DataTable GetViewDay(string webid)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_ViewDay");

            cmd2.CommandType = CommandType.StoredProcedure;
            SqlParameter param = new SqlParameter("@Webid", SqlDbType.Int);
            cmd2.Parameters.Add(param);
            // Convert.ToInt32 runs before DataHelper's try block, so "abc" throws FormatException
            // to the caller, while a null webid becomes 0.
            cmd2.Parameters["@Webid"].Value = Convert.ToInt32(webid);

            return DataHelper.ExecutePro_DataTable(cmd2);
        }
    }
}
