/*
 * Drives the admin pages through WebSession as a browser would, and checks both the returned HTML
 * and the rows the BLL reads back from the database. Each test signs in a site owner, a viewer or
 * a stranger, then fills and posts forms. SignIn, NewOwner and AddSite are the shared steps, and
 * MasterPagesTests also calls SignIn. Calls keep a browser's order: a list page is fetched before
 * PostBackLink clicks in it, and a form page is fetched before Submit fills it. Owners and sites
 * get fresh names from DatabaseTests.NewName, so tests do not reuse each other's rows.
 */
using System;
using System.Text.RegularExpressions;
using BLL;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>The admin frames, the site overview and a site owner's pages, over HTTP.</summary>
    public class AdminPagesTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the configuration step runs before every
        /// test method.
        /// </summary>
        public AdminPagesTests()
        {
            TestConfig.Ensure();
        }

        /// <summary>
        /// Logs in through the Default.aspx form and returns the session, whose later requests run
        /// as that user. The image button is posted as its .x and .y click coordinates, which is
        /// how a browser submits an image input. A successful login answers with the main.htm frame
        /// link, and the assert fails the test otherwise.
        /// </summary>
        internal static WebSession SignIn(string name, string password)
        {
            var browser = new WebSession();
            browser.Get("Default.aspx");
            Assert.Contains("admin_pelvara/main.htm", browser.Submit("txtUserName", name, "txtUserPwd", password, "iBtnLogin.x", "1", "iBtnLogin.y", "1"));
            return browser;
        }

        /// <summary>
        /// Creates a plain user with password "pw" and signs in as it. The out name lets a test
        /// sign in again later, as the password test does.
        /// </summary>
        private static WebSession NewOwner(out string name)
        {
            name = DatabaseTests.NewName("o");
            Assert.True(BLL_Users.Add(new Users { UserName = name, UserPwd = "pw" }));
            return SignIn(name, "pw");
        }

        /// <summary>
        /// Adds a site through the owner's add form, with initial counts 10 and 4, and returns its
        /// WebId. The id is read back by filtering the full site list on the name. NewName gives
        /// only a prefix and hex digits, so the quoted filter matches exactly one row.
        /// </summary>
        private static int AddSite(WebSession owner, string siteName, string viewStyle)
        {
            owner.Get("admin_pelvara/Admin_WebSite.aspx?ac=Add");
            string added = owner.Submit("txtWebName", siteName, "txtWebUrl", "http://" + siteName + ".test", "txtInitPV", "10",
                "txtInitIP", "4", "rBtnShowStype", viewStyle, "btnSaveWebSite", "添加");
            Assert.Contains("添加成功", added);
            return Convert.ToInt32(BLL_WebSites.GetWebSitesList().Select("WebName='" + siteName + "'")[0]["WebId"]);
        }

        [Fact]
        public void An_owner_adds_edits_and_deletes_a_site()
        {
            string name;
            WebSession owner = NewOwner(out name);
            // A fresh owner's menu links to adding a site.
            Assert.Contains("Admin_WebSite.aspx?ac=Add", owner.Get("admin_pelvara/MenuList.aspx"));
            // RightAdmin is searched for in the page text joined to the final URL, so the check
            // holds whether the page shows it in its content or ends on a URL holding it. The
            // second argument names main.htm, the frame that opens the page.
            Assert.Contains("RightAdmin", owner.Get("admin_pelvara/Right.aspx", "admin_pelvara/main.htm") + owner.Url);

            string site = DatabaseTests.NewName("site");
            int webId = AddSite(owner, site, "0");
            Assert.Contains(site, owner.Get("admin_pelvara/Admin_WebSite.aspx"));

            // The owner has only this one site, so the first edit link is its own, and the form
            // comes back with the current name filled in.
            string form = owner.PostBackLink("编辑");
            Assert.Contains("value=\"" + site + "\"", form);
            Assert.Contains("修改成功", owner.Submit("txtWebName", site + "b", "txtInitPV", "20", "rBtnShowStype", "1", "btnEditSave", "保存修改"));
            // InitPV reads back as an int, so it is compared with 20, not "20".
            Assert.Equal(20, BLL_WebSites.GetWebSiteInfo(webId.ToString()).Rows[0]["InitPV"]);
            Assert.Equal("1", BLL_WebSites.StatViewStype(webId.ToString()));
            Assert.Contains(site + "b", owner.Get("admin_pelvara/Admin_WebSite.aspx"));
            // The hidden site id in the edit form is swapped for another owner's site. The server
            // must send the owner to the error page and leave that site's name unchanged.
            int othersSite;
            DatabaseTests.AddOwnerWithSite(DatabaseTests.NewName("e"), out othersSite);
            owner.PostBackLink("编辑");
            owner.Submit("hdfWebId", othersSite.ToString(), "txtWebName", "taken", "btnEditSave", "保存修改");
            Assert.EndsWith("admin_Master_Error.aspx", owner.Url.AbsolutePath);
            Assert.NotEqual("taken", BLL_WebSites.GetWebSiteInfo(othersSite.ToString()).Rows[0]["WebName"]);

            // The code page embeds the counter URL with the site id, and the & is HTML-encoded as
            // &amp; in the markup. Without an id, the page shows its parameter-error text.
            Assert.Contains("stat.aspx?id=" + webId + "&amp;style=t1", owner.Get("admin_pelvara/Admin_Web_Code.aspx?id=" + webId));
            Assert.Contains("参数错误", owner.Get("admin_pelvara/Admin_Web_Code.aspx"));

            // The list is fetched again before the delete link is clicked. After deleting, no row
            // is left for the id.
            owner.Get("admin_pelvara/Admin_WebSite.aspx");
            Assert.Contains("成功删除", owner.PostBackLink("删除"));
            Assert.Equal(0, BLL_WebSites.GetWebSiteInfo(webId.ToString()).Rows.Count);
        }

        [Fact]
        public void An_owner_sets_and_changes_a_sites_view_password()
        {
            string name;
            WebSession owner = NewOwner(out name);
            int webId = AddSite(owner, DatabaseTests.NewName("vp"), "0");

            // The first save on the view-password form reports an addition and the second reports
            // a change, so the first creates the site's view login and the second updates it.
            owner.Get("admin_pelvara/Admin_WebSite.aspx");
            owner.PostBackLink("查看密码");
            Assert.Contains("添加成功", owner.Submit("txtUserPWD1", "see1", "txtUserPWD2", "see1", "btnSaveUser", "保存"));
            owner.Get("admin_pelvara/Admin_WebSite.aspx");
            owner.PostBackLink("查看密码");
            Assert.Contains("修改成功", owner.Submit("txtUserPWD1", "see2", "txtUserPWD2", "see2", "btnSaveUser", "保存"));

            // A separate session signs in on login.aspx with only the password for wid. The
            // replaced password is refused, the new one lands on the frame page, and the viewer's
            // menu shows the 分时统计 statistics link.
            var viewer = new WebSession();
            viewer.Get("login.aspx?wid=" + webId);
            Assert.Contains("用户密码错误", viewer.Submit("txtShowPwd", "see1", "btnShow", "查看"));
            Assert.Contains("admin_pelvara/main.htm", viewer.Submit("txtShowPwd", "see2", "btnShow", "查看"));
            Assert.Contains("分时统计", viewer.Get("admin_pelvara/MenuList.aspx"));

            // The other site gets an account named after its id, in group 2 with power ",<id>".
            // The owner then posts its own view-password form with that id in hdfWebId, and the
            // account must still log in with its old password.
            int othersSite;
            DatabaseTests.AddOwnerWithSite(DatabaseTests.NewName("vo"), out othersSite);
            Assert.True(BLL_Users.Add(new Users { UserName = othersSite.ToString(), UserPwd = "theirs", UserGroup = 2, UserPower = "," + othersSite }));
            owner.Get("admin_pelvara/Admin_WebSite.aspx");
            owner.PostBackLink("查看密码");
            owner.Submit("hdfWebId", othersSite.ToString(), "txtUserPWD1", "mine", "txtUserPWD2", "mine", "btnSaveUser", "保存");
            Assert.EndsWith("admin_Master_Error.aspx", owner.Url.AbsolutePath);
            Assert.Equal(1, BLL_Users.GetUserLogin(othersSite.ToString(), "theirs").Rows.Count);
        }

        [Fact]
        public void An_owner_changes_the_own_password_and_signs_in_with_it()
        {
            string name;
            WebSession owner = NewOwner(out name);
            // The edit form is fetched before each post. A wrong old password is refused and
            // leaves "pw" in place, so the second post with "pw" succeeds and a new sign-in with
            // "n1" reaches an owner menu.
            owner.Get("admin_pelvara/Admin_User.aspx?ac=Edit");
            Assert.Contains("原密码错误", owner.Submit("txtOldPWD", "bad", "txtUserPWD1", "n1", "txtUserPWD2", "n1", "btnSaveUser", "保存"));
            owner.Get("admin_pelvara/Admin_User.aspx?ac=Edit");
            Assert.Contains("修改成功", owner.Submit("txtOldPWD", "pw", "txtUserPWD1", "n1", "txtUserPWD2", "n1", "btnSaveUser", "保存"));
            Assert.Contains("Admin_WebSite.aspx", SignIn(name, "n1").Get("admin_pelvara/MenuList.aspx"));
        }

        [Fact]
        public void A_viewer_sees_the_sites_overview_with_its_initial_counts()
        {
            int webId;
            DatabaseTests.AddOwnerWithSite(DatabaseTests.NewName("ov"), out webId);
            // The two visits differ only in IP, so they count as two page views and two addresses.
            var visit = new ViewOnClick { Webid = webId, IP = "10.0.0.1", Ipno = 2, UrlFrom = "http://ref.test/a", UrlPage = "http://ov.test/p", SoId = 8, SoKeyWord = "", Mac = "M1" };
            Assert.True(new BLL_ViewOnClick().proAdd(visit));
            visit.IP = "10.0.0.2";
            Assert.True(new BLL_ViewOnClick().proAdd(visit));

            var viewer = new WebSession();
            viewer.Get("login.aspx?wid=" + webId);
            string page = viewer.Get("admin_pelvara/Right.aspx", "admin_pelvara/main.htm");
            Assert.Contains("<td id=\"sumPV\">102</td>", page);        // InitPV 100 + 2 visits
            Assert.Contains("<td id=\"sumIP\">42</td>", page);         // InitIP 40 + 2 IPs
            Assert.Contains("<tr><td>今日</td><td>2</td><td>2</td><td>1</td><td>2.00</td></tr>", page);
            // Both the referring address and the visited page appear in the overview.
            Assert.Contains("ref.test", page);
            Assert.Contains("http://ov.test/p", page);

            // A third visit has an empty referrer; it raises the views to 103 and its page must
            // still be listed.
            visit.UrlFrom = "";
            visit.UrlPage = "http://ov.test/typed";     // a page only ever reached directly
            Assert.True(new BLL_ViewOnClick().proAdd(visit));
            page = viewer.Get("admin_pelvara/Right.aspx");                // opened with no referrer
            Assert.Contains("<td id=\"sumPV\">103</td>", page);
            Assert.Contains("http://ov.test/typed", page);
        }

        [Fact]
        public void Rights_logout_and_another_owners_site()
        {
            // A session that never signed in is sent to the login page by a script that sets
            // top.location, so the whole frameset is left, not only the inner frame.
            Assert.Contains("top.location.href='../Default.aspx'", new WebSession().Get("admin_pelvara/Admin_WebSite.aspx"));
            // A stranger asking for a site's menu through showid lands on the error page.
            var stranger = new WebSession();
            stranger.Get("admin_pelvara/MenuList.aspx", "admin_pelvara/main.htm?showid=1");
            Assert.EndsWith("admin_Master_Error.aspx", stranger.Url.AbsolutePath);

            int othersSite = 0;
            while (othersSite < 10) DatabaseTests.AddOwnerWithSite(DatabaseTests.NewName("x"), out othersSite);   // so that the owner's site id has two digits
            string name;
            WebSession owner = NewOwner(out name);
            // Say ownSite comes out as 137; then othersSite is 13, and the owner's power ",137"
            // contains "13" as text. This checks that the rights test compares whole ids, not
            // substrings.
            int ownSite = AddSite(owner, DatabaseTests.NewName("own"), "1");
            othersSite = ownSite / 10;     // another owner's site whose id is a part of the owner's own
            owner.Get("admin_pelvara/MenuList.aspx", "admin_pelvara/main.htm?showid=" + othersSite);
            Assert.EndsWith("admin_Master_Error.aspx", owner.Url.AbsolutePath);

            // The owner's own id does open the menu with its statistics links.
            Assert.Contains("st_timeflux.aspx", owner.Get("admin_pelvara/MenuList.aspx", "admin_pelvara/main.htm?showid=" + ownSite));

            // After logging out, the same session is sent back to the login page.
            Assert.Contains("成功退出", owner.Get("admin_pelvara/admin_logout.aspx"));
            Assert.Contains("top.location.href='../Default.aspx'", owner.Get("admin_pelvara/Admin_WebSite.aspx"));
        }
    }
}
