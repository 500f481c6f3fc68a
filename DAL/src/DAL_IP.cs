/*
 * Looks up the stored id for an IP address by calling the Pro_GetIPno procedure through
 * DataHelper, which returns the @Noid output as text, or an empty string when the call fails.
 */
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
    public class DAL_IP
    {
        /// <summary>
        /// 根据传入的UserIP，得到其数据库中对应的id。
        /// </summary>
        /// <param name="UserIP">ip地址</param>
        /// <returns></returns>
        public static string GetIPno(string UserIP)
        {
            SqlCommand cmd = new SqlCommand("Pro_GetIPno");
            cmd.CommandType = CommandType.StoredProcedure;
            // The string argument is bound to a Float parameter and converted only at execution,
            // so it must be numeric text such as "12345"; other text makes the call fail and the
            // method return an empty string.
            SqlParameter param = new SqlParameter("@UserIP", SqlDbType.Float);
            cmd.Parameters.Add(param);
            cmd.Parameters["@UserIP"].Value = UserIP;
            // This must be added second, because ExecutePro_String reads its result from parameter
            // index 1.
            SqlParameter paramOut = new SqlParameter("@Noid", SqlDbType.Float);
            cmd.Parameters.Add(paramOut);
            cmd.Parameters["@Noid"].Direction = ParameterDirection.Output;

            return DataHelper.ExecutePro_String(cmd);
        }
    }
}
