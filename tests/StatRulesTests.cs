/*
 * Tests the BLL statistics functions on in-memory DataTables, with no database or site involved.
 * Visits builds the column layout. Add appends one visit, filling defaults and deriving vYear to
 * vHour from the time. Each test builds a few rows, calls one function and checks counts and
 * two-decimal percentages, which come back as strings. Several tests also pass a value containing
 * an apostrophe, to check that grouping and filtering still count that row.
 */
using System;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    /// <summary>The statistics rules of BLL on rows shaped as Pro_ViewOnClick(_IP) returns them.</summary>
    public class StatRulesTests
    {
        /// <summary>
        /// A fixed day keeps the date arithmetic and the ToShortDateString comparisons independent
        /// of the clock.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 10);

        /// <summary>
        /// The column order matters, because Add passes its values positionally to Rows.Add.
        /// </summary>
        private static DataTable Visits()
        {
            var dt = new DataTable();
            dt.Columns.Add("Id", typeof(int));
            dt.Columns.Add("Webid", typeof(int));
            dt.Columns.Add("IP", typeof(string));
            dt.Columns.Add("Ipno", typeof(double));
            dt.Columns.Add("UrlFrom", typeof(string));
            dt.Columns.Add("UrlPage", typeof(string));
            foreach (string c in new[] { "OprId", "BranId", "PxId", "SoId" }) dt.Columns.Add(c, typeof(int));
            dt.Columns.Add("SoKeyWord", typeof(string));
            dt.Columns.Add("Mac", typeof(string));
            dt.Columns.Add("View_Alone", typeof(int));
            dt.Columns.Add("ViewTime", typeof(DateTime));
            foreach (string c in new[] { "vYear", "vMonth", "vDay", "vHour" }) dt.Columns.Add(c, typeof(int));
            dt.Columns.Add("ipinfo", typeof(string));
            return dt;
        }

        /// <summary>
        /// The defaults describe a visit without a search keyword. The opr, bran and px defaults
        /// are the ids the tracking test expects for the test browser: Windows XP, Firefox, 1024
        /// wide.
        /// </summary>
        private static void Add(DataTable dt, DateTime time, string ip, string mac, int soId = 7, string from = "",
            string key = "", int opr = 5, int bran = 17, int px = 11, int alone = 0, string area = "本机地址",
            string page = "http://site/a.htm")
        {
            // Id runs 1, 2, 3 in insertion order. The date parts are taken from time, so only time
            // needs to vary.
            dt.Rows.Add(dt.Rows.Count + 1, 1, ip, 1.0, from, page, opr, bran, px, soId, key, mac, alone, time,
                time.Year, time.Month, time.Day, time.Hour, area);
        }

        [Fact]
        public void GetDay_gives_one_row_per_day_with_the_end_date_included()
        {
            DataTable dt = Visits();
            Add(dt, Day.AddHours(9), "1.1.1.1", "m1");
            Add(dt, Day.AddHours(10), "1.1.1.1", "m1", alone: 1);
            Add(dt, Day.AddDays(2).AddHours(1), "2.2.2.2", "m2");

            // The range runs from the 10th to the 12th inclusive, so three rows come back,
            // including the 11th with no visits.
            DataTable days = BLL_GetDay.GetDay(dt, "2024-03-10", "2024-03-12");

            Assert.Equal(3, days.Rows.Count);
            Assert.Equal(Day.ToShortDateString(), days.Rows[0]["d1"]);
            Assert.Equal(2, days.Rows[0]["d2"]);            // visits
            Assert.Equal(1, days.Rows[0]["d3"]);            // distinct IPs
            // 2 visits from 1 IP gives 2.00. The 10th holds 2 of the 3 visits in range, which
            // gives 66.67.
            Assert.Equal("2.00", days.Rows[0]["d4"]);       // visits per visitor
            Assert.Equal("66.67", days.Rows[0]["d5"]);      // share of the whole range
            Assert.Equal(1, days.Rows[0]["d7"]);            // first-time visitors
            Assert.Equal(0, days.Rows[1]["d2"]);
            // The 12th's visit at 01:00 counts, because the end date covers its whole day.
            Assert.Equal(1, days.Rows[2]["d2"]);
        }

        [Fact]
        public void GetHour_gives_24_hours_with_their_visits()
        {
            DataTable dt = Visits();
            Add(dt, Day.AddHours(9), "1.1.1.1", "m1");
            Add(dt, Day.AddHours(9).AddMinutes(5), "2.2.2.2", "m2");
            Add(dt, Day.AddHours(23), "1.1.1.1", "m1");

            DataTable hours = BLL_GetHour.GetHour(dt);

            Assert.Equal(24, hours.Rows.Count);
            Assert.Equal("9点→10点", hours.Rows[9]["h1"]);
            // The visits at 9:00 and 9:05 come from different IPs, so h2 and h3 are both 2. The
            // share h5 is 2 of 3, which gives 66.67.
            Assert.Equal(2, hours.Rows[9]["h2"]);
            Assert.Equal(2, hours.Rows[9]["h3"]);
            Assert.Equal("66.67", hours.Rows[9]["h5"]);
            Assert.Equal(1, hours.Rows[23]["h2"]);
            Assert.Equal(0, hours.Rows[0]["h2"]);
        }

        [Fact]
        public void Browser_system_and_resolution_count_each_id_and_its_share()
        {
            DataTable dt = Visits();
            Add(dt, Day.AddHours(1), "1.1.1.1", "m1", opr: 5, bran: 17, px: 11);
            Add(dt, Day.AddHours(2), "1.1.1.1", "m1", opr: 5, bran: 17, px: 11);
            Add(dt, Day.AddHours(3), "2.2.2.2", "m2", opr: 6, bran: 21, px: 19);
            Add(dt, Day.AddDays(1), "1.1.1.1", "m1", opr: 5, bran: 17, px: 12);

            DataTable browsers = BLL_GetBrowser.GetBrowser(dt);
            DataRow firefox = browsers.Select("B0='Firefox'")[0];
            // The test expects eight browser rows even though only two ids occur, so browsers
            // without visits still get a row.
            Assert.Equal(8, browsers.Rows.Count);
            Assert.Equal(3, firefox["B1"]);
            Assert.Equal(2, firefox["B2"]);                 // one IP on two days counts twice
            // Three of the four visits are Firefox, which gives 75.00.
            Assert.Equal("75.00", firefox["B4"]);
            // The report form appends a percent sign. The single bran 21 visit is 1 of 4, which
            // gives 25.00%.
            Assert.Equal("25.00%", BLL_GetBrowser.GetBrowserReport(dt).Select("S0='Opera'")[0]["S2"]);

            DataTable systems = BLL_GetSystem.GetSystem(dt);
            Assert.Equal(3, systems.Select("S0='Windows XP'")[0]["S1"]);
            // The one opr 6 visit is counted under UNIX/Linux.
            Assert.Equal(1, systems.Select("S0='UNIX/Linux'")[0]["S1"]);

            DataTable resolutions = BLL_GetResolve.GetResolve(dt);
            Assert.Equal(2, resolutions.Select("R0='1024 × 768'")[0]["R1"]);
            // One of the four visits lands in the catch-all resolution row: 1 of 4 gives 25.00.
            Assert.Equal("25.00", resolutions.Select("R0='其他分辨率'")[0]["R4"]);
            Assert.Equal(2, BLL_GetResolve.GetResolveReport(dt).Select("S0='1024 × 768'")[0]["S1"]);
        }

        [Fact]
        public void GetReturnUser_splits_first_visits_return_visits_and_ten_or_more()
        {
            DataTable dt = Visits();
            Add(dt, Day.AddHours(1), "1.1.1.1", "m1", alone: 0);
            Add(dt, Day.AddHours(2), "1.1.1.1", "m1", alone: 1);
            // Twelve return visits exceed ten, so this visit falls in the last bucket.
            Add(dt, Day.AddHours(3), "2.2.2.2", "m2", alone: 12);

            DataTable rows = BLL_GetReturnUser.GetReturnUser(dt);

            // Eleven rows: first visit, then 1 to 9 returns at rows 1 to 9, then ten or more at
            // row 10.
            Assert.Equal(11, rows.Rows.Count);
            Assert.Equal("首次访问：", rows.Rows[0]["R0"]);
            Assert.Equal(1, rows.Rows[0]["R1"]);
            Assert.Equal("1 次回访：", rows.Rows[1]["R0"]);
            Assert.Equal(1, rows.Rows[1]["R1"]);
            Assert.Equal("10次以上：", rows.Rows[10]["R0"]);
            Assert.Equal(1, rows.Rows[10]["R1"]);
            // Each bucket holds 1 of the 3 visits, which gives 33.33. The report's first row shows
            // the same share with a percent sign.
            Assert.Equal("33.33", rows.Rows[10]["R5"]);
            Assert.Equal("33.33%", BLL_GetReturnUser.GetReturnUserReport(dt).Rows[0]["S2"]);
        }

        [Fact]
        public void Keywords_and_engines_group_by_keyword_and_by_engine()
        {
            DataTable dt = Visits();
            Add(dt, Day.AddHours(1), "1.1.1.1", "m1", soId: 1, key: "统计", from: "http://www.baidu.com/s?wd=a");
            // The same keyword from the same IP on two days counts as 2 visits over 2 days.
            Add(dt, Day.AddDays(1), "1.1.1.1", "m1", soId: 1, key: "统计", from: "http://www.baidu.com/s?wd=a");
            Add(dt, Day.AddHours(2), "2.2.2.2", "m2", soId: 2, key: "it's", from: "http://www.google.com/search?q=b");
            Add(dt, Day.AddHours(3), "3.3.3.3", "m3", soId: 7);

            DataTable keys = BLL_GetKeyWord.GetKey(dt);
            // The soId 7 row has no keyword, so only two keywords are grouped.
            Assert.Equal(2, keys.Rows.Count);
            DataRow tongji = keys.Select("K1='统计'")[0];
            Assert.Equal(2, tongji["K2"]);
            Assert.Equal(2, tongji["K3"]);                  // days
            // 2 of the 3 visits that have a keyword gives 66.67.
            Assert.Equal("66.67", tongji["K5"]);

            DataTable engines = BLL_GetEngine.GetEngine(dt);
            Assert.Equal(2, engines.Rows.Count);
            DataRow baidu = engines.Select("E1='百度'")[0];
            Assert.Equal("1", baidu["E2"]);                 // distinct keywords
            Assert.Equal("2", baidu["E3"]);                 // matches
            // E6 holds HTML, so the apostrophe is expected as &#39;.
            Assert.Contains("it&#39;s", engines.Select("E1='谷歌'")[0]["E6"].ToString());
            // Baidu carries 2 of the 3 search visits, which gives 66.67%.
            Assert.Equal("66.67%", BLL_GetEngine.GetEngineReport(dt).Select("R0='百度'")[0]["R2"]);

            DataTable sameKey = Visits();                   // one keyword from two engines
            Add(sameKey, Day.AddHours(1), "1.1.1.1", "m1", soId: 2, key: "统计", from: "http://www.google.com/search?q=tj");
            Add(sameKey, Day.AddHours(2), "2.2.2.2", "m2", soId: 1, key: "统计", from: "http://www.baidu.com/s?wd=tj");
            // Baidu's row must link its own referrer, not the first URL found for the shared
            // keyword, which is the Google one.
            Assert.Contains("www.baidu.com/s?wd=tj", BLL_GetEngine.GetEngine(sameKey).Select("E1='百度'")[0]["E6"].ToString());
        }

        [Fact]
        public void Referer_and_rdomain_split_in_site_typed_in_and_external_visits()
        {
            DataTable dt = Visits();
            // soId 0 marks an in-site referrer, 7 a typed-in visit and 8 an external page. The
            // test names give this split.
            Add(dt, Day.AddHours(1), "1.1.1.1", "m1", soId: 0, from: "http://site/a.htm");
            Add(dt, Day.AddHours(2), "1.1.1.1", "m1", soId: 7);
            Add(dt, Day.AddHours(3), "2.2.2.2", "m2", soId: 8, from: "http://other/x.htm");
            Add(dt, Day.AddHours(4), "3.3.3.3", "m3", soId: 8, from: "http://other/x.htm");

            DataTable outPages = BLL_GetReferer.ShowOutPage(dt);
            Assert.Equal("http://other/x.htm", outPages.Rows[0]["O1"]);
            Assert.Equal("2", outPages.Rows[0]["O2"]);
            // O2 is the visit count as a string (2). O3 is the number of distinct IPs (2).
            Assert.Equal(2, outPages.Rows[0]["O3"]);
            Assert.Equal("1", BLL_GetReferer.ShowInput(dt).Rows[0]["I2"]);
            Assert.Equal("1", BLL_GetReferer.ShowZhanNei(dt).Rows[0]["Z2"]);
            DataTable report = BLL_GetReferer.ShowRefererReport(dt);
            // The only half share is the external pages: 2 of 4, formatted with a space before the
            // percent sign.
            Assert.Equal("50.00 %", report.Rows[1]["R2"]);
            DataTable quoted = Visits();
            Add(quoted, Day.AddHours(1), "1.1.1.1", "m1", soId: 8, from: "http://other/it's.htm");
            // An apostrophe in the referrer URL must not stop the row from being counted.
            Assert.Equal("1", BLL_GetReferer.ShowOutPage(quoted).Rows[0]["O2"]);

            // Shares of all four visits: in-site 1 gives 25.00, typed-in 1 gives 25.00, external 2
            // gives 50.00.
            Assert.Equal("25.00", BLL_GetRdomain.GetZhanNei(dt).Rows[0]["Z5"]);
            Assert.Equal("25.00", BLL_GetRdomain.GetInputdomain(dt).Rows[0]["I5"]);
            Assert.Equal("50.00", BLL_GetRdomain.GetOutDomain(dt).Rows[0]["O5"]);
            Assert.Equal(2, BLL_GetRdomain.GetDomainReport(dt).Rows[1]["R1"]);
        }

        [Fact]
        public void GetAreas_counts_visits_per_area()
        {
            DataTable dt = Visits();
            Add(dt, Day.AddHours(1), "127.0.0.1", "m1", area: "本机地址");
            Add(dt, Day.AddHours(2), "127.0.0.1", "m1", area: "本机地址");
            Add(dt, Day.AddHours(3), "8.8.8.8", "m2", area: "其他");

            // Visits are grouped by the ipinfo area text.
            DataTable areas = BLL_GetAreas.GetAreas(dt);

            Assert.Equal(2, areas.Rows.Count);
            DataRow local = areas.Select("A0='本机地址'")[0];
            Assert.Equal(2, local["A1"]);
            Assert.Equal(1, local["A2"]);
            // Area 本机地址 has 2 visits from 1 IP. It holds 2 of the 3 visits, which gives 66.67.
            Assert.Equal("66.67", local["A4"]);
            DataTable quoted = Visits();
            Add(quoted, Day.AddHours(1), "1.1.1.1", "m1", area: "O'Higgins");
            Assert.Equal(1, BLL_GetAreas.GetAreas(quoted).Rows[0]["A1"]);
        }

        [Fact]
        public void Search_keyword_is_read_from_the_engine_url_and_requests_are_made_safe()
        {
            // The keyword comes from the engine's query parameter even among others, with + read
            // as a space.
            Assert.Equal("web stat", Fun_GetStat.GetSokeyWord("http://www.google.com/search?hl=zh&q=web+stat&btn=1"));
            Assert.Equal("统计", Fun_GetStat.GetSokeyWord("http://www.baidu.com/s?wd=%CD%B3%BC%C6"));
            // A host that is not a search engine yields an empty keyword.
            Assert.Equal("", Fun_GetStat.GetSokeyWord("http://example.com/?q=x"));

            // SafeRequest trims the input, doubles the quote, replaces the semicolon and the s of
            // select with full-width characters, and cuts the result to 200 characters.
            Assert.Equal("a''b；Ｓelect", Fun_Public.SafeRequest(" a'b;select "));
            Assert.Equal(200, Fun_Public.SafeRequest(new string('x', 250)).Length);
        }
    }
}
