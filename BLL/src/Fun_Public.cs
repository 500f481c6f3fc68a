/*
 * Shared helpers for password hashing, mapping a source code to a name through
 * BLL_StatInfo.Sousuo, and URL host extraction. Other helpers cache a site's URL, read request
 * values, test and clean strings, and filter visit rows to a time window.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Data;
using System.Globalization;

namespace BLL
{
	public class Fun_Public
	{
        //加密方式MD5
        public static string Get_MD5_Method(string strSource)
        {

            // FormsAuthentication returns the MD5 digest as an uppercase hex string, so user saves
            // and login lookups compare the same form.
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(strSource, "md5");
        }

        //转换来路代码成文字
        public static string NumberToEngine(string Eno)
        {
           
            BLL_StatInfo TempObj=new BLL_StatInfo();
            String[,] arrSS = TempObj.Sousuo();
           
            string temp = "其他";
            // The scan covers the whole array, so a duplicated code resolves to its last match; an
            // unmatched code keeps the default label.
            for (int i = 0; i < arrSS.GetLength(0); i++)
            {
                if (arrSS[i, 0] == Eno)
                {
                    temp = arrSS[i, 1];
                }
            }
            return temp;
        }

       
        
        /// <summary>
        /// ///////////////////////WEB网站程序处理////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 截取URL中的域名
        /// </summary>
        public static string GetDoMainOnStr(string url)
        {
            // An empty string returns empty. A null value, or a string Uri cannot parse as an
            // absolute URI, throws inside the try and yields "localhost".
            if (url != "")
            {
                try
                {
                    Uri myUri = new Uri(url);
                    return myUri.Host;
                }
                catch (Exception) { return "localhost"; }
            }
            else { return ""; }
        }

        /// <summary>
        /// 检索统计程序运行状态//并且加到缓存
        /// </summary>
        public static void StartSys(string wid)
        {
            DataTable dt=BLL_WebSites.GetWebSiteInfo(wid);
            // An unknown site makes the response a document.write of ERROR and ends it, so the
            // requesting script receives that text.
            if (dt == null || dt.Rows.Count == 0)
            {
                HttpContext.Current.Response.Write("document.write(\"ERROR\")");
                HttpContext.Current.Response.End();
            }
            else {
                string tempUrl = dt.Rows[0]["WebUrl"].ToString();
                // The single quotes are part of the cache key. Cache.Add keeps any existing entry
                // under the same key, and this entry expires 300 seconds after insertion with no
                // sliding window.
                HttpContext.Current.Cache.Add("'Url" + wid + "'", tempUrl, null, System.DateTime.Now.AddSeconds(300), System.TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);
            }
        }

        //截取键值
        public static string Rq(string id)
        {
            if (HttpContext.Current.Request[id] != null)
            {
                return HttpContext.Current.Request[id].ToString();
            }
            else return string.Empty;
        }



        public static bool chkStrIn(string p, string s)
        {
            // This is a plain substring test; chkPower puts commas around both values so that only
            // whole items match.
            if (p.IndexOf(s) >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        public static string SafeRequest(string str)
        {
            // The replacements run before the 200-character cut, so doubled quotes count toward
            // the limit; only lowercase "select" is replaced.
            str = str.Trim();
            str = str.Replace("'", "''");
            str = str.Replace(";", "；");
            str = str.Replace("select", "Ｓelect");
            if (str.Length > 200) { str = str.Remove(200); }
            return str;

        }

        public static DataTable GetDataTimeSpan(DataView dv, DateTime t1, DateTime t2)
        {
            // The filter is set on the caller's view and stays there. It keeps rows with ViewTime
            // after t1 up to and including t2, and invariant-culture dates keep the # literals
            // parseable in any locale.
            dv.RowFilter = "[ViewTime] <= #" + t2.ToString(CultureInfo.InvariantCulture) + "# and [ViewTime] > #" + t1.ToString(CultureInfo.InvariantCulture) + "#";
            return dv.ToTable();
        }


        /// <summary>
        /// 测试一个字符串是否为规范的数字型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumeric(string str)
        {
            // The pattern is digits, an optional dot, then optional digits: "12" and "12." match,
            // while ".5", "-1" and "" do not.
            Regex re = new Regex(@"^\d+(\.)?\d*$");
            return re.IsMatch(str);
        }
	}
}
