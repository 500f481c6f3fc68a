/*
 * Summarizes search keywords. Rows with a non-empty soKeyWord are copied first. For each distinct
 * keyword the method counts hits, distinct days and distinct Mac values, averages hits per day,
 * and takes the keyword's share of all keyword rows. The first filter stays on the input's
 * DefaultView.
 */
using DAL;
using System;
using System.Data;
using System.Web;
namespace BLL
{
    public class BLL_GetKeyWord
    {
        public static DataTable GetKey(DataTable dtTimeSpan)
        {
            DataView dvKy1 = dtTimeSpan.DefaultView;
            dvKy1.RowFilter = "soKeyWord<>''";
            DataTable dtKy = dvKy1.ToTable();

            //表定义
            DataTable dt = new DataTable();

            //定义数据的第1列
            for (int i = 1; i <= 6; i++)
            {
                DataColumn column = null;
                if (i == 2 || i == 3 || i == 6)
                    column = new DataColumn("K" + i.ToString(), typeof(System.Int32));
                else
                    column = new DataColumn("K" + i.ToString(), typeof(System.String));

                column.ReadOnly = false;
                dt.Columns.Add(column);
            }           
            DataTable dtWt = dtKy.DefaultView.ToTable(true, "soKeyWord");
            for (int i = 0; i < dtWt.Rows.Count; i++)
            {
                // This is a view of the copied keyword table, so filtering here leaves the input's
                // view alone; single quotes are doubled for the literal.
                DataView dvWt = dtKy.DefaultView;
                dvWt.RowFilter = "soKeyWord='" + dtWt.Rows[i][0].ToString().Replace("'", "''") + "'";
                DataTable dt1 = dvWt.ToTable();
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
                dt.Rows[i][0] = dtWt.Rows[i][0].ToString();
                dt.Rows[i][1] = dt1.Rows.Count;
                dt.Rows[i][2] = dvWt.ToTable(true, "vDay", "vMonth", "vYear").Rows.Count;
                dt.Rows[i][5] = dvWt.ToTable(true, "Mac").Rows.Count;
                // A keyword that appears always has at least one day, so the fallback of 1 only
                // guards; 12 hits over 4 days give 3.00.
                int SumMatch = Convert.ToInt32(dt.Rows[i][2]) == 0 ? 1 : Convert.ToInt32(dt.Rows[i][2]);
                dt.Rows[i][3] = (Convert.ToDouble(dt.Rows[i][1]) / SumMatch).ToString("0.00");

                // The share is taken against all keyword rows: 12 of 48 gives 25.00.
                int TSum = dtKy.Rows.Count == 0 ? 1 : dtKy.Rows.Count;
                dt.Rows[i][4] = (Convert.ToDouble(dt.Rows[i][1] )/ TSum * 100.00).ToString("0.00");
            }
            return dt;
        }
    }
}
