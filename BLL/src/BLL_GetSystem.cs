/*
 * Computes per-OprId visit statistics from the array returned by BLL_StatInfo.Operat, which holds
 * numeric OprId codes in column 0 and names in column 1. GetSystem makes one row per code with
 * count, distinct ip per day, visits per distinct Mac and percent of all rows. GetSystemReport
 * reduces those rows to name, count and a percent string.
 */
using System;
using System.Data;

namespace BLL
{
 public class  BLL_GetSystem
    {
     //获取统计操作系统数据
     public static DataTable GetSystem(DataTable dtTimeSpan)
     {
       
         BLL_StatInfo TempObj=new BLL_StatInfo();
         String[,] arrSoft = TempObj.Operat();

         DataTable dtResult = new DataTable();
         for (int i = 0; i < 6; i++)
         {
             DataColumn myDataColumn;
             if (i == 1 || i == 2 || i == 5)
             {
                 myDataColumn = new DataColumn("S" + i.ToString(), Type.GetType("System.Int32"));
             }
             else
             {
                 myDataColumn = new DataColumn("S" + i.ToString(), Type.GetType("System.String"));
             }
             myDataColumn.ReadOnly = false;
             dtResult.Columns.Add(myDataColumn);
         }

         // Row order and row count follow the array; an empty array yields a table with columns
         // and no rows.
         for (int i = 0; i < arrSoft.GetLength(0); i++)
         {
             DataRow dr = dtResult.NewRow();
             dtResult.Rows.Add(dr);
             dtResult.Rows[i][0] = arrSoft[i, 1]; //读取系统代码
             // Compute works on all table rows, not on the filtered view, and counts rows whose
             // OprId equals the code.
             dtResult.Rows[i][1] = dtTimeSpan.Compute("Count(OprId)", "OprId=" + Convert.ToInt32(arrSoft[i, 0]));
            
             DataView dv=dtTimeSpan.DefaultView;
             dv.RowFilter="OprId=" +Convert.ToInt32(arrSoft[i, 0]);
             // dv and dvip are the same DefaultView, so the second filter repeats the first. The
             // ip-and-date distinct count adds one per ip per day.
             dtResult.Rows[i][2] = dv.ToTable(true, "ip", "vYear", "vMonth", "vDay").Rows.Count;


             DataView dvip=dtTimeSpan.DefaultView;
             dvip.RowFilter="OprId=" +Convert.ToInt32(arrSoft[i, 0]);
             dtResult.Rows[i][5] = dvip.ToTable(true,"Mac").Rows.Count;

             int v = Convert.ToInt32(dtResult.Rows[i][5]) == 0 ? 1 : Convert.ToInt32(dtResult.Rows[i][5]);
             dtResult.Rows[i][3] = (Convert.ToDouble(dtResult.Rows[i][1]) / v).ToString("0.00");

             // k is the total number of rows with a non-null id and is recomputed for each code;
             // for example 20 of 400 gives "5.00".
             int k = Convert.ToInt32(dtTimeSpan.Compute("Count(id)", ""));
             k = k == 0 ? 1 : k;
             dtResult.Rows[i][4] = (Convert.ToDouble(dtResult.Rows[i][1]) / k * 100.0).ToString("0.00");
            
         }

         return dtResult;

     }

     //获取统计报告数据
     public static DataTable GetSystemReport(DataTable dtTimeSpan)
     {
         DataTable dt = GetSystem(dtTimeSpan);

         DataTable dtResult = new DataTable();
         for (int i = 0; i < 3; i++)
         {
             DataColumn myDataColumn;
             if (i == 1)
             {
                 myDataColumn = new DataColumn("S" + i.ToString(), Type.GetType("System.Int32"));
             }
             else
             {
                 myDataColumn = new DataColumn("S" + i.ToString(), Type.GetType("System.String"));
             }
             myDataColumn.ReadOnly = false;
             dtResult.Columns.Add(myDataColumn);
         }

         for (int i = 0; i < dt.Rows.Count; i++)
         {
             DataRow dr = dtResult.NewRow();
             dtResult.Rows.Add(dr);
             dtResult.Rows[i][0] = dt.Rows[i][0].ToString();
             dtResult.Rows[i][1] = Convert.ToInt32(dt.Rows[i][1]);
             // Column 4 of GetSystem's row is already a two-decimal string, so only "%" is
             // appended.
             dtResult.Rows[i][2] = dt.Rows[i][4].ToString() + "%";
         }
 
         return dtResult;
     }

    
    }
}
