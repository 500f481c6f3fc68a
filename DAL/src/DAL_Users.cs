/*
 * Wraps the user-management stored procedures: each method builds a SqlCommand of type
 * StoredProcedure, binds its inputs by name, and hands it to one DataHelper execute method. Counts
 * and name checks come back as the text of an output parameter, lists and logins as the first
 * result table, and writes as a flag that is true whenever the procedure ran without an exception.
 * All commands run on the per-thread connection that DataHelper keeps.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
namespace DAL
{
    /// <summary>
    /// 数据库访问类：用户管理
    /// </summary>
    public class DAL_Users
    {

        /// <summary>
        /// 获取用户总数
        /// </summary>
        /// <returns></returns>
        public static string GetUserSum()
        {
            SqlCommand cmd2 = new SqlCommand("Pro_UserSum");

            cmd2.CommandType = CommandType.StoredProcedure;
            // The procedure receives a fixed @userid of 0; the caller has no way to pass another
            // value.
            SqlParameter param = new SqlParameter("@userid", SqlDbType.Int);
            cmd2.Parameters.Add(param);
            cmd2.Parameters[0].Value = 0;

            // The output must stay the second parameter, since ExecutePro_String returns
            // Parameters[1] converted to text, or an empty string on failure.
            SqlParameter param1 = new SqlParameter("@uCount", SqlDbType.Int);
            cmd2.Parameters.Add(param1);
            cmd2.Parameters["@uCount"].Direction = ParameterDirection.Output;
            return DataHelper.ExecutePro_String(cmd2);
        }

        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <returns>用户列表</returns>
        public static DataTable GetUserList()
        {
            SqlCommand cmd = new SqlCommand("Pro_UserList");
            cmd.CommandType = CommandType.StoredProcedure;
            return DataHelper.ExecutePro_DataTable(cmd);
        }
        /// <summary>
        /// 获取用户详细信息
        /// </summary>
        /// <returns>单个用户信息</returns>
        public static DataTable GetUserInfo(string uid)
        {
            SqlCommand cmd = new SqlCommand("Pro_User");
            cmd.CommandType = CommandType.StoredProcedure;
            // uid is passed as a string into an Int parameter and converted only at execution, so
            // non-numeric text fails the call and the method returns null instead of throwing.
            SqlParameter param = new SqlParameter("@uid", SqlDbType.Int);
            cmd.Parameters.Add(param);
            cmd.Parameters["@uid"].Value = uid;
            return DataHelper.ExecutePro_DataTable(cmd);
        }
        /// <summary>
        /// 添加用户
        /// </summary>
        /// <returns>用户列表</returns>
        public static bool Add(Model.Users u)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_User_Add");
            cmd2.CommandType = CommandType.StoredProcedure;
            // NVarChar parameters without a size take their length from the value being sent.
            cmd2.Parameters.Add(new SqlParameter("@UserName", SqlDbType.NVarChar));
            cmd2.Parameters["@UserName"].Value = u.UserName;
            cmd2.Parameters.Add(new SqlParameter("@UserPwd", SqlDbType.NVarChar));
            cmd2.Parameters["@UserPwd"].Value = u.UserPwd;
            cmd2.Parameters.Add(new SqlParameter("@UserState", SqlDbType.TinyInt));
            cmd2.Parameters["@UserState"].Value = u.UserState;
            cmd2.Parameters.Add(new SqlParameter("@UserGroup", SqlDbType.TinyInt));
            cmd2.Parameters["@UserGroup"].Value = u.UserGroup;
            cmd2.Parameters.Add(new SqlParameter("@UserPower", SqlDbType.NVarChar));
            cmd2.Parameters["@UserPower"].Value = u.UserPower;
            // True means only that no exception was raised; the affected row count is not checked,
            // so a call that changes no rows still returns true.
            return DataHelper.ExecutePro_Bool(cmd2);
        }
        /// <summary>
        /// 编辑用户信息
        /// </summary>
        /// <returns>用户列表</returns>
        public static bool Edit(Model.Users u)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_User_Edit");
            cmd2.CommandType = CommandType.StoredProcedure;
            // Only the id, password and state are sent; the name, group and power of u are not
            // passed to this procedure.
            cmd2.Parameters.Add(new SqlParameter("@UserId", SqlDbType.Int));
            cmd2.Parameters["@UserId"].Value = u.UserId;
            cmd2.Parameters.Add(new SqlParameter("@UserPwd", SqlDbType.NVarChar));
            cmd2.Parameters["@UserPwd"].Value = u.UserPwd;
            cmd2.Parameters.Add(new SqlParameter("@UserState", SqlDbType.TinyInt));
            cmd2.Parameters["@UserState"].Value = u.UserState;
            return DataHelper.ExecutePro_Bool(cmd2);
        }
        /// <summary>
        /// 编辑用户密码
        /// </summary>
        /// <returns>用户列表</returns>
        public static bool EditPWD(Model.Users u)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_User_Edit_PWD");
            cmd2.CommandType = CommandType.StoredProcedure;
            // The row is chosen by user name, not id, so u.UserName must be set; u.UserId is not
            // sent here.
            cmd2.Parameters.Add(new SqlParameter("@UserName", SqlDbType.NVarChar));
            cmd2.Parameters["@UserName"].Value = u.UserName;
            cmd2.Parameters.Add(new SqlParameter("@UserPwd", SqlDbType.NVarChar));
            cmd2.Parameters["@UserPwd"].Value = u.UserPwd;
            return DataHelper.ExecutePro_Bool(cmd2);
        }
        /// <summary>
        /// 删除用户信息
        /// </summary>
        /// <returns>用户列表</returns>
        public static bool Delete(string Userid)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_User_Delete");
            cmd2.CommandType = CommandType.StoredProcedure;
            // Userid arrives as text and is converted to Int at execution; text that is not a
            // number makes the method return false.
            cmd2.Parameters.Add(new SqlParameter("@Userid", SqlDbType.Int));
            cmd2.Parameters["@Userid"].Value = Userid;
            return DataHelper.ExecutePro_Bool(cmd2);
        }
        /// <summary>
        /// 检测用户名称是否合法
        /// </summary>
        /// <returns>标志</returns>
        public static string CheckUserName(string uName)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_CheckUserName");
            cmd2.CommandType = CommandType.StoredProcedure;
            cmd2.Parameters.Add(new SqlParameter("@UserName", SqlDbType.NVarChar));
            cmd2.Parameters[0].Value = uName;

            // The count at index 1 is what the method returns as text; an empty string also comes
            // back when the call itself fails.
            SqlParameter param1 = new SqlParameter("@uCount", SqlDbType.Int);
            cmd2.Parameters.Add(param1);
            cmd2.Parameters["@uCount"].Direction = ParameterDirection.Output;
            return DataHelper.ExecutePro_String(cmd2);
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <returns>标志</returns>
        public static DataTable GetUserLogin(string UserName, string UserPWD)
        {
            SqlCommand cmd2 = new SqlCommand("Pro_CheckUserLogin");
            cmd2.CommandType = CommandType.StoredProcedure;
            // Name and password are passed unchanged; the result is the first table the procedure
            // returns, or null on any failure, including a procedure that returns no result set.
            cmd2.Parameters.Add(new SqlParameter("@UserName", SqlDbType.NVarChar));
            cmd2.Parameters["@UserName"].Value = UserName;

            cmd2.Parameters.Add(new SqlParameter("@UserPwd", SqlDbType.NVarChar));
            cmd2.Parameters["@UserPwd"].Value = UserPWD;
            return DataHelper.ExecutePro_DataTable(cmd2);
        }

    }
}
