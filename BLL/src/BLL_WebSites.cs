using System;
using System.Data;


namespace BLL
{
    public class BLL_WebSites
    {


        /// <summary>
        /// 获取站点信息
        /// </summary>
        /// <param name="webid"></param>
        /// <returns></returns>
        public static DataTable GetWebSiteInfo(string webid)
        {
            return DAL.DAL_WebSites.GetWebSiteInfo(webid);
        }

        /// <summary>
        /// 访问量统计
        /// </summary>
        /// <param name="webid"></param>
        /// <returns></returns>
        public static string GetViewSum(string webid)
        {
            return DAL.DAL_WebSites.GetViewSum(webid);
        }

        /// <summary>
        /// 获取查询日期时间范围的滚动情况
        /// </summary>
        /// <param name="webid"></param>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        public static DataTable GetViewOnClick(string webid, DateTime t1, DateTime t2)
        {
            return DAL.DAL_WebSites.GetViewOnClick(webid, t1, t2);
        }


        /// <summary>
        /// 获取今日排名
        /// </summary>
        /// <param name="webid"></param>
        /// <returns></returns>
        public static string GetDayRank(int webid)
        {
            return DAL.DAL_WebSites.GetDayRank(webid);
        }

        /// <summary>
        /// 获取所有的网站
        /// </summary>
        /// <returns></returns>
        public static DataTable GetWebSitesList()
        {
            return DAL.DAL_WebSites.GetWebSitesList();
        }

        /// <summary>
        /// 获取权限范围类的信息
        /// </summary>
        /// <param name="nPower"></param>
        /// <returns></returns>
        public static DataTable GetWebsitesInPower(string nPower)
        {
            return DAL.DAL_WebSites.GetWebsitesInPower(nPower);
        }

        /// <summary>
        /// 添加站点信息
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public static bool Add(Model.WebSites w)
        {
            return DAL.DAL_WebSites.Add(w);
        }

        /// <summary>
        /// 编辑站点信息
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public static bool Edit(Model.WebSites w)
        {
            return DAL.DAL_WebSites.Edit(w);
        }

        /// <summary>
        /// 获取查看方式
        /// </summary>
        /// <param name="Webid"></param>
        /// <returns></returns>
        public static string StatViewStype(string Webid)
        {
            return DAL.DAL_WebSites.StatViewStype(Webid);
        }

        /// <summary>
        /// 删除一个站点
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool Delete(int id)
        {
            return DAL.DAL_WebSites.Delete(id);
        }

        /// <summary>
        /// 获取站点管理
        /// </summary>
        /// <returns></returns>
        public static string GetWebSum()
        {
            return DAL.DAL_WebSites.GetWebSum();
        }
    }
}
