/*
 * Passes the user IP string to DAL_IP.GetIPno and returns its result unchanged.
 */
using DAL;


namespace BLL
{
    //Master.cs    IP查询详细地区
    public class BLL_IP
    {
        public static string GetIPno(string UserIP)
        {
            return DAL_IP.GetIPno(UserIP);
        }
    }
}
