/*
 * Groups visit rows by their View_Alone value into rows for 0 to 9 and one row for 10 or more.
 * Each row holds a visit count, distinct ip-and-day pairs, distinct Macs, visits per Mac and a
 * share of all visits. GetReturnUserReport calls GetReturnUser and keeps only the label, count and
 * share for the second chart.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BLL
{
    public class BLL_GetReturnUser
    {
        /// <summary> 
        /// 第二图回访分析报表使用(根据时间段为依据)
        /// </summary>
        /// <returns></returns>
        public static DataTable GetReturnUserReport(DataTable dtTimeSpan)
        {
            DataTable dtPro = GetReturnUser(dtTimeSpan);
            DataTable dtNew = new DataTable();
            for (int i = 0; i < 3; i++)
            {
                DataColumn dc;

                if (i == 1)
                {
                    dc = new DataColumn("S" + i.ToString(), typeof(int));
                }
                else
                {
                    dc = new DataColumn("S" + i.ToString(), typeof(string));
                }
                dc.ReadOnly = false;
                dtNew.Columns.Add(dc);
            }
            for (int i = 0; i < dtPro.Rows.Count; i++)
            {
                DataRow dr = dtNew.NewRow();
                dtNew.Rows.Add(dr);
                // Only columns 0, 1 and 5 of GetReturnUser are used, and the share gets a % sign,
                // so 12.50 becomes "12.50%".
                dtNew.Rows[i][0] = dtPro.Rows[i][0].ToString();
                dtNew.Rows[i][1] = Convert.ToInt32(dtPro.Rows[i][1]);
                dtNew.Rows[i][2] = dtPro.Rows[i][5].ToString() + "%";
            }
            return dtNew;
        }


        /// <summary> 
        /// 统计用户来访方式(根据时间段为依据)
        /// </summary>
        /// <returns></returns>
        public static DataTable GetReturnUser(DataTable dtTimeSpan)
        {
            DataTable dtPro = new DataTable();
            for (int i = 0; i < 6; i++)
            {
                DataColumn dc;
                if ((i != 1) && (i != 2) && (i != 3))
                {
                    dc = new DataColumn("R" + i.ToString(), typeof(string));
                }
                else
                {
                    dc = new DataColumn("R" + i.ToString(), typeof(int));
                }
                dc.ReadOnly = false;
                dtPro.Columns.Add(dc);
            }
            // Rows 0 to 9 match View_Alone exactly, and values of 10 or more fall in row 10 below,
            // so each row with a value from 0 up is counted once.
            for (int i = 0; i < 10; i++)
            {
                DataRow dr = dtPro.NewRow();
                dtPro.Rows.Add(dr);
                dtPro.Rows[i][0] = NumToString(i.ToString());
                dtPro.Rows[i][1] = dtTimeSpan.Compute("Count(Id)", "View_Alone=" + i + "");
                DataView dv = dtTimeSpan.DefaultView;
                dv.RowFilter = "View_Alone=" + i + "";
                // Distinct over ip and the three date parts, so one ip on two days counts twice,
                // and twice on one day counts once.
                dtPro.Rows[i][2] = dv.ToTable(true, "ip", "vYear", "vMonth", "vDay").Rows.Count;
                DataView dvM = dtTimeSpan.DefaultView;
                dvM.RowFilter = "View_Alone=" + i + "";
                dtPro.Rows[i][3] = dvM.ToTable(true, "Mac").Rows.Count;
                // A Mac count of 0 is read as 1; 9 visits over 4 Macs give "2.25".
                int d = Convert.ToInt32(dtPro.Rows[i][3]) == 0 ? 1 : Convert.ToInt32(dtPro.Rows[i][3]);
                dtPro.Rows[i][4] = (Convert.ToDouble(dtPro.Rows[i][1]) / d).ToString("0.00");
                // The total is recounted on each pass; with no rows it is 1, so every share is
                // 0.00.
                int r = Convert.ToInt32(dtTimeSpan.Compute("Count(id)", ""));
                r = r == 0 ? 1 : r;
                dtPro.Rows[i][5] = ((Convert.ToDouble(dtPro.Rows[i][1]) / r) * 100).ToString("0.00");
            }
            #region
            DataRow dr1 = dtPro.NewRow();
            dtPro.Rows.Add(dr1);
            dtPro.Rows[10][0] = "10次以上：";
            dtPro.Rows[10][1] = dtTimeSpan.Compute("Count(Id)", "View_Alone>=10");
            DataView dv1 = dtTimeSpan.DefaultView;
            dv1.RowFilter = "View_Alone>=10";
            dtPro.Rows[10][2] = dv1.ToTable(true, "ip", "vYear", "vMonth", "vDay").Rows.Count;
            DataView dv1M = dtTimeSpan.DefaultView;
            dv1M.RowFilter = "View_Alone>=10";
            dtPro.Rows[10][3] = dv1M.ToTable(true, "Mac").Rows.Count;
            int i1 = Convert.ToInt32(dtPro.Rows[10][3]) == 0 ? 1 : Convert.ToInt32(dtPro.Rows[10][3]);
            dtPro.Rows[10][4] = (Convert.ToDouble(dtPro.Rows[10][1]) / i1).ToString("0.00");
            int Rc = Convert.ToInt32(dtTimeSpan.Compute("Count(id)", ""));
            Rc = Rc == 0 ? 1 : Rc;
            dtPro.Rows[10][5] = ((Convert.ToDouble(dtPro.Rows[10][1]) / Rc) * 100).ToString("0.00");
            #endregion
            return dtPro;
        }


        /// <summary>
        /// Turns "0" into the first-visit label and any other number n into the n-times label, e.g.
        /// "3" gives "3 次回访：".
        /// </summary>
        private static string NumToString(string i)
        {
            if (i == "0") 
                return "首次访问：";
            else 
                return i + " 次回访：";
        }
    }
}
