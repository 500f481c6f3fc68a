/*
 * Lists the distinct referring URLs among rows with a non-zero Soid and counts how many such rows
 * each URL has. It returns a two-column table of URL text and count. The Soid filter is set on the
 * input's DefaultView and stays there after return.
 */
using DAL;
using System;
using System.Data;
using System.Web;
namespace BLL
{
    // 来路页面
    public class BLL_GetFromPage
    {
        public static DataTable GetFromPage(DataTable dtOnline)
        {
            DataView dvFrom = dtOnline.DefaultView;
            dvFrom.RowFilter = "Soid<>0";
            DataTable dtFrom = dvFrom.ToTable();

            //表定义
            DataTable dt = new DataTable();

            //定义数据的第 一 列
            for (int i = 0; i < 2; i++)
            {
                DataColumn column = null;
                if (i == 1)
                    column = new DataColumn("fp" + i.ToString(), typeof(System.Int32));
                else
                    column = new DataColumn("fp" + i.ToString(), typeof(System.String));

                column.ReadOnly = false;
                dt.Columns.Add(column);
            }

            //去掉ID重复
            DataTable dtUp = dvFrom.ToTable(true, "UrlFrom");

            //查找同时来此站点的其他页面
            for (int i = 0; i < dtUp.Rows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
                dt.Rows[i][0] = dtUp.Rows[i][0].ToString();
                // Counts from the filtered copy, so rows with Soid 0 are left out, and doubles
                // quotes to keep the URL inside the literal; three filtered rows sharing a URL
                // give 3.
                dt.Rows[i][1] = Convert.ToInt32(dtFrom.Compute("Count(UrlFrom)", "UrlFrom='" + dt.Rows[i][0].ToString().Replace("'", "''") + "'"));
            }
            return dt;
        }
    }
}
