/*
 * Counts distinct Mac values in a site's visit table for today and for yesterday. Both match on
 * vYear, vMonth and vDay through the table's DefaultView, whose filter stays set after return.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DAL;
namespace BLL
{
	public class BLL_GetStatInfo
	{

        //Master.cs 当前站点总访问数量
        public static int GetTDAlVistor(DataTable dtSite)
        {

            DataView dv = dtSite.DefaultView;
            dv.RowFilter = "vYear=" + DateTime.Now.Year + " and vMonth=" + DateTime.Now.Month + " and vDay=" + DateTime.Now.Day;
            return dv.ToTable(true, "Mac").Rows.Count;
        }

        //Master.cs 总站访问数量
        public static int ShowAlVistor(DataTable dtSite)
        {
            //总站昨天访问
            DataView dv = dtSite.DefaultView;
            // AddDays(-1) carries across month and year ends, so on the first of a month,
            // yesterday is the last day of the previous month.
            dv.RowFilter = "vYear=" + DateTime.Now.AddDays(-1).Year + " and vMonth=" + DateTime.Now.AddDays(-1).Month + " and vDay=" + DateTime.Now.AddDays(-1).Day;
            return dv.ToTable(true, "Mac").Rows.Count;
            
        }
    }
}
