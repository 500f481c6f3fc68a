/*
 * Counts unique visitors for today and yesterday by filtering the visit table's DefaultView on
 * vYear, vMonth and vDay. The filter is set on the table's shared default view and stays there
 * after the call.
 */
using System;
using System.Data;


namespace BLL
{
    public class BLL_Public
    {
        /// <summary>
        /// 获取今日独立访客
        /// </summary>
        /// <param name="dtSite"></param>
        /// <returns></returns>
        public static int GetTDAlVistor(DataTable dtSite)
        {
            DataView dv = dtSite.DefaultView;
            dv.RowFilter = "vYear=" + DateTime.Now.Year + " and vMonth=" + DateTime.Now.Month + " and vDay=" + DateTime.Now.Day;
            // Keeps only distinct Mac values, so rows with Macs A, A and B count as 2.
            return dv.ToTable(true, "Mac").Rows.Count;
        }

        /// <summary>
        /// 获取昨日独立访客
        /// </summary>
        /// <param name="dtSite"></param>
        /// <returns></returns>
        public static int GetAlVistor(DataTable dtSite)
        {
            DataView dv = dtSite.DefaultView;
            dv.RowFilter = "vYear=" + DateTime.Now.AddDays(-1).Year + " and vMonth=" + DateTime.Now.AddDays(-1).Month + " and vDay=" + DateTime.Now.AddDays(-1).Day;
            return dv.ToTable(true, "Mac").Rows.Count;
        }
    }
}
