/*
 * Central executor for the DAL classes: callers build a stored-procedure SqlCommand and pass it to
 * one of three methods that attach the connection from Conn, run the command, and turn the outcome
 * into a flag, the first result table, or the text of the parameter at index 1. Exceptions raised
 * while running are caught and turned into false, null or an empty string, so callers see failures
 * only as those values.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// Each thread keeps its own connection, so concurrent requests never use the same
    /// SqlConnection object.
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// Starts null on every thread and is replaced only when null, Closed or Broken, so one
        /// open connection serves all later calls on that thread.
        /// </summary>
        [ThreadStatic]
        static SqlConnection _conn;
        /// <summary>
        /// 得到数据库的连接
        /// </summary>
        public static SqlConnection Conn
        {
            get
            {
                // The connection string named jj_Counter is read on every access, before the try
                // block.
                string _connStr = ConfigurationManager.ConnectionStrings["jj_Counter"].ConnectionString;
                try
                {
                    // States such as Open, Connecting or Executing fall through every branch and
                    // return the existing object unchanged.
                    if (_conn == null)
                    {
                        _conn = new SqlConnection(_connStr);
                        _conn.Open();
                    }
                    else if (_conn.State == ConnectionState.Closed)
                    {
                        _conn = new SqlConnection(_connStr);
                        _conn.Open();
                    }
                    else if (_conn.State == ConnectionState.Broken)
                    {
                        _conn = new SqlConnection(_connStr);
                        _conn.Close();
                        _conn.Open();
                    }

                    return _conn;
                }
                catch (Exception ex)
                {
                    // An opening failure is written to the current HTTP response and the response
                    // is ended, so this getter assumes it runs inside a web request.
                    HttpContext.Current.Response.Write(ex.Message);
                    HttpContext.Current.Response.End();
                    return null;
                }
            }

        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public static void CloseConnection()
        {

        }


        /// <summary>
        /// 查询处理返回boolean型
        /// 使用存储过程
        /// 返回是否成功flage
        /// </summary>
        /// <param name="cmd2"></param>
        /// <returns></returns>
        public static bool ExecutePro_Bool(SqlCommand cmd2)
        {

            try
            {
                // Any exception from the connection or the execution gives false; a call that
                // affects no rows still gives true.
                cmd2.Connection = Conn;
                cmd2.ExecuteNonQuery();
                return true;
            }
            catch(Exception)
            {
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// 查询数据返回数据store
        /// </summary>
        /// <param name="cmd2"></param>
        /// <returns></returns>
        public static DataTable ExecutePro_DataTable(SqlCommand cmd2)
        {

            try
            {
                cmd2.Connection = Conn;
                SqlDataAdapter sda = new SqlDataAdapter();
                sda.SelectCommand = cmd2;
                DataSet ds = new DataSet();
                // Fill leaves an already open connection open; ds.Tables[0] throws when the
                // procedure returns no result set, which the catch turns into null.
                sda.Fill(ds);
                return ds.Tables[0];
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                CloseConnection();
            }
        }

        public static string ExecutePro_String(SqlCommand cmd)
        {
            try
            {
                cmd.Connection = Conn;
                cmd.ExecuteNonQuery();
                // Assumes the output parameter was added second; if it comes back as DBNull,
                // ToString yields an empty string, the same value a failed call returns.
                return cmd.Parameters[1].Value.ToString();
            }
            catch (Exception) 
            {
                return "";
            }
            finally
            {
                CloseConnection();
            }
        }
    }
}
