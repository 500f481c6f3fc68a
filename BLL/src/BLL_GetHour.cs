/*
 * Builds a 24-row table of per-hour visit statistics from visit records that carry a vHour column.
 * For each hour it counts rows, distinct ip values, distinct Mac values and distinct Mac values
 * with View_Alone=0. From those counts it derives visits per Mac and the hour's share of all
 * records. Filtering goes through the input table's DefaultView, so the last hour's filter stays
 * set on the caller's table after return.
 */
using System;
using System.Data;

namespace BLL
{
   public class BLL_GetHour
    {
        //获取统计时段数据
        public static DataTable GetHour(DataTable dtTimeSpan)
        {
            DataTable dtResult = new DataTable();
            // Columns h1..h7 are the label, visit count, distinct ip, visits per distinct Mac as a
            // string, percent of all rows as a string, distinct Mac, and distinct Mac with
            // View_Alone=0.
            for (int i = 1; i <= 7; i++)
            {
                DataColumn myDataColumn;
                if (i == 3 || i == 2 || i == 6 || i == 7)
                {
                    myDataColumn = new DataColumn("h" + i.ToString(), Type.GetType("System.Int32"));
                }
                else
                {
                    myDataColumn = new DataColumn("h" + i.ToString(), Type.GetType("System.String"));
                }
                myDataColumn.ReadOnly = false;
                dtResult.Columns.Add(myDataColumn);
            }

            for (int i = 0; i < 24; i++)
            {
                DataRow dr = dtResult.NewRow();
                dtResult.Rows.Add(dr);
                dtResult.Rows[i][0] = i.ToString() + "点→" + (i+1) + "点";
                dtResult.Rows[i][1] = dtTimeSpan.Compute("Count(id)", "vHour=" + i.ToString());

                // dv, dvIP and dvIP2 are all the same DefaultView object, so each RowFilter
                // assignment replaces the previous one.
                DataView dv=dtTimeSpan.DefaultView;
                dv.RowFilter="vHour=" + i.ToString();
                dtResult.Rows[i][2] = dv.ToTable(true, "ip").Rows.Count;

                DataView dvIP=dtTimeSpan.DefaultView;
                dvIP.RowFilter="vHour=" + i.ToString();
                dtResult.Rows[i][5] = dvIP.ToTable(true,"Mac").Rows.Count;

                DataView dvIP2 = dtTimeSpan.DefaultView;
                dvIP2.RowFilter = "vHour=" + i.ToString()+" and View_Alone=0";
                dtResult.Rows[i][6] = dvIP2.ToTable(true, "Mac").Rows.Count;

                double C = Convert.ToDouble(dtResult.Rows[i][1]);
                int H = Convert.ToInt32(dtResult.Rows[i][5]);
                // A zero Mac count is replaced by 1 so the division cannot fail; for example C=30
                // and H=10 give "3.00".
                if (H == 0) H = 1;

                //第一次IP访问比
                dtResult.Rows[i][3] = (C / H).ToString("0.00");

                // Compute ignores the view filter and counts every row with a non-null id; with
                // K=200, C=30 gives "15.00".
                double K = Convert.ToDouble(dtTimeSpan.Compute("Count(id)", ""));
                if (K == 0) K = 1;

                //访问 比
                dtResult.Rows[i][4] = (C / K * 100.0).ToString("0.00");

            }

            return dtResult;

        }
    }
}
