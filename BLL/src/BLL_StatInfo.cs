/*
 * Records one page view. GetInfo fills a ViewOnClick from the current request, using Fun_GetStat
 * for client details and Fun_Public.SafeRequest on URL and keyword text, then saves it through
 * BLL_ViewOnClick.proAdd. GetView_times_Js and GetMacFromJs read request values and, when they are
 * missing, write writeCookie or addCookie calls into the response, so the response is script for
 * the browser. The other methods return fixed id-to-name tables.
 */
using System;
using Model;

namespace BLL
{
    public class BLL_StatInfo
    {
        public static void GetInfo(string wid)
        {
            Model.ViewOnClick View = new ViewOnClick();
            BLL_ViewOnClick bll = new BLL.BLL_ViewOnClick();
            // wid must hold an integer, because Convert.ToInt32 throws on other text and then
            // nothing is saved.
            View.Webid = System.Convert.ToInt32(wid);
            View.IP = Fun_GetStat.GetUserIP();
            // Ipno needs IP, and SoId and SoKeyWord need UrlFrom, so these fields must be set in
            // this order.
            View.Ipno = System.Convert.ToInt64(Fun_GetStat.GetIPno(View.IP));
            View.UrlFrom = Fun_Public.SafeRequest(Fun_GetStat.GetUrlFrom());
            View.UrlPage = Fun_Public.SafeRequest(Fun_GetStat.GetUrlPage());
            View.OprId = System.Convert.ToInt32(Fun_GetStat.GetOprId());
            View.BranId = System.Convert.ToInt32(Fun_GetStat.GetBrowserId());
            View.PxId = System.Convert.ToInt32(Fun_GetStat.GetPxId());
            View.SoId=System.Convert.ToInt32(Fun_GetStat.GetSoId(View.UrlFrom,wid));
            View.SoKeyWord = Fun_Public.SafeRequest(Fun_GetStat.GetSokeyWord(View.UrlFrom));
            // Both calls can write script to the response as a side effect.
            View.View_Alone = BLL_StatInfo.GetView_times_Js(wid);
            View.Mac = BLL_StatInfo.GetMacFromJs();
            bll.proAdd(View);//添加数据到数据库
        }

        public static int GetView_times_Js(string wid)
        {
            string bview= Fun_Public.Rq("f");
            string vicw_times = Fun_Public.Rq("cs");
            int itps;
            // A missing value is null, which converts to 0; empty or non-numeric text throws, is
            // caught and also gives 0.
            try
            {
                itps = System.Convert.ToInt32(vicw_times);
            }
            catch (Exception)
            {
                itps = 0;
            }

            // With no "f" value, the counter cookie is written as count plus one and the count is
            // returned; otherwise one less is returned. Example: cs=4 and no f writes 5 and
            // returns 4, while cs=4 with f set returns 3.
            if (bview == "")
            {
                // Escapes wid so it stays inside the single-quoted script string.
                string jsWid = System.Web.HttpUtility.JavaScriptStringEncode(wid);
                System.Web.HttpContext.Current.Response.Write("writeCookie('stat_cs_" + jsWid + "','" + (itps + 1) + "',72000);");
                System.Web.HttpContext.Current.Response.Write("addCookie('stat_f_" + jsWid + "','true',0);");
                return itps;
            }
            else
            {
                return itps - 1;
            }
        }

        public static string GetMacFromJs()
        {
            string cookieMac = Fun_Public.Rq("Mac");
            // With no Mac value, an id is built from the current time parts joined without
            // padding, sent back as the stat_Mac cookie and returned.
            if (cookieMac == "")
            {
                DateTime curDtime = DateTime.Now;
                string mac = "Mac" + curDtime.Year + curDtime.Month + curDtime.Day + curDtime.Hour;
                mac = mac + curDtime.Minute + curDtime.Second + curDtime.Millisecond;
                System.Web.HttpContext.Current.Response.Write("writeCookie('stat_Mac','" + mac + "',72000);");
                return mac;
            }
            else
            {
                return cookieMac;
            }
        }

        public string[,] Sousuo()
        {
            // Column 0 holds the id string and column 1 the display name.
            string[,] blth = new string[3, 2] {{"1", "百度"},
            { "2", "谷歌" },
            { "3", "搜狗" }};
            return blth;

        }

        public string[,] Operat()
        {
            string[,] blth = new string[7, 2] {{ "5", "Windows XP" },
            { "3","Windows 2003"},
{"2","Windows 2000"},
{"4","Windows ME"},
{"1","Windows 98"},
{"6","UNIX/Linux"},
{"8","其他操作系统"}
        };
            return blth;

        }

        public string[,] PXwith()
        {
            string[,] blth = new string[6, 2] {{"9","640 × 480"},
{"10","800 × 600"},
{"11","1024 × 768"},
{"12","1280 × 720"},
{"13","1600 × 1200"},
{"19","其他分辨率"}
        };
            return blth;

        }

        public string[,] brows()
        {
            string[,] blth = new string[8, 2] {
{"14","MSIE 7"},
{"16","MSIE 6"},
{"15","MSIE 5"},
{"17","Firefox"},
{"18","Netscape"},
{"19","Maxthon"},
{"21","Opera"},
{"20","其他"}
        };
            return blth;

        }

    }
}
