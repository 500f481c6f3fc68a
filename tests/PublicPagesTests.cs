/*
 * Drives the running site over HTTP through WebSession and checks two things: what the pages and
 * scripts return, and the rows that BLL then reads back from the database. Each test creates its
 * own owner and site through DatabaseTests.AddOwnerWithSite, using a fresh NewName, so it never
 * depends on another test's data. Each simulated browser gets its own WebSession, which keeps its
 * cookies apart from the others. The constructor's TestConfig.Ensure call runs before any test
 * body touches BLL.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BLL;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>The public jobs over HTTP: tracking, registration, sign-in, and a site's statistics login.</summary>
    public class PublicPagesTests
    {
        public PublicPagesTests()
        {
            // xUnit builds a new instance for every test, so this runs before each test.
            TestConfig.Ensure();
        }

        [Fact]
        public void The_tracking_script_records_a_visit_and_shows_the_counter()
        {
            int webId;
            DatabaseTests.AddOwnerWithSite(DatabaseTests.NewName("t"), out webId);
            var browser = new WebSession();

            string script = browser.Get("stat.aspx?id=" + webId + "&style=t1");
            Assert.Contains(WebSession.Site + "/Count.aspx?wid=" + webId + "&referer=", script);
            // A fresh site is expected to show a total of 100 before any visit is recorded. The
            // later checks count up from that figure: 101 after one visit and 104 after four.
            Assert.Contains("总访问量：100 次", script);
            Assert.Equal("utf-8", browser.CharSet);     // a GB2312 page must not decode the script in its own charset
            Assert.Contains("function readCookie(", script);

            // The whole referrer is escaped so that its own percent-encoded search keyword reaches
            // Count.aspx intact. The test expects it back as SoKeyWord "统计".
            string referrer = Uri.EscapeDataString("http://www.baidu.com/s?wd=%CD%B3%BC%C6");
            // The second argument becomes the Referer header, which is stored as UrlPage. The
            // referer query parameter is where the visitor came from. Empty Mac and cs stand for a
            // first visit, so the reply is expected to set the cs cookie to 1 and hand out a Mac
            // cookie.
            string count = browser.Get("Count.aspx?wid=" + webId + "&referer=" + referrer + "&Mac=&cs=&f=&screenwidth=1024", "http://visited.test/page.htm");
            Assert.Contains("writeCookie('stat_cs_" + webId + "','1',72000);", count);
            Assert.Contains("writeCookie('stat_Mac','Mac", count);

            // The window from today to tomorrow covers the visit just made.
            DataTable visits = BLL_WebSites.GetViewOnClick(webId.ToString(), DateTime.Today, DateTime.Today.AddDays(1));
            Assert.Equal(1, visits.Rows.Count);
            DataRow visit = visits.Rows[0];
            // These ids follow from the session's fixed User-Agent (Windows NT 5.1, Firefox) and
            // from screenwidth=1024.
            Assert.Equal(5, visit["OprId"]);           // Windows XP
            Assert.Equal(17, visit["BranId"]);         // Firefox
            Assert.Equal(11, visit["PxId"]);           // 1024 wide
            Assert.Equal(1, visit["SoId"]);            // Baidu
            Assert.Equal("统计", visit["SoKeyWord"]);
            Assert.Equal("http://visited.test/page.htm", visit["UrlPage"]);
            // A visit from the local machine is labelled 本机地址 in ipinfo.
            Assert.Equal("本机地址", BLL_ViewOnClick.GetViewOnClick_IP(webId.ToString(), DateTime.Today, DateTime.Today.AddDays(1)).Rows[0]["ipinfo"]);

            // The t2 style gives today 1, yesterday 0, and a total of 101, which is 100 plus this
            // one visit.
            Assert.Contains("今日访问：[1],昨日访问：[0]总访问量：[101]", browser.Get("stat.aspx?id=" + webId + "&style=t2"));

            string countUrl = "Count.aspx?wid=" + webId + "&referer=&Mac=M2&cs=&f=&screenwidth=800";
            var proxied = new WebSession();
            proxied.Header("Via", "1.1 proxy.test");
            // Header adds to the session's default headers, so Via stays on every later request.
            // The next request therefore carries Via and X-Forwarded-For together.
            proxied.Get(countUrl, "http://visited.test/b.htm");          // a proxy that names no client
            // The first address of the forwarded list is expected to be stored as the IP and
            // classed as 局域网.
            proxied.Header("X-Forwarded-For", "10.1.2.3, 192.168.0.9");
            proxied.Get(countUrl, "http://visited.test/b.htm");
            new WebSession().Get(countUrl);                              // a browser that sends no referrer
            visits = BLL_ViewOnClick.GetViewOnClick_IP(webId.ToString(), DateTime.Today, DateTime.Today.AddDays(1));
            // Four rows: the first visit plus the three just sent.
            Assert.Equal(4, visits.Rows.Count);
            Assert.Equal("局域网", visits.Select("IP='10.1.2.3'")[0]["ipinfo"]);

            // A bare HttpClient sends neither the session's cookies nor its user agent. All ten
            // parallel reads must agree on 104, which is 100 plus the four recorded visits.
            var client = new HttpClient();                               // visitors load the counter at the same time
            string[] scripts = Task.WhenAll(Enumerable.Range(0, 10).Select(i => client.GetStringAsync(WebSession.Site + "/stat.aspx?id=" + webId + "&style=t2"))).Result;
            Assert.All(scripts, s => Assert.Contains("总访问量：[104]", s));
            // A non-numeric site id yields an empty body.
            Assert.Equal("", browser.Get("stat.aspx?id=x1&style=t1"));
        }

        [Fact]
        public void Registration_takes_a_new_name_and_refuses_a_taken_one_or_unequal_passwords()
        {
            string name = DatabaseTests.NewName("r");
            var browser = new WebSession();
            browser.Get("userReg.aspx");
            // Submit posts the form from the page fetched just before. That is why every attempt
            // starts with a fresh Get of userReg.aspx.
            Assert.Contains("注册成功", browser.Submit("txtUname", name, "txtUserPWD1", "pw1", "txtUserPWD2", "pw1", "btnSaveUser", "注册"));
            // Success is confirmed in the database by looking the account up with the same name
            // and password.
            Assert.Equal(1, BLL_Users.GetUserLogin(name, "pw1").Rows.Count);

            browser.Get("userReg.aspx");
            string taken = browser.Submit("txtUname", name, "txtUserPWD1", "pw2", "txtUserPWD2", "pw2", "btnSaveUser", "注册");
            Assert.Contains("用户名已存在", taken);
            Assert.DoesNotContain("注册成功", taken);

            string other = DatabaseTests.NewName("r");
            browser.Get("userReg.aspx");
            // Unequal passwords must be refused. CheckUserName must still return "0" for the new
            // name, so nothing was stored.
            Assert.Contains("两次输入的密码不一致", browser.Submit("txtUname", other, "txtUserPWD1", "a", "txtUserPWD2", "b", "btnSaveUser", "注册"));
            Assert.Equal("0", BLL_Users.CheckUserName(other));
        }

        [Fact]
        public void The_home_page_counts_and_signs_in_with_the_right_password_only()
        {
            var browser = new WebSession();
            // The count on the page must equal GetWebSum at that moment.
            Assert.Contains("统计站点：" + BLL_WebSites.GetWebSum() + " 个", browser.Get("Default.aspx"));
            // The image button is posted as its .x/.y click coordinates, the way a browser submits
            // an image input. The test relies on an existing admin account whose password is
            // admin.
            Assert.Contains("用户密码错误", browser.Submit("txtUserName", "admin", "txtUserPwd", "bad", "iBtnLogin.x", "1", "iBtnLogin.y", "1"));
            Assert.Contains("top.location.href='admin_pelvara/main.htm'", browser.Submit("txtUserName", "admin", "txtUserPwd", "admin", "iBtnLogin.x", "1", "iBtnLogin.y", "1"));
            // The sign-in cookie kept by this session is what opens the admin menu.
            Assert.Contains("管理员管理", browser.Get("admin_pelvara/MenuList.aspx"));
        }

        [Fact]
        public void A_sites_statistics_open_publicly_or_with_its_view_password()
        {
            int publicSite, closedSite;
            DatabaseTests.AddOwnerWithSite(DatabaseTests.NewName("p"), out publicSite);
            DatabaseTests.AddOwnerWithSite(DatabaseTests.NewName("c"), out closedSite);
            // Editing with ViewStype 0 makes this site ask for a view password, which the later
            // steps expect.
            Assert.True(BLL_WebSites.Edit(new WebSites { WebId = closedSite, WebName = "closed", WebUrl = "http://c.test", ViewStype = 0 }));
            // The view account is named by the site id, with group 2 and power ",id". Its password
            // "view" is the one entered at the second password post below.
            Assert.True(BLL_Users.Add(new Users { UserName = closedSite.ToString(), UserPwd = "view", UserGroup = 2, UserPower = "," + closedSite }));

            var visitor = new WebSession();
            // A public site signs the visitor in directly, with no password form.
            Assert.Contains("top.location.href='admin_pelvara/main.htm'", visitor.Get("login.aspx?wid=" + publicSite));
            Assert.Contains("分时统计", visitor.Get("admin_pelvara/MenuList.aspx"));

            var viewer = new WebSession();
            Assert.Contains("txtShowPwd", viewer.Get("login.aspx?wid=" + closedSite));
            Assert.Contains("用户密码错误", viewer.Submit("txtShowPwd", "wrong", "btnShow", "查看"));
            Assert.Contains("top.location.href='admin_pelvara/main.htm'", viewer.Submit("txtShowPwd", "view", "btnShow", "查看"));
            // Right.aspx is requested with main.htm as referrer and must show the name "closed"
            // set by the edit above.
            Assert.Contains("closed", viewer.Get("admin_pelvara/Right.aspx", "main.htm"));
        }
    }
}
