/*
 * Signs in as the seeded admin/admin master and works the all-sites and all-users lists as a
 * browser would. Before looking for its new row, each test jumps to the last list page with
 * LastPage on the page-index dropdown. It then uses PostBackLink to click a link in the row
 * holding the given text. Changes are checked both in the returned page and through the BLL. The
 * last test shows that a plain owner gets the login redirect on both master pages.
 */
using System;
using BLL;
using Model;
using Xunit;

namespace Tests
{
    /// <summary>The master admin's lists of all sites and all users, over HTTP as the seeded master.</summary>
    public class MasterPagesTests
    {
        public MasterPagesTests()
        {
            TestConfig.Ensure();
        }

        [Fact]
        public void The_master_edits_a_site_makes_a_login_for_it_and_deletes_it()
        {
            int webId;
            string site = DatabaseTests.NewName("m");
            DatabaseTests.AddOwnerWithSite(site, out webId);
            WebSession master = AdminPagesTests.SignIn("admin", "admin");

            master.Get("admin_pelvara/Mast_WebLists.aspx");
            Assert.Contains(">" + site + "<", master.LastPage("dpdListPageIndex"));
            // The edit link is picked by the row holding the site name, and the form returns with
            // that name filled in.
            Assert.Contains("value=\"" + site + "\"", master.PostBackLink("编辑", site));
            Assert.Contains("修改成功", master.Submit("txtWebName", site + "e", "txtInitPV", "7", "rBtnShowStype", "0", "btnEditSave", "保存修改"));
            Assert.Equal(site + "e", BLL_WebSites.GetWebSiteInfo(webId.ToString()).Rows[0]["WebName"]);
            Assert.Equal("0", BLL_WebSites.StatViewStype(webId.ToString()));

            // The add-account form refuses differing passwords. It then creates a login whose
            // power is just ",<webId>", which is enough for that login to open the site's menu.
            string login = DatabaseTests.NewName("l");
            master.Get("admin_pelvara/Mast_WebLists.aspx");
            master.LastPage("dpdListPageIndex");
            master.PostBackLink("添加账户", site + "e");
            Assert.Contains("两次输入的密码不一致", master.Submit("txtUserName", login, "txtUserPWD1", "a", "txtUserPWD2", "b", "btnSaveUser", "保存"));
            Assert.Contains("操作成功", master.Submit("txtUserName", login, "txtUserPWD1", "lp", "txtUserPWD2", "lp", "btnSaveUser", "保存"));
            Assert.Equal("," + webId, DatabaseTests.UserNamed(login)["UserPower"]);
            Assert.Contains("st_timeflux.aspx", AdminPagesTests.SignIn(login, "lp").Get("admin_pelvara/MenuList.aspx", "admin_pelvara/main.htm?showid=" + webId));

            master.Get("admin_pelvara/Mast_WebLists.aspx");
            master.LastPage("dpdListPageIndex");
            Assert.Contains("成功删除", master.PostBackLink("删除", site + "e"));
            Assert.Equal(0, BLL_WebSites.GetWebSiteInfo(webId.ToString()).Rows.Count);
        }

        [Fact]
        public void The_master_disables_a_user_changes_a_password_and_deletes_the_user()
        {
            string name = DatabaseTests.NewName("d");
            Assert.True(BLL_Users.Add(new Users { UserName = name, UserPwd = "pw" }));
            WebSession master = AdminPagesTests.SignIn("admin", "admin");

            master.Get("admin_pelvara/Master_WebMasters.aspx");
            string list = master.LastPage("dpdListPageIndex");
            // A new user is listed as 用户 and 启用.
            Assert.Contains("<td>" + name + "</td><td>用户</td><td>启用</td>", list);
            Assert.Contains("value=\"" + name + "\"", master.PostBackLink("编辑", name));
            // rBtnList 0 disables the user, so a sign-in with the new password then gets the
            // 您被禁止访问 refusal, and the list marks the row with a red 禁用.
            Assert.Contains("修改成功", master.Submit("txtUserPWD1", "np", "txtUserPWD2", "np", "rBtnList", "0", "btnSaveUser", "保存"));

            var user = new WebSession();
            user.Get("Default.aspx");
            Assert.Contains("您被禁止访问", user.Submit("txtUserName", name, "txtUserPwd", "np", "iBtnLogin.x", "1", "iBtnLogin.y", "1"));

            master.Get("admin_pelvara/Master_WebMasters.aspx");
            Assert.Contains("<td>" + name + "</td><td>用户</td><td><font color=#FF0000>禁用</font></td>", master.LastPage("dpdListPageIndex"));
            // Deleting the user leaves no row for the name in the list read through the BLL.
            Assert.Contains("操作成功", master.PostBackLink("删除", name));
            Assert.Null(DatabaseTests.UserNamed(name));
        }

        [Fact]
        public void A_site_owner_is_sent_away_from_the_masters_pages()
        {
            string name = DatabaseTests.NewName("n");
            Assert.True(BLL_Users.Add(new Users { UserName = name, UserPwd = "pw" }));
            WebSession owner = AdminPagesTests.SignIn(name, "pw");
            Assert.Contains("top.location.href='../Default.aspx'", owner.Get("admin_pelvara/Mast_WebLists.aspx"));
            Assert.Contains("top.location.href='../Default.aspx'", owner.Get("admin_pelvara/Master_WebMasters.aspx"));
        }
    }
}
