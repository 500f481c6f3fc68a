/*
 * Splits visit records by the Soid column into a Soid=0 group, a Soid=7 group and all other Soid
 * values, which are further grouped by referring UrlFrom. GetZhanNei, GetInputdomain and
 * GetOutDomain return six-column rows: label, visit count, distinct ip, visits per distinct Mac,
 * percent of all input rows, and distinct Mac. GetDomainReport returns a three-row summary of the
 * same split. The first three methods set RowFilter on the input table's DefaultView and leave it
 * set.
 */
using System;
using System.Data;

namespace BLL
{
    /// <summary>
    /// 来源网址的BLL
    /// </summary>
   public class BLL_GetRdomain
    {
       //站内
       public static DataTable GetZhanNei(DataTable dtTimeSpan)
       {
           DataView zhanneidv = dtTimeSpan.DefaultView;
           zhanneidv.RowFilter = "Soid=0";
           // ToTable copies only the rows that pass the filter, so the counts below see just the
           // Soid=0 rows.
           DataTable zhanneidt = zhanneidv.ToTable();

           DataTable dtResult = new DataTable();
           // Only Z3 (distinct ip) and Z6 (distinct Mac) are Int32; the ratio and percent are
           // stored as formatted strings.
           for (int i = 1; i <= 6; i++)
           {
               DataColumn myDataColumn;
               if (i == 3 || i == 6)
               {
                   myDataColumn = new DataColumn("Z" + i.ToString(), Type.GetType("System.Int32"));
               }
               else
               {
                   myDataColumn = new DataColumn("Z" + i.ToString(), Type.GetType("System.String"));
               }
               myDataColumn.ReadOnly = false;
               dtResult.Columns.Add(myDataColumn);
           }

           DataRow dr1 = dtResult.NewRow();
           dtResult.Rows.Add(dr1);

           dtResult.Rows[0][0] ="本站（您的网站）";
           dtResult.Rows[0][1] = zhanneidt.Rows.Count;
           // zhanneidt is a fresh table, so its DefaultView has no filter and these distinct
           // counts cover every Soid=0 row.
           dtResult.Rows[0][2] = zhanneidt.DefaultView.ToTable(true, "ip").Rows.Count;
           dtResult.Rows[0][5] = zhanneidt.DefaultView.ToTable(true, "Mac").Rows.Count;

           // A zero distinct-Mac count becomes 1, so an empty group yields "0.00" instead of a
           // division by zero.
           int P = Convert.ToInt32(dtResult.Rows[0][5]); if (P == 0) P = 1;
           dtResult.Rows[0][3] = (Convert.ToDouble(dtResult.Rows[0][1]) / P).ToString("0.00"); 

           // Rows.Count ignores the view filter, so the percent is relative to the whole input;
           // for example 40 of 160 rows gives "25.00".
           int k = dtTimeSpan.Rows.Count; if (k == 0) k = 1;
           dtResult.Rows[0][4] = (Convert.ToDouble(dtResult.Rows[0][1]) / k * 100.0).ToString("0.00");
           return dtResult;

       }

       //输入域名
       public static DataTable GetInputdomain(DataTable dtTimeSpan)
       {
           DataView zhanneidv = dtTimeSpan.DefaultView;
           // Same calculation as GetZhanNei, restricted to Soid=7 and using column names I1..I6.
           zhanneidv.RowFilter = "Soid=7";
           DataTable zhanneidt = zhanneidv.ToTable();

           DataTable dtResult = new DataTable();
           for (int i = 1; i <= 6; i++)
           {
               DataColumn myDataColumn;
               if (i == 3 || i == 6)
               {
                   myDataColumn = new DataColumn("I" + i.ToString(), Type.GetType("System.Int32"));
               }
               else
               {
                   myDataColumn = new DataColumn("I" + i.ToString(), Type.GetType("System.String"));
               }
               myDataColumn.ReadOnly = false;
               dtResult.Columns.Add(myDataColumn);
           }

           DataRow dr1 = dtResult.NewRow();
           dtResult.Rows.Add(dr1);

           dtResult.Rows[0][0] = "输入网址或者书签";
           dtResult.Rows[0][1] = zhanneidt.Rows.Count;
           dtResult.Rows[0][2] = zhanneidt.DefaultView.ToTable(true, "ip").Rows.Count;
           dtResult.Rows[0][5] = zhanneidt.DefaultView.ToTable(true, "Mac").Rows.Count;

           int P = Convert.ToInt32(dtResult.Rows[0][5]); if (P == 0) P = 1;
           dtResult.Rows[0][3] = (Convert.ToDouble(dtResult.Rows[0][1]) / P).ToString("0.00");

           int k = dtTimeSpan.Rows.Count; if (k == 0) k = 1;
           dtResult.Rows[0][4] = (Convert.ToDouble(dtResult.Rows[0][1]) / k * 100.0).ToString("0.00");
           return dtResult;

       }


        //获取统计外部域名数据
       public static DataTable GetOutDomain(DataTable dtTimeSpan)
       {
          
           DataTable dtResult = new DataTable();
           for (int i = 1; i <= 6; i++)
           {
               DataColumn myDataColumn;
               if (i == 3 || i == 6)
               {
                   myDataColumn = new DataColumn("O" + i.ToString(), Type.GetType("System.Int32"));
               }
               else
               {
                   myDataColumn = new DataColumn("O" + i.ToString(), Type.GetType("System.String"));
               }
               myDataColumn.ReadOnly = false;
               dtResult.Columns.Add(myDataColumn);
           }

                 DataView dv = dtTimeSpan.DefaultView;
                 // These are the rows not handled by GetZhanNei and GetInputdomain. dtzh holds the
                 // matching rows, and dt holds one row per distinct UrlFrom value.
                 dv.RowFilter = "Soid<>0 and Soid<>7";
                 DataTable dtzh = dv.ToTable();
                DataTable dt=dv.ToTable(true,"UrlFrom");

               // Produces one output row per distinct referrer; with no referrers the result has
               // columns but no rows.
               for (int i = 0; i < dt.Rows.Count; i++)
               {
                   DataRow dr = dtResult.NewRow();
                   dtResult.Rows.Add(dr);
                   dtResult.Rows[i][0] = dt.Rows[i][0].ToString();
                   // Single quotes are doubled so the referrer stays a valid string literal inside
                   // the filter expression; Count(UrlFrom) counts only non-null values.
                   dtResult.Rows[i][1] = Convert.ToInt32(dtzh.Compute("Count(UrlFrom)", "UrlFrom='" + dt.Rows[i][0].ToString().Replace("'", "''") + "'"));

                   // dvip and dvipt are both dtzh's DefaultView, so each filter assignment
                   // replaces the last. dtzh is a copy, so the caller's view is not touched here.
                   DataView dvip = dtzh.DefaultView;
                   dvip.RowFilter = "UrlFrom='" + dt.Rows[i][0].ToString().Replace("'", "''") + "'";
                   dtResult.Rows[i][2] = dvip.ToTable(true, "ip").Rows.Count;

                   DataView dvipt = dtzh.DefaultView;
                   dvipt.RowFilter = "UrlFrom='" + dt.Rows[i][0].ToString().Replace("'", "''") + "'";
                   dtResult.Rows[i][5] = dvipt.ToTable(true, "Mac").Rows.Count;

                   int H = Convert.ToInt32(dtResult.Rows[i][5]); if (H == 0) H = 1;
                   dtResult.Rows[i][3] = (Convert.ToDouble(dtResult.Rows[i][1]) / H).ToString("0.00");

                   // The denominator is the full input row count, so the referrer percentages add
                   // up to this group's share of all rows, not to 100.
                   int k = dtTimeSpan.Rows.Count; if (k == 0) k = 1;
                   dtResult.Rows[i][4] = (Convert.ToDouble(dtResult.Rows[i][1]) / k * 100.0).ToString("0.00");

               }
              
           return dtResult;

       }


       
        //获取统计报告数据
       public static DataTable GetDomainReport(DataTable dtTimeSpan)
       {
           // R1 holds the count; R0 and R2 hold the label and a percent string ending in " %".
           DataTable dtResult = new DataTable();
           for (int i = 0; i < 3; i++)
           {
               DataColumn myDataColumn;
               if (i == 1)
               {
                   myDataColumn = new DataColumn("R" + i.ToString(), Type.GetType("System.Int32"));
               }
               else
               {
                   myDataColumn = new DataColumn("R" + i.ToString(), Type.GetType("System.String"));
               }
               myDataColumn.ReadOnly = false;
               dtResult.Columns.Add(myDataColumn);
           }

           // Compute reads all table rows regardless of any DefaultView filter left by the methods
           // above, and counts only rows whose UrlFrom is non-null.
           double f1 = Convert.ToDouble(dtTimeSpan.Compute("Count(UrlFrom)", "Soid=0"));
           double f2 = Convert.ToDouble(dtTimeSpan.Compute("Count(UrlFrom)", "Soid<>0 and Soid<>7"));
           double f3 = Convert.ToDouble(dtTimeSpan.Compute("Count(UrlFrom)", "Soid=7"));
           // The percentages are shares of f1+f2+f3; for example 50, 30 and 20 give "50.00 %",
           // "30.00 %" and "20.00 %". If all three are zero, f becomes 1 and every row shows "0.00
           // %".
           double f = f1 + f2 + f3; if (f == 0) f = 1;

           DataRow dr1 = dtResult.NewRow();
           dtResult.Rows.Add(dr1);
           dtResult.Rows[0][0] = "站内浏览";
           dtResult.Rows[0][1] = f1;
           dtResult.Rows[0][2] = (f1 / f * 100.0).ToString("0.00")+" %";

           DataRow dr2 = dtResult.NewRow();
           dtResult.Rows.Add(dr2);
           dtResult.Rows[1][0] = "外部域名";
           dtResult.Rows[1][1] = f2;
           dtResult.Rows[1][2] = (f2 / f * 100.0).ToString("0.00") + " %";

           DataRow dr3 = dtResult.NewRow();
           dtResult.Rows.Add(dr3);
           dtResult.Rows[2][0] = "输入域名";
           dtResult.Rows[2][1] = f3;
           dtResult.Rows[2][2] = (f3 / f * 100.0).ToString("0.00") + " %";

           return dtResult;


       }
    }

}
