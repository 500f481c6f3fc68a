/*
 * Produces one row per calendar day between two dates from a table of visit rows. Each row counts
 * that day's hits, distinct IPs and distinct Mac values, plus distinct Mac values among rows with
 * View_Alone=0, then derives hits per Mac and the day's share of all rows. Days are matched on the
 * vDay, vMonth and vYear columns through the input's DefaultView, whose RowFilter stays set to the
 * last day's filter on return.
 */
using DAL;
using System;
using System.Data;
using System.Web;
namespace BLL
{
    //GetDay.aspx   查询历史点击趋势
    public class BLL_GetDay
    {
        public static DataTable GetDay(DataTable dtTimeSpan, string t1, string t2)
        {
                DateTime T1 = Convert.ToDateTime(t1);
                // Adding a day makes the end date inclusive, so equal t1 and t2 give exactly one
                // row.
                DateTime T2 = Convert.ToDateTime(t2).AddDays(1);
                //终止日期不能大于今天
                DateTime dt2 = T2 > DateTime.Now ? Convert.ToDateTime((DateTime.Now.AddDays(1)).ToShortDateString())
                                              : T2;

                // The end is capped at midnight of tomorrow, so the last row is today. If t1 falls
                // after the capped end, Days is zero or negative and the table comes back empty.
                TimeSpan span = dt2 - T1;
                //总天数
                int DaySum = span.Days;

                //表定义
                DataTable dt = new DataTable();

                //定义数据的第 一 列
                for (int i = 1; i <= 7; i++)
                {
                    DataColumn column = null;
                    // Columns d2, d3, d6 and d7 are Int32; the date, average and percent columns
                    // hold formatted strings.
                    if (i == 2 || i == 3 ||i == 6 || i == 7)
                        column = new DataColumn("d" + i.ToString(), typeof(System.Int32));
                    else
                        column = new DataColumn("d" + i.ToString(), typeof(System.String));

                    column.ReadOnly = false;
                    dt.Columns.Add(column);
                }
        
                //求出每一天的访问量
                for (int i = 0; i < DaySum; i++)
                {
                    DataRow dr = dt.NewRow();
                    dt.Rows.Add(dr);
                    dt.Rows[i][0] = T1.AddDays(i).ToShortDateString();//日期
                    dt.Rows[i][1] = Convert.ToInt32(dtTimeSpan.Compute("Count(id)", "vDay=" + T1.AddDays(i).Day + " and vMonth=" + T1.AddDays(i).Month + " and vYear=" + T1.AddDays(i).Year));
                    DataView dv = dtTimeSpan.DefaultView;
                    dv.RowFilter = "vDay=" + T1.AddDays(i).Day + " and vMonth=" + T1.AddDays(i).Month + " and vYear=" + T1.AddDays(i).Year;
                    //IP数
                    dt.Rows[i][2] = dv.ToTable(true, "ip").Rows.Count;
                    //用户数
                    DataView dvMc = dtTimeSpan.DefaultView;
                    dvMc.RowFilter = "vDay=" + T1.AddDays(i).Day + " and vMonth=" + T1.AddDays(i).Month + " and vYear=" + T1.AddDays(i).Year;
                    dt.Rows[i][5] = dvMc.ToTable(true, "Mac").Rows.Count;

                    //过滤掉刷新结果数
                    DataView dv1 = dtTimeSpan.DefaultView;
                    // Uses the same day filter plus View_Alone=0; dv, dvMc and dv1 are all the one
                    // DefaultView, and each assignment replaces the previous filter.
                    dv1.RowFilter = "vDay=" + T1.AddDays(i).Day + " and vMonth=" + T1.AddDays(i).Month + " and vYear=" + T1.AddDays(i).Year + " and View_Alone=0";
                    dt.Rows[i][6] = dv1.ToTable(true, "Mac").Rows.Count;
                    // The divisor falls back to 1 only when the day has no rows, which gives 0.00;
                    // 30 hits from 12 Macs give 2.50.
                    int CPros = Convert.ToInt32(dt.Rows[i][5]) == 0 ? 1 : Convert.ToInt32(dt.Rows[i][5]);
                       //平均访问量
                    dt.Rows[i][3] = (Convert.ToDouble(dt.Rows[i][1]) / CPros).ToString("0.00");

                    // The share is taken against every input row, not just the rows in the date
                    // range: 30 of 600 rows gives 5.00.
                    int Tsum = Convert.ToInt32(dtTimeSpan.Compute("Count(id)", "")); 
                    Tsum = Tsum == 0 ? 1 : Tsum;
                    //趋势百分比
                    dt.Rows[i][4] = (Convert.ToDouble(dt.Rows[i][1]) / Tsum * 100.00).ToString("0.00");

                }
                return dt;
        }
    }
}
