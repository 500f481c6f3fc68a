/*
 * Summarizes search-engine referrals from a table of visit rows. GetEngine keeps the rows with a
 * non-empty soKeyWord and groups them by distinct soid. For each engine it counts distinct
 * keywords, keyword hits, distinct days and distinct Macs, and computes its share of all keyword
 * rows. It also builds a hidden HTML row that lists each keyword with its source link, and
 * LinkHref decides each href. GetEngineReport calls GetEngine and keeps the name, the hit count
 * and the share with a percent sign. Both the input's DefaultView and the keyword table's
 * DefaultView stay filtered after return.
 */
using DAL;
using System;
using System.Data;
using System.Web;
namespace BLL
{
    public class BLL_GetEngine
    {
        public static DataTable GetEngine(DataTable dtTimeSpan)
        {
            DataView dvEng = dtTimeSpan.DefaultView;
            dvEng.RowFilter = "soKeyWord<>''";
            DataTable dtEng = dvEng.ToTable();

            //表定义
            DataTable dt = new DataTable();
            

            //定义数据的第 一 列
            for (int i = 1; i <= 8; i++)
            {
                DataColumn column = null;
                if (i == 4 || i == 7 || i == 8)
                    column = new DataColumn("E" + i.ToString(), typeof(System.Int32));
                else if (i == 6)
                    column = new DataColumn("E" + i.ToString(), typeof(System.String));
               else 
                    column = new DataColumn("E" + i.ToString(), typeof(System.String));

                column.ReadOnly = false;
                dt.Columns.Add(column);
            }
            // This is the total of keyword rows, the denominator for each engine's share; it
            // becomes 1 when there are none, but then no engine rows are produced. For example, 30
            // hits out of 120 rows give 25.00.
            int Eng = dtEng.Rows.Count == 0 ? 1 : dtEng.Rows.Count;

            // Each distinct engine id becomes one output row, in the order the distinct table
            // lists them.
            DataTable dtSoid = dtEng.DefaultView.ToTable(true, "soid");
            for (int i = 0; i < dtSoid.Rows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
                // Column 0 holds whatever text Fun_Public.NumberToEngine returns for the soid.
                dt.Rows[i][0] = Fun_Public.NumberToEngine(dtSoid.Rows[i][0].ToString());
                DataView dvRt = dtEng.DefaultView;
                // dvRt is dtEng.DefaultView, so this filter also applies to the Mac count below,
                // which makes column 7 a per-engine distinct Mac count.
                dvRt.RowFilter = "soid=" + dtSoid.Rows[i][0];
                DataTable dt1 = dvRt.ToTable(true, "soKeyWord");
                //关键字匹配
                dt.Rows[i][1] = dt1.Rows.Count;
                //关键字总匹配
                dt.Rows[i][2] = Convert.ToInt32(dtEng.Compute("Count(soid)", "soid=" + dtSoid.Rows[i][0]));
                //匹配天数
                dt.Rows[i][3] = dvRt.ToTable(true, "vDay", "vMonth", "vYear").Rows.Count;
                //用户总数
                dt.Rows[i][7] = dtEng.DefaultView.ToTable(true, "Mac").Rows.Count;
                //百分比
                dt.Rows[i][4] = (Convert.ToDouble(dt.Rows[i][2]) / Eng * 100.00).ToString("0.00");
                //拼出表格
                string SearchStr = "<tr ><td colspan='7' style='display:none' id='tb" + i + "' bgcolor='#FFFFFF' align='center'>";
                // The enclosing cell is hidden and identified as tb followed by the row index, and
                // it wraps a nested table of keyword and link pairs; column 6 stores that same
                // index.
                SearchStr += "<table bgcolor='#cedfef' border='0' cellpadding='0' cellspacing='1' width='98%' class='padding' style='margin:8px;word-break:break-all;'>";
                SearchStr += "<tr><td bgcolor='#e9f1fa' height='20' align='left' width='150' style='word-break:break-all'> <strong>关键字 </strong></td>";
                SearchStr += "<td bgcolor='#e9f1fa' height='20' align='left'width='530' style='word-break:break-all'> <strong>来源详细地址 </strong></td></tr>";
                // The keywords in dt1 come from this engine's rows of the input, so the view below
                // has at least one row, and Rows[0] supplies the UrlFrom of the first match.
                for (int j = 0; j < dt1.Rows.Count; j++)
                {
                    // The keyword is added to the soid filter, so the source link is taken from
                    // this engine's own row with this keyword.
                    DataView dvEng1 = dtTimeSpan.DefaultView;
                    dvEng1.RowFilter = "soid=" + dtSoid.Rows[i][0];
                    // Single quotes are doubled so the keyword stays inside the filter's string
                    // literal.
                    dvEng1.RowFilter += " and soKeyWord='" + dt1.Rows[j][0].ToString().Replace("'", "''") + "'";
                    string UrlFrom = dvEng1.ToTable().Rows[0]["UrlFrom"].ToString();
                    SearchStr += "<tr><td bgcolor='#FFFFFF' align='left'>";
                    // Keyword and URL text are HTML-encoded before they go into the markup.
                    SearchStr += HttpUtility.HtmlEncode(dt1.Rows[j][0].ToString());
                    SearchStr += "</td>";
                    SearchStr += "<td bgcolor='#FFFFFF' align='left'><a href=\"" + LinkHref(UrlFrom) + "\" target='_blank'>" + HttpUtility.HtmlEncode(UrlFrom) + "</a></td>";
                    SearchStr += "</tr>";

                }
                SearchStr += "</table></td></tr>";
                dt.Rows[i][5] = SearchStr;
                dt.Rows[i][6] = i;
            }
            return dt;
        }

        /// <summary>
        /// Returns the HTML-encoded URL only when it parses as an absolute http or https URI;
        /// relative URLs, other schemes and unparsable text all yield '#'.
        /// </summary>
        private static string LinkHref(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return HttpUtility.HtmlEncode(url);
            return "#";
        }
        //获取搜索引擎 报表开始
    
        public static DataTable GetEngineReport(DataTable dtTimeSpan)
        {
            // R0 is the engine name, R1 is the keyword hit count taken from column 2, and R2 is
            // the share from column 4 with a percent sign added.
            DataTable dt = GetEngine(dtTimeSpan);

            //表定义
            DataTable dtKey = new DataTable();

            //定义数据的第1列
            for (int i = 0; i < 3; i++)
            {
                DataColumn column = null;
                if (i == 1 )
                    column = new DataColumn("R" + i.ToString(), typeof(System.Int32));
                else
                    column = new DataColumn("R" + i.ToString(), typeof(System.String));
     
                column.ReadOnly = false;
                dtKey.Columns.Add(column);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dtKey.NewRow();
                dtKey.Rows.Add(dr);
                dtKey.Rows[i][0] = dt.Rows[i][0].ToString();
                dtKey.Rows[i][1] = Convert.ToInt32(dt.Rows[i][2]);
                dtKey.Rows[i][2] = dt.Rows[i][4].ToString()+"%";
            }
            return dtKey;
        }
    }
}
