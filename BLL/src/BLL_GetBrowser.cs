/*
 * Builds per-browser visit statistics from a table of visit rows. GetBrowser takes the browser
 * list from BLL_StatInfo.brows. For each entry it filters the input by BranId to count hits,
 * distinct IP-day combinations and distinct Mac values, then derives an average and a share of all
 * rows. GetBrowserReport runs GetBrowser and copies the name, the hit count and the share with a
 * percent sign into a three-column table. Filtering goes through the input's DefaultView, so its
 * RowFilter stays set to the last browser's id after return.
 */
using DAL;
using System;
using System.Data;
using System.Web;

namespace BLL
{
    public class BLL_GetBrowser
    {
        public static DataTable GetBrowser(DataTable dtTimeSpan)
        {
            BLL_StatInfo BS = new BLL_StatInfo();
            // Each row holds a numeric id in column 0, which is matched against BranId, and
            // display text in column 1; Convert.ToInt32 throws if the id is not numeric.
            string[,] brow = BS.brows();

            //表定义
            DataTable dt = new DataTable();

            //定义数据的第 一 列
            for (int i = 0; i < 6; i++)
            {
                DataColumn column = null;
                if (i == 1 || i == 2 || i == 5)
                    column = new DataColumn("B" + i.ToString(), typeof(System.Int32));
                else
                    column = new DataColumn("B" + i.ToString(), typeof(System.String));

                column.ReadOnly = false;
                dt.Columns.Add(column);
            }

            //获取浏览器以及浏览器的访客总数
            for (int i0 = 0; i0 < brow.GetLength(0); i0++)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
                dt.Rows[i0][0] = brow[i0, 1];
                // Compute ignores the DefaultView filter and counts the rows whose BranId equals
                // this id.
                dt.Rows[i0][1] = dtTimeSpan.Compute("Count(BranId)", "BranId=" + Convert.ToInt32(brow[i0, 0]));
                //IP处理
                DataView dvibtn = dtTimeSpan.DefaultView;
                dvibtn.RowFilter = "BranId=" + Convert.ToInt32(brow[i0, 0]);
                // Takes distinct ip, vYear, vMonth and vDay tuples, so one IP seen on two
                // different days counts twice.
                dt.Rows[i0][2] = dvibtn.ToTable(true, "ip", "vYear", "vMonth", "vDay").Rows.Count;

                //用户数
                DataView dvbr = dtTimeSpan.DefaultView;
                dvbr.RowFilter = "BranId=" + Convert.ToInt32(brow[i0, 0]);
                dt.Rows[i0][5] = dvbr.ToTable(true, "Mac").Rows.Count;
                // The divisor falls back to 1 only when no rows matched, which leaves the average
                // at 0.00; for example, 50 hits from 20 Macs give 2.50.
                int SumConst = Convert.ToInt32(dt.Rows[i0][5]) == 0 ? 1 : Convert.ToInt32(dt.Rows[i0][5]);
                dt.Rows[i0][3] = (Convert.ToDouble(dt.Rows[i0][1]) / SumConst).ToString("0.00");
                // Counts every input row regardless of the view filter and is recomputed on each
                // pass; 50 hits out of 200 rows make column 4 read 25.00.
                int TSum = Convert.ToInt32(dtTimeSpan.Compute("Count(id)", ""));
                TSum = TSum == 0 ? 1 : TSum;
                dt.Rows[i0][4] = (Convert.ToDouble(dt.Rows[i0][1]) / TSum * 100.00).ToString("0.00");
            }
            return dt;
        }
        //mastpl.aspx.cs 系统浏览器报表
        public static DataTable GetBrowserReport(DataTable dtTimeSpan)
        {
            DataTable dt = GetBrowser(dtTimeSpan);
            //表定义
            DataTable dtKey = new DataTable();

            //定义数据的第1列
            for (int i = 0; i < 3; i++)
            {
                DataColumn column = null;
                if (i == 1)
                    column = new DataColumn("S" + i.ToString(), typeof(System.Int32));
                else
                    column = new DataColumn("S" + i.ToString(), typeof(System.String));

                column.ReadOnly = false;
                dtKey.Columns.Add(column);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dtKey.NewRow();
                dtKey.Rows.Add(dr);
                dtKey.Rows[i][0] = dt.Rows[i][0].ToString();
                dtKey.Rows[i][1] = Convert.ToInt32(dt.Rows[i][1]);
                dtKey.Rows[i][2] = dt.Rows[i][4].ToString() + "%";
            }
            return dtKey;
        }
    }
}
