/*
 * Calls the BLL and DAL directly, with no HTTP, and checks what the stored procedures write and
 * return. The areas covered are users, sites with their owner's power, recorded visits with their
 * day, area, sum and rank reports, and the address-to-area lookup. NewName, UserNamed and
 * AddOwnerWithSite are shared with the page tests, whose expected totals build on the site
 * defaults set here. Each test makes its own uniquely named rows, and the site test compares
 * totals before and after.
 */
using System;
using System.Data;
using BLL;
using Model;
using Xunit;

// The tests count and change the rows of one shared database, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The stored procedures through the DAL and BLL as the program calls them, against the database
    /// that run.sh starts (PostgreSQL behind the SQL Server stand-in).
    /// </summary>
    public class DatabaseTests
    {
        public DatabaseTests()
        {
            TestConfig.Ensure();
        }

        /// <summary>
        /// Returns the prefix plus the first 10 hex digits of a new GUID; for example, "u" gives an
        /// 11-character name. With only letters and digits, the name can sit inside the quoted
        /// DataTable.Select filters used here.
        /// </summary>
        internal static string NewName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>
        /// Finds the user by name in the full list. Null means there is no such user, which the
        /// deletion checks rely on.
        /// </summary>
        internal static DataRow UserNamed(string name)
        {
            DataRow[] rows = BLL_Users.GetUserList().Select("UserName='" + name + "'");
            return rows.Length == 0 ? null : rows[0];
        }

        /// <summary>
        /// Adds a user with password "pw" and a site it owns, with ViewStype 1, InitPV 100 and
        /// InitIP 40. It returns the user id and gives the site id through webId. Callers' expected
        /// totals, such as 102 page views after two visits, start from these initial values.
        /// </summary>
        internal static int AddOwnerWithSite(string siteName, out int webId)
        {
            string owner = NewName("own");
            Assert.True(BLL_Users.Add(new Users { UserName = owner, UserPwd = "pw" }));
            int userId = Convert.ToInt32(UserNamed(owner)["Userid"]);
            Assert.True(BLL_WebSites.Add(new WebSites
            {
                WebName = siteName, WebUrl = "http://" + siteName + ".test", UserId = userId, ViewStype = 1, InitPV = 100, InitIP = 40
            }));
            webId = Convert.ToInt32(BLL_WebSites.GetWebSitesList().Select("WebName='" + siteName + "'")[0]["WebId"]);
            return userId;
        }

        [Fact]
        public void A_user_is_added_checked_logged_in_edited_and_deleted()
        {
            string name = NewName("u");
            // CheckUserName answers with the string "0" for an absent name and "1" for a present
            // one. An add without a name returns false.
            Assert.Equal("0", BLL_Users.CheckUserName(name));
            Assert.True(BLL_Users.Add(new Users { UserName = name, UserPwd = "secret" }));
            Assert.Equal("1", BLL_Users.CheckUserName(name));
            Assert.False(BLL_Users.Add(new Users { UserName = null, UserPwd = "x" }));

            // A new user starts enabled (state "1") in group "0". A wrong password returns no row.
            DataTable login = BLL_Users.GetUserLogin(name, "secret");
            Assert.Equal(1, login.Rows.Count);
            Assert.Equal("1", login.Rows[0]["UserState"].ToString());
            Assert.Equal("0", login.Rows[0]["UserGroup"].ToString());
            Assert.Equal(0, BLL_Users.GetUserLogin(name, "wrong").Rows.Count);

            string id = login.Rows[0]["UserId"].ToString();
            DataTable info = BLL_Users.GetUserInfo(id);
            // The stored password is the hash from Fun_Public.Get_MD5_Method, and it also equals
            // the fixed hex value on the next line.
            Assert.Equal(Fun_Public.Get_MD5_Method("secret"), info.Rows[0]["UserPwd"]);
            Assert.Equal("5EBE2294ECD0E0F08EAB7690D2A6EE69", info.Rows[0]["UserPwd"]);

            // After Edit sets state 0, the login query still returns the row, now with state "0".
            // So the query does not drop disabled users.
            Assert.True(BLL_Users.Edit(new Users { UserId = Convert.ToInt32(id), UserPwd = "new", UserState = 0 }));
            DataTable disabled = BLL_Users.GetUserLogin(name, "new");
            Assert.Equal("0", disabled.Rows[0]["UserState"].ToString());

            // EditPWD is an instance method and finds the user by name, not by id.
            Assert.True(new BLL_Users().EditPWD(new Users { UserName = name, UserPwd = "byname" }));
            Assert.Equal(1, BLL_Users.GetUserLogin(name, "byname").Rows.Count);

            Assert.True(BLL_Users.Delete(id));
            Assert.Equal("0", BLL_Users.CheckUserName(name));
            Assert.Equal(0, BLL_Users.GetUserInfo(id).Rows.Count);
        }

        [Fact]
        public void A_site_is_added_to_its_owners_power_edited_listed_and_deleted_with_its_visits()
        {
            // Adding an owner with a site raises both totals by one.
            int sitesBefore = Convert.ToInt32(BLL_WebSites.GetWebSum());
            int usersBefore = Convert.ToInt32(BLL_Users.GetUserSum());
            string site = NewName("s");
            int webId;
            int userId = AddOwnerWithSite(site, out webId);

            Assert.Equal(sitesBefore + 1, Convert.ToInt32(BLL_WebSites.GetWebSum()));
            Assert.Equal(usersBefore + 1, Convert.ToInt32(BLL_Users.GetUserSum()));
            // Adding the site writes ",<webId>" into the owner's UserPower; for example, site 57
            // gives ",57".
            string power = BLL_Users.GetUserInfo(userId.ToString()).Rows[0]["UserPower"].ToString();
            Assert.Equal("," + webId, power);

            DataTable info = BLL_WebSites.GetWebSiteInfo(webId.ToString());
            Assert.Equal(site, info.Rows[0]["WebName"]);
            Assert.Equal(100, info.Rows[0]["InitPV"]);
            Assert.Equal(userId, info.Rows[0]["UserId"]);
            Assert.Equal("1", BLL_WebSites.StatViewStype(webId.ToString()));

            Assert.True(BLL_WebSites.Edit(new WebSites { WebId = webId, WebName = site + "x", WebUrl = "http://e.test", ViewStype = 0, InitPV = 5, InitIP = 2 }));
            info = BLL_WebSites.GetWebSiteInfo(webId.ToString());
            Assert.Equal(site + "x", info.Rows[0]["WebName"]);
            Assert.Equal(5, info.Rows[0]["InitPV"]);
            Assert.Equal("0", BLL_WebSites.StatViewStype(webId.ToString()));

            // The power list is wrapped as "0" + power + ",0", e.g. "0,57,0", and returns exactly
            // the owner's site. "0,0" names no site and returns none.
            DataTable inPower = BLL_WebSites.GetWebsitesInPower("0" + power + ",0");
            Assert.Equal(1, inPower.Rows.Count);
            Assert.Equal(webId, inPower.Rows[0]["WebId"]);
            Assert.Equal(0, BLL_WebSites.GetWebsitesInPower("0,0").Rows.Count);

            // A visit is recorded before the delete. The next checks show three things: deleting
            // the site removes its visits over a range from yesterday to two days ahead, no site
            // row is left, and StatViewStype returns "" for the missing site.
            Assert.True(DAL.DAL_ViewOnClick.proAdd(new ViewOnClick { Webid = webId, IP = "127.0.0.1", Ipno = 1, UrlFrom = "", UrlPage = "p", SoKeyWord = "", Mac = "m" }));
            Assert.True(BLL_WebSites.Delete(webId));
            Assert.Equal(0, BLL_WebSites.GetWebSiteInfo(webId.ToString()).Rows.Count);
            Assert.Equal(0, BLL_WebSites.GetViewOnClick(webId.ToString(), DateTime.Today.AddDays(-1), DateTime.Today.AddDays(2)).Rows.Count);
            Assert.Equal("", BLL_WebSites.StatViewStype(webId.ToString()));
        }

        [Fact]
        public void A_visit_is_recorded_and_read_back_by_time_area_day_sum_and_rank()
        {
            int webId, otherId;
            AddOwnerWithSite(NewName("v"), out webId);
            AddOwnerWithSite(NewName("w"), out otherId);
            float localArea = Convert.ToInt64(Fun_GetStat.GetIPno("127.0.0.1"));
            var visit = new ViewOnClick
            {
                Webid = webId, IP = "127.0.0.1", Ipno = localArea, UrlFrom = "http://www.baidu.com/s?wd=x",
                UrlPage = "http://v.test/", OprId = 5, BranId = 17, PxId = 11, SoId = 1, SoKeyWord = "统计", Mac = "Mac1", View_Alone = 0
            };
            // The same visit is recorded twice, first with View_Alone 0 and then with 1.
            Assert.True(new BLL_ViewOnClick().proAdd(visit));
            visit.View_Alone = 1;
            Assert.True(new BLL_ViewOnClick().proAdd(visit));

            DateTime now = DateTime.Now;
            // Both rows fall in today's range and carry today's year, month, day and current hour.
            // A range ending at today's midnight returns nothing, so the end bound excludes
            // today's rows.
            DataTable rows = BLL_WebSites.GetViewOnClick(webId.ToString(), now.Date, now.Date.AddDays(1));
            Assert.Equal(2, rows.Rows.Count);
            DataRow row = rows.Rows[0];
            Assert.Equal(now.Year, row["vYear"]);
            Assert.Equal(now.Month, row["vMonth"]);
            Assert.Equal(now.Day, row["vDay"]);
            Assert.Equal(now.Hour, row["vHour"]);
            Assert.Equal("统计", row["SoKeyWord"]);
            Assert.Equal(17, row["BranId"]);
            Assert.Equal(0, BLL_WebSites.GetViewOnClick(webId.ToString(), now.Date.AddDays(-2), now.Date).Rows.Count);

            // The IP variant adds the area name, here the label for the local address.
            DataTable withArea = BLL_ViewOnClick.GetViewOnClick_IP(webId.ToString(), now.Date, now.Date.AddDays(1));
            Assert.Equal("本机地址", withArea.Rows[0]["ipinfo"]);

            // The day summary counts two views but one address, since both visits used 127.0.0.1.
            DataTable days = BLL_ViewDay.GetViewDay(webId.ToString());
            Assert.Equal(1, days.Rows.Count);
            Assert.Equal(2, days.Rows[0]["pvCount"]);
            Assert.Equal(1, days.Rows[0]["ipCount"]);

            // 102 is InitPV 100 plus the two visits. The site with visits gets a lower rank number
            // than the other site, which has none.
            Assert.Equal("102", BLL_WebSites.GetViewSum(webId.ToString()));
            Assert.True(Convert.ToInt32(BLL_WebSites.GetDayRank(webId)) < Convert.ToInt32(BLL_WebSites.GetDayRank(otherId)));
        }

        [Fact]
        public void An_address_gets_its_seeded_area_or_none()
        {
            Assert.Equal("1", BLL_IP.GetIPno("2130706433"));    // 127.0.0.1
            Assert.Equal("4", BLL_IP.GetIPno("3232235777"));    // 192.168.1.1
            Assert.Equal("", BLL_IP.GetIPno("134744072"));      // 8.8.8.8
            Assert.Equal("111784", Fun_GetStat.GetIPno("8.8.8.8"));
            Assert.Equal("111784", Fun_GetStat.GetIPno("::1"));
        }
    }
}
