/*
 * Supplies menu contents as two-dimensional string arrays. The first index picks a group: column 0
 * holds the group's title span and the later columns hold links opened in the fmain frame. Only
 * the statistics menu depends on the current date, which it uses to build date ranges in the query
 * strings.
 */
using System;
namespace BLL
{
	public class BLL_SystemMenu
    {
        public static string[,] UserMenuArr()
        {
            // Two groups with one link cell each.
            string[,] MenuArr = new string[2, 2];
            MenuArr[0, 0] = "<span class='black'>站点管理</span>";
            MenuArr[0, 1] = "<a href='Admin_WebSite.aspx' target='fmain'>站点列表</a> | <a href='Admin_WebSite.aspx?ac=Add' target='fmain'>添加</a>";
            MenuArr[1, 0] = "<span class='black'>安全管理</span>";
            MenuArr[1, 1] = "<a href='Admin_User.aspx?ac=Edit' target='fmain'>修改密码</a>";
            return MenuArr;
        }
        public static string[,] leftMenuArr()
        {
            // ToShortDateString follows the current culture, and these dates go into the query
            // strings unencoded.
            string nowDate = DateTime.Now.ToShortDateString();
            string YestondayDate = (DateTime.Now.AddDays(-1)).ToShortDateString();
            DateTime CurrMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            string MonthSDate = CurrMonth.ToShortDateString();
            // The month end is the first of next month minus one day, which works for months of
            // any length.
            string MonthEDate = (CurrMonth.AddMonths(1).AddDays(-1)).ToShortDateString();
            // Going back 29 days makes the range through today span 30 days.
            string beforMonthDate = (DateTime.Now.AddDays(-29)).ToShortDateString();
            // The groups have 4, 3, 4 and 5 links, so the cells past each group's last link stay
            // null and callers must skip them.
            string[,] MenuArr = new string[4, 6];
            MenuArr[0, 0] = "<span class='black'>分时统计</span>";
            MenuArr[0, 1] = "<a href='st_timeflux.aspx?st=" + nowDate + "&et=" + nowDate + "' target='fmain'>今日统计</a>";
            MenuArr[0, 2] = "<a href='st_timeflux.aspx?st=" + YestondayDate + "&et=" + YestondayDate + "' target='fmain'>昨日统计</a>";
            MenuArr[0, 3] = "<a href='st_timeflux.aspx?st=" + MonthSDate + "&et=" + MonthEDate + "' target='fmain'>本月统计</a>";
            MenuArr[0, 4] = "<a href='st_timeflux.aspx?st=" + beforMonthDate + "&et=" + nowDate + "' target='fmain'>最近30天</a>";
            MenuArr[1, 0] = "<span class='black'>在线情况</span>";
            MenuArr[1, 1] = "<a href='st_Online.aspx' target='fmain'>在线情况</a>";
            MenuArr[1, 2] = "<a href='st_FromPage.aspx' target='fmain'>最近来路</a>";
            MenuArr[1, 3] = "<a href='st_PageUrl.aspx' target='fmain'>停留页面</a>";
            MenuArr[2, 0] = "<span class='black'>来源统计</span>";
            MenuArr[2, 1] = "<a href='st_referer.aspx' target='fmain'>来路页面</a>";
            MenuArr[2, 2] = "<a href='st_rdomain.aspx' target='fmain'>来路站点</a>";
            MenuArr[2, 3] = "<a href='st_engine.aspx' target='fmain'>搜索引擎</a>";
            MenuArr[2, 4] = "<a href='st_key.aspx' target='fmain'>关键字</a>";
            MenuArr[3, 0] = "<span class='black'>访客详情</span>";
            MenuArr[3, 1] = "<a href='st_system.aspx' target='fmain'>操作系统</a>";
            MenuArr[3, 2] = "<a href='st_resolve.aspx' target='fmain'>屏幕分辨率</a>";
            MenuArr[3, 3] = "<a href='st_brows.aspx' target='fmain'>浏览器类型</a>";
            MenuArr[3, 4] = "<a href='st_areas.aspx' target='fmain'>地区城市</a>";
            MenuArr[3, 5] = "<a href='st_returnuser.aspx' target='fmain'>访客回头率</a>";

            return MenuArr;
        }
        public static string[,] MastMenuArr()
        {
            // Uses the same 2x2 layout as UserMenuArr, pointing to different pages.
            string[,] MenuArr = new string[2, 2];
            MenuArr[0, 0] = "<span class='black'>站点管理</span>";
            MenuArr[0, 1] = "<a href='Mast_WebLists.aspx' target='fmain'>站点列表</a>";
            MenuArr[1, 0] = "<span class='black'>管理员管理</span>";
            MenuArr[1, 1] = "<a href='Master_WebMasters.aspx' target='fmain'>用户管理</a>";
            return MenuArr;
        }
    }
}
