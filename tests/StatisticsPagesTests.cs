/*
 * Signs in as the viewer of a freshly made public site that has three stored visits, then fetches
 * the admin statistics pages and checks table rows in the returned HTML. Dates are formatted with
 * the zh-CN culture so they match what the pages print. The second test posts the date buttons and
 * the range form. It relies on WebSession.Submit posting the current page's fields, so each post
 * starts from the dates the previous response left.
 */
using System;
using System.Globalization;
using BLL;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>The thirteen statistics pages over HTTP, as the viewer of a site with recorded visits.</summary>
    public class StatisticsPagesTests
    {
        /// <summary>
        /// The pages' dates are compared as text, so they must be formatted with this culture.
        /// </summary>
        private static readonly CultureInfo SiteCulture = new CultureInfo("zh-CN");

        public StatisticsPagesTests()
        {
            // It runs before every test, because xUnit makes a new instance per test.
            TestConfig.Ensure();
        }

        private static string Date(DateTime day)
        {
            return day.ToString("d", SiteCulture);
        }

        /// <summary>A public site with three visits today: two from one visitor, one from another.</summary>
        private static WebSession ViewerOfSiteWithVisits(out int webId)
        {
            // The visits are inserted through BLL rather than Count.aspx, so their ids, IPs and
            // Mac values are exactly the ones given here.
            DatabaseTests.AddOwnerWithSite(DatabaseTests.NewName("st"), out webId);
            var add = new BLL_ViewOnClick();
            // The first two visits share IP and Mac M1, with View_Alone 0 and then 1: one visitor
            // who returns. The third visit is a second visitor.
            Assert.True(add.proAdd(new ViewOnClick { Webid = webId, IP = "127.0.0.1", Ipno = 1, UrlFrom = "http://www.baidu.com/s?wd=x", UrlPage = "http://st.test/a.htm",
                OprId = 5, BranId = 17, PxId = 11, SoId = 1, SoKeyWord = "统计", Mac = "M1", View_Alone = 0 }));
            Assert.True(add.proAdd(new ViewOnClick { Webid = webId, IP = "127.0.0.1", Ipno = 1, UrlFrom = "", UrlPage = "http://st.test/b.htm",
                OprId = 5, BranId = 17, PxId = 11, SoId = 7, SoKeyWord = "", Mac = "M1", View_Alone = 1 }));
            Assert.True(add.proAdd(new ViewOnClick { Webid = webId, IP = "10.0.0.9", Ipno = 2, UrlFrom = "http://ref.test/page", UrlPage = "http://st.test/a.htm",
                OprId = 6, BranId = 21, PxId = 12, SoId = 8, SoKeyWord = "", Mac = "M2", View_Alone = 0 }));
            var viewer = new WebSession();
            // For a public site, login.aspx signs in at once, and the session's cookie carries
            // that sign-in to the admin pages.
            viewer.Get("login.aspx?wid=" + webId);
            return viewer;
        }

        [Fact]
        public void Each_statistics_page_shows_the_recorded_visits()
        {
            int webId;
            WebSession viewer = ViewerOfSiteWithVisits(out webId);
            string today = Date(DateTime.Now);
            Func<string, string> page = p => viewer.Get("admin_pelvara/" + p);

            string timeflux = page("st_timeflux.aspx?st=" + today + "&et=" + today);
            // 3 visits from 2 IPs, 1.50 per visitor, 100.00 of the range, then 2 and 2 in the last
            // columns.
            Assert.Contains("<tr><td>" + today + "</td><td>3</td><td>2</td><td>1.50</td><td>100.00</td><td>2</td><td>2</td></tr>", timeflux);
            // The hour is read back from the stored row, so the check holds whatever hour the
            // visits were stamped with.
            int hour = Convert.ToInt32(BLL_WebSites.GetViewOnClick(webId.ToString(), DateTime.Today, DateTime.Today.AddDays(1)).Rows[0]["vHour"]);
            Assert.Contains("<tr><td>" + hour + "点→" + (hour + 1) + "点</td><td>3</td><td>2</td>", timeflux);
            Assert.Contains("data-source='timefluxHour_DataTable1'", timeflux);

            string online = page("st_Online.aspx");
            Assert.Contains("浏览量 3，访客 2", online);
            // The typed-in visit shows the direct-entry label and its own page.
            Assert.Contains("<td>本机地址</td><td>用户直接输入或者书签</td><td>http://st.test/b.htm</td>", online);
            Assert.Contains("<td>10.0.0.9</td><td>局域网</td><td>http://ref.test/page</td>", online);
            Assert.Contains("<tr><td>http://ref.test/page</td><td>1</td></tr>", page("st_FromPage.aspx"));
            Assert.Contains("<tr><td>http://st.test/a.htm</td><td>2</td></tr>", page("st_PageUrl.aspx"));

            string referer = page("st_referer.aspx");
            // The search referrer is shortened to a prefix followed by "...".
            Assert.Contains("<tr><td>http://www.baidu.com/s?wd...</td><td>1</td><td>1</td>", referer);
            Assert.Contains("<tr><td>输入网址或者书签</td><td>1</td><td>1</td>", referer);
            Assert.Contains("data-source='referer_DataTable1'", referer);
            string rdomain = page("st_rdomain.aspx");
            Assert.Contains("<tr><td>www.baidu.com</td><td>1</td>", rdomain);
            Assert.Contains("<tr><td>ref.test</td><td>1</td>", rdomain);

            string engine = page("st_engine.aspx");
            Assert.Contains(">百度</a></td><td>1</td><td>1</td><td>1</td><td>100.00</td></tr>", engine);
            Assert.Contains("id='tb0'", engine);
            Assert.Contains("<tr><td>统计</td><td>1</td><td>1</td><td>1.00</td><td>100.00</td><td>1</td></tr>", page("st_key.aspx"));

            string system = page("st_system.aspx");
            // Windows XP has 2 visits from 1 IP, 2.00 per visitor and 2 of 3 visits, which gives
            // 66.67.
            Assert.Contains("<tr><td>Windows XP</td><td>2</td><td>1</td><td>2.00</td><td>66.67</td><td>1</td></tr>", system);
            Assert.Contains("<tr><td>UNIX/Linux</td><td>1</td>", system);
            Assert.Contains("<tr><td>1024 × 768</td><td>2</td>", page("st_resolve.aspx"));
            string browsers = page("st_brows.aspx");
            Assert.Contains("<tr><td>Firefox</td><td>2</td>", browsers);
            Assert.Contains("<tr><td>Opera</td><td>1</td>", browsers);
            string areas = page("st_areas.aspx");
            Assert.Contains("<tr><td>本机地址</td><td>2</td><td>1</td>", areas);
            Assert.Contains("<tr><td>局域网</td><td>1</td><td>1</td>", areas);
            string returns = page("st_returnuser.aspx");
            // The two first visits come from two distinct IPs.
            Assert.Contains("<tr><td>首次访问：</td><td>2</td><td>2</td><td>2</td>", returns);
            Assert.Contains("<tr><td>1 次回访：</td><td>1</td>", returns);
        }

        [Fact]
        public void The_date_buttons_and_a_chosen_range_change_the_days_shown()
        {
            int webId;
            WebSession viewer = ViewerOfSiteWithVisits(out webId);
            string today = Date(DateTime.Now), yesterday = Date(DateTime.Now.AddDays(-1));

            viewer.Get("admin_pelvara/st_brows.aspx");
            // The yesterday button moves the range to a day without visits, yet the Firefox row is
            // still listed, with 0.
            string before = viewer.Submit("btnYd", "昨天");
            Assert.Contains("<span id=\"lbStartDate\">" + yesterday + "</span>", before);
            Assert.Contains("<tr><td>Firefox</td><td>0</td>", before);
            // The range from yesterday to today takes in today's two Firefox visits.
            string range = viewer.Submit("txtStartDate", yesterday, "txtEndDate", today, "btnShowTime", "查询");
            Assert.Contains("<span id=\"lbEndDate\">" + today + "</span>", range);
            Assert.Contains("<tr><td>Firefox</td><td>2</td>", range);

            viewer.Get("admin_pelvara/st_timeflux.aspx?st=" + today + "&et=" + today);
            // The previous-day button shifts the single-day range back, so today's row disappears.
            // The next-day post then restores it.
            string previous = viewer.Submit("btnPro", "前一天");
            Assert.Contains("<tr><td>" + yesterday + "</td><td>0</td>", previous);
            Assert.DoesNotContain("<tr><td>" + today + "</td>", previous);
            Assert.Contains("<tr><td>" + today + "</td><td>3</td>", viewer.Submit("btnNext", "后一天"));
            // An unreadable start date is refused with the date-format message.
            Assert.Contains("开始日期格式为 年/月/日", viewer.Submit("txtStartDate", "abc", "btnPro", "前一天"));
        }
    }
}
