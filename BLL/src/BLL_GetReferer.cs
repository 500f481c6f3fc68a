/*
 * Splits visit rows by their Soid source code into site-internal (0), typed-in or bookmarked (7)
 * and the rest, which GetSoId in Fun_GetStat gives to search engines and outside links.
 * ShowOutPage gives one row per distinct UrlFrom of the rest, and ShowInput and ShowZhanNei give
 * one summary row each. Each of these rows holds a count, distinct ip and Mac counts, visits per
 * Mac and a share of all rows. ShowRefererReport gives the three-way split. The first three set a
 * RowFilter on dtTimeSpan.DefaultView and leave it there, so later readers of that view see the
 * last filter.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BLL
{
    public class BLL_GetReferer
    {

        public static DataTable ShowOutPage(DataTable dtTimeSpan)
        {
            DataTable dtOut = new DataTable();
            // Columns O1 to O6 map to indexes 0 to 5; O3 and O6 are int and hold the distinct ip
            // and Mac counts, and the rest are strings.
            for (int i = 1; i <= 6; i++)
            {
                DataColumn dc;
                if ((i != 3) && (i != 6))
                {
                    dc = new DataColumn("O" + i.ToString(), typeof(string));
                }
                else
                {
                    dc = new DataColumn("O" + i.ToString(), typeof(int));
                }
                dc.ReadOnly = false;
                dtOut.Columns.Add(dc);
            }
            DataView dv = dtTimeSpan.DefaultView;
            dv.RowFilter = "Soid<>0 and Soid<>7";
            // dtpageData is a separate copy holding only the outside rows, so the per-referrer
            // filters below work on its own view and not on the shared one.
            DataTable dtpageData = dv.ToTable();
            DataTable dtUrlFrom = dv.ToTable(true, "UrlFrom");
            for (int i = 0; i < dtUrlFrom.Rows.Count; i++)
            {
                DataRow dr = dtOut.NewRow();
                dtOut.Rows.Add(dr);
                dtOut.Rows[i][0] = dtUrlFrom.Rows[i][0].ToString();
                // Doubling each quote keeps a referrer that contains an apostrophe from breaking
                // the filter expression.
                dtOut.Rows[i][1] = Convert.ToInt32(dtpageData.Compute("Count(UrlFrom)", "UrlFrom='" + dtUrlFrom.Rows[i][0].ToString().Replace("'", "''") + "'"));
                DataView dv1 = dtpageData.DefaultView;
                dv1.RowFilter = "UrlFrom='" + dtUrlFrom.Rows[i][0].ToString().Replace("'", "''") + "'";
                dtOut.Rows[i][2] = dv1.ToTable(true, "ip").Rows.Count;
                DataView dv2 = dtpageData.DefaultView;
                dv2.RowFilter = "UrlFrom='" + dtUrlFrom.Rows[i][0].ToString().Replace("'", "''") + "'";
                dtOut.Rows[i][5] = dv2.ToTable(true, "Mac").Rows.Count;
                int ivsj = Convert.ToInt32(dtOut.Rows[i][5]);
                ivsj = ivsj == 0 ? 1 : ivsj;
                // Visits per distinct Mac with two decimals, e.g. 5 visits from 2 Macs gives
                // "2.50"; a Mac count of 0 is read as 1.
                dtOut.Rows[i][3] = (Convert.ToDouble(dtOut.Rows[i][1]) / ivsj).ToString("0.00");
                // The share is taken over every row of dtTimeSpan, not only the outside ones: 12
                // of 300 rows gives "4.00".
                int wrc = dtTimeSpan.Rows.Count;
                wrc = wrc == 0 ? 1 : wrc;
                dtOut.Rows[i][4] = ((Convert.ToDouble(dtOut.Rows[i][1]) / wrc) * 100).ToString("0.00");
            }
            return dtOut;
        }

        public static DataTable ShowInput(DataTable dtTimeSpan)
        {
            DataView dv = dtTimeSpan.DefaultView;
            dv.RowFilter = "Soid=7";
            DataTable dtInput = dv.ToTable();
            DataTable dtInputNew = new DataTable();
            for (int i = 1; i <= 6; i++)
            {
                DataColumn dc;
                if ((i != 3) && (i != 6))
                {
                    dc = new DataColumn("I" + i.ToString(), typeof(string));
                }
                else
                {
                    dc = new DataColumn("I" + i.ToString(), typeof(int));
                }
                dc.ReadOnly = false;
                dtInputNew.Columns.Add(dc);
            }
            // There is always exactly one row, even when no row has Soid 7; its counts are then 0
            // and its share is 0.00.
            DataRow dr = dtInputNew.NewRow();
            dtInputNew.Rows.Add(dr);
            dtInputNew.Rows[0][0] = "输入网址或者书签";
            dtInputNew.Rows[0][1] = dtInput.Rows.Count;
            dtInputNew.Rows[0][2] = dtInput.DefaultView.ToTable(true, "ip").Rows.Count;
            dtInputNew.Rows[0][5] = dtInput.DefaultView.ToTable(true, "Mac").Rows.Count;
            int isj = Convert.ToInt32(dtInputNew.Rows[0][5]);
            isj = isj == 0 ? 1 : isj;
            dtInputNew.Rows[0][3] = (Convert.ToDouble(dtInputNew.Rows[0][1]) / isj).ToString("0.00");
            int irc = dtTimeSpan.Rows.Count;
            irc = irc == 0 ? 1 : irc;
            dtInputNew.Rows[0][4] = ((Convert.ToDouble(dtInputNew.Rows[0][1]) / irc) * 100).ToString("0.00");
            return dtInputNew;
        }

        public static DataTable ShowZhanNei(DataTable dtTimeSpan)
        {
            DataView dv = dtTimeSpan.DefaultView;
            dv.RowFilter = "Soid=0";
            DataTable dtZNew = dv.ToTable();
            DataTable dtZN = new DataTable();
            for (int i = 1; i <= 6; i++)
            {
                DataColumn dc;
                if ((i != 3) && (i != 6))
                {
                    dc = new DataColumn("Z" + i.ToString(), typeof(string));
                }
                else
                {
                    dc = new DataColumn("Z" + i.ToString(), typeof(int));
                }
                dc.ReadOnly = false;
                dtZN.Columns.Add(dc);
            }
            // Same single-row layout as ShowInput, for rows with Soid 0, with a fixed label in the
            // first column.
            DataRow dr = dtZN.NewRow();
            dtZN.Rows.Add(dr);
            dtZN.Rows[0][0] = "站内（您的网站）";
            dtZN.Rows[0][1] = dtZNew.Rows.Count;
            dtZN.Rows[0][2] = dtZNew.DefaultView.ToTable(true, "ip").Rows.Count;
            dtZN.Rows[0][5] = dtZNew.DefaultView.ToTable(true, "Mac").Rows.Count;
            int izn = Convert.ToInt32(dtZN.Rows[0][5]);
            izn = izn == 0 ? 1 : izn;
            dtZN.Rows[0][3] = (Convert.ToDouble(dtZN.Rows[0][1]) / izn).ToString("0.00");
            int zn = dtTimeSpan.Rows.Count;
            zn = zn == 0 ? 1 : zn;
            dtZN.Rows[0][4] = ((Convert.ToDouble(dtZN.Rows[0][1]) / zn) * 100).ToString("0.00");
            return dtZN;
        }

        public static DataTable ShowRefererReport(DataTable dtSource)
        {
            DataTable dtL = new DataTable();
            for (int i = 0; i < 3; i++)
            {
                DataColumn dc;
                if (i != 1)
                {
                    dc = new DataColumn("R" + i.ToString(), typeof(string));
                }
                else
                {
                    dc = new DataColumn("R" + i.ToString(), typeof(int));
                }
                dc.ReadOnly = false;
                dtL.Columns.Add(dc);
            }
            // Each figure is computed over all rows of dtSource, whatever filter its DefaultView
            // holds.
            double inzr = Convert.ToDouble(dtSource.Compute("Count(UrlFrom)", "Soid=0"));
            double outlr = Convert.ToDouble(dtSource.Compute("Count(UrlFrom)", "Soid<>0 and Soid<>7"));
            double inputzr = Convert.ToDouble(dtSource.Compute("Count(UrlFrom)", "Soid=7"));
            // The total is the sum of the three groups, so the shares add up to about 100; with no
            // rows it becomes 1 and every share reads 0.00 %. Counts of 30, 50 and 20 give 30.00
            // %, 50.00 % and 20.00 %.
            double count = inzr + outlr + inputzr;
            count = count == 0 ? 1 : count;
            DataRow dr = dtL.NewRow();
            dtL.Rows.Add(dr);
            dtL.Rows[0][0] = "站内浏览";
            dtL.Rows[0][1] = inzr;
            dtL.Rows[0][2] = ((inzr * 100) / count).ToString("0.00") + " %";
            DataRow drOut = dtL.NewRow();
            dtL.Rows.Add(drOut);
            dtL.Rows[1][0] = "外部来路";
            dtL.Rows[1][1] = outlr;
            dtL.Rows[1][2] = ((outlr * 100) / count).ToString("0.00") + " %";
            DataRow drInput = dtL.NewRow();
            dtL.Rows.Add(drInput);
            dtL.Rows[2][0] = "直接输入";
            dtL.Rows[2][1] = inputzr;
            dtL.Rows[2][2] = ((inputzr * 100) / count).ToString("0.00") + " %";
            return dtL;
        }



    }
}
