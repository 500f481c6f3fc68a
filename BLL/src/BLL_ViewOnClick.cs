/*
 * Passes click records, and IP queries for a web id and time range, straight to DAL_ViewOnClick.
 */
using DAL;
using Model;
using System;
using System.Data;

namespace BLL
{
    public class BLL_ViewOnClick
    {
        public bool proAdd(ViewOnClick Mc)
        {
            return DAL_ViewOnClick.proAdd(Mc);
        }

        public static DataTable GetViewOnClick_IP(string webid, DateTime t1, DateTime t2)
        {
            return DAL_ViewOnClick.GetViewOnClick_IP(webid,t1,t2);
        }
    }
}
