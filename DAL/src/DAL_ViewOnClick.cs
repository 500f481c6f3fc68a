/*
 * Records single visits and reads visitor rows back. proAdd copies twelve values from a
 * Model.ViewOnClick into typed parameters of ProInsertViewdata and reports whether the procedure
 * ran; GetViewOnClick_IP sends a site id and a time window to Pro_ViewOnClick_IP and returns the
 * first result table, or null on failure. Both run on the per-thread connection held by
 * DataHelper.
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
    /// 实时访问数据库访问类
    /// </summary>
    public class DAL_ViewOnClick
    {
        /// <summary>
        /// 插入访问数据
        /// </summary>
        /// <param name="Mc"></param>
        /// <returns></returns>
        public static bool proAdd(Model.ViewOnClick Mc)
        {
            SqlCommand cmd2 = new SqlCommand("ProInsertViewdata");

            cmd2.CommandType = CommandType.StoredProcedure;
            // Parameters bind by name for a stored procedure, so their order here does not have to
            // match the procedure's declaration.
            cmd2.Parameters.Add(new SqlParameter("@Webid", SqlDbType.Int));
            cmd2.Parameters["@Webid"].Value = Mc.Webid;
            // Fixed sizes limit what is sent: a longer value is cut to 50 characters here, and to
            // 200 for the two URLs below.
            cmd2.Parameters.Add(new SqlParameter("@IP", SqlDbType.VarChar, 50));
            cmd2.Parameters["@IP"].Value = Mc.IP;

            cmd2.Parameters.Add(new SqlParameter("@ipno", SqlDbType.Float));
            cmd2.Parameters["@ipno"].Value = Mc.Ipno;

            cmd2.Parameters.Add(new SqlParameter("@UrlFrom", SqlDbType.NVarChar, 200));
            cmd2.Parameters["@UrlFrom"].Value = Mc.UrlFrom;

            cmd2.Parameters.Add(new SqlParameter("@UrlPage", SqlDbType.NVarChar, 200));
            cmd2.Parameters["@UrlPage"].Value = Mc.UrlPage;

            cmd2.Parameters.Add(new SqlParameter("@OprId", SqlDbType.Int));
            cmd2.Parameters["@OprId"].Value = Mc.OprId;

            cmd2.Parameters.Add(new SqlParameter("@BranId", SqlDbType.Int));
            cmd2.Parameters["@BranId"].Value = Mc.BranId;

            cmd2.Parameters.Add(new SqlParameter("@PxId", SqlDbType.Int));
            cmd2.Parameters["@PxId"].Value = Mc.PxId;

            cmd2.Parameters.Add(new SqlParameter("@SoId", SqlDbType.Int));
            cmd2.Parameters["@SoId"].Value = Mc.SoId;

            cmd2.Parameters.Add(new SqlParameter("@soKeyWord", SqlDbType.NVarChar, 50));
            cmd2.Parameters["@soKeyWord"].Value = Mc.SoKeyWord;

            cmd2.Parameters.Add(new SqlParameter("@Mac", SqlDbType.NVarChar, 50));
            cmd2.Parameters["@Mac"].Value = Mc.Mac;

            cmd2.Parameters.Add(new SqlParameter("@View_Alone", SqlDbType.Int));
            cmd2.Parameters["@View_Alone"].Value = Mc.View_Alone;
            
            // The if/else passes the helper's flag through unchanged: true when ExecuteNonQuery
            // did not throw, whatever the row count.
            if (DataHelper.ExecutePro_Bool(cmd2)) return true;
            else return false;
        }
        /// <summary>
        /// 获得访客列表
        /// </summary>
        /// <param name="webid"></param>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        public static DataTable GetViewOnClick_IP(string webid, DateTime t1, DateTime t2)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_ViewOnClick_IP");

            cmd2.CommandType = CommandType.StoredProcedure;
            SqlParameter param = new SqlParameter("@Webid", SqlDbType.Int);
            cmd2.Parameters.Add(param);
            // Converted in C# before the helper's try block, so a non-numeric webid throws
            // FormatException to the caller instead of yielding null; null becomes 0.
            cmd2.Parameters["@Webid"].Value = Convert.ToInt32(webid);

            // SqlDbType.DateTime only holds dates from 1753 onward, so a default DateTime such as
            // DateTime.MinValue makes the query fail and the method return null.
            SqlParameter param1 = new SqlParameter("@t1", SqlDbType.DateTime);
            cmd2.Parameters.Add(param1);
            cmd2.Parameters["@t1"].Value = t1;
            SqlParameter param2 = new SqlParameter("@t2", SqlDbType.DateTime);
            cmd2.Parameters.Add(param2);
            cmd2.Parameters["@t2"].Value = t2;
            return DataHelper.ExecutePro_DataTable(cmd2);
        }

        
    }
}
