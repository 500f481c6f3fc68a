/*
 * Builds a per-region visit table from visit rows: one output row per distinct ipinfo value, with
 * its visit count, distinct ip and Mac counts, visits per Mac and share of all visits. The row
 * filters are set on dtTimeSpan.DefaultView and stay there after the call, so later readers of
 * that view see the last one.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BLL
{
    public class BLL_GetAreas
    {

        public static DataTable GetAreas(DataTable dtTimeSpan)
        {
            DataTable dtPro = new DataTable();
            for (int i = 0; i < 6; i++)
            {
                DataColumn dc;
                if ((i!=1 )&&(i!=2)&&(i!=5))
                {
                    dc = new DataColumn("A" + i.ToString(), typeof(string));
                }
                else
                {
                    dc = new DataColumn("A" + i.ToString(), typeof(int));
                }
                dc.ReadOnly = false;
                dtPro.Columns.Add(dc);
            }
            // The distinct ipinfo list is read through DefaultView, so a RowFilter already set on
            // it narrows this list; Compute below ignores that filter and counts over all rows.
            DataTable dtIpInfo = dtTimeSpan.DefaultView.ToTable(true, "ipinfo");
            int iCount = Convert.ToInt32(dtTimeSpan.Compute("Count(id)", ""));
            iCount = iCount == 0 ? 1 : iCount;
            for (int i = 0; i < dtIpInfo.Rows.Count; i++)
            {
                DataRow dr = dtPro.NewRow();
                dtPro.Rows.Add(dr);
                dtPro.Rows[i][0] = dtIpInfo.Rows[i][0].ToString();
                dtPro.Rows[i][1] = dtTimeSpan.Compute("Count(id)", "ipinfo='" + dtIpInfo.Rows[i][0].ToString().Replace("'", "''") + "'");//总有效IP
                DataView dv = dtTimeSpan.DefaultView;
                dv.RowFilter = "ipinfo='" + dtIpInfo.Rows[i][0].ToString().Replace("'", "''") + "'";
                dtPro.Rows[i][2] = dv.ToTable(true, "ip").Rows.Count;
                DataView dvM = dtTimeSpan.DefaultView;
                dvM.RowFilter = "ipinfo='" + dtIpInfo.Rows[i][0].ToString().Replace("'", "''") + "'";
                dtPro.Rows[i][5] = dvM.ToTable(true, "Mac").Rows.Count;
                int ipct = Convert.ToInt32(dtPro.Rows[i][5]);
                ipct = ipct == 0 ? 1 : ipct;
                // Integer division truncates: 7 visits from 2 Macs gives "3", and with a Mac count
                // of 0 the divisor is 1, so 7 visits give "7".
                dtPro.Rows[i][3] = (Convert.ToInt32(dtPro.Rows[i][1]) / ipct).ToString();
                // Share of all visits as a two-decimal percentage, e.g. 25 of 200 rows gives
                // "12.50".
                dtPro.Rows[i][4] = ((Convert.ToDouble(dtPro.Rows[i][1]) / iCount) * 100).ToString("0.00");
            }

            return dtPro;
        }


    }
}
