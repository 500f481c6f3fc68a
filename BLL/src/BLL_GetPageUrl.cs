/*
 * Counts the rows for each distinct UrlPage in an online-visitor table and returns the page text
 * with its count.
 */
using DAL;
using System;
using System.Data;
using System.Web;
namespace BLL
{
    public class BLL_GetPageUrl
    {
        public static DataTable GetPageUrl(DataTable dtOnline)
        {
            // No filter is set here, so the distinct page list follows whatever RowFilter the
            // DefaultView already carries, while Compute below counts across the whole table.
            DataView dvPage = dtOnline.DefaultView;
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
            DataTable dtUp = dvPage.ToTable(true, "UrlPage");

            //查找同时来到此页的其他页面
            for (int i = 0; i < dtUp.Rows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
                dt.Rows[i][0] = dtUp.Rows[i][0].ToString();
                // Quotes are doubled so a page URL containing ' stays a single literal in the
                // filter.
                dt.Rows[i][1] = Convert.ToInt32(dtOnline.Compute("Count(UrlPage)", "UrlPage='" + dt.Rows[i][0].ToString().Replace("'", "''") + "'"));
            }
            return dt;
        }
    }
}
