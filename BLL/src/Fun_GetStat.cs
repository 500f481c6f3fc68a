/*
 * Reads the current ASP.NET request and turns it into the codes a visit record uses: referrer and
 * page, client IP and its number lookup, operating system, browser, screen width, source type and
 * search keyword, plus a Mac read through nbtstat. Most methods read HttpContext.Current, so they
 * work only inside a request, and GetMac also writes a response cookie. Each code is a plain
 * string chosen by substring tests in a fixed order, and the first test that matches wins.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Web;
using BLL;



namespace BLL
{
    public class Fun_GetStat
    {
        /// <summary>
        ///获得来路
        /// </summary>
        /// <returns></returns>
        public static string GetUrlFrom()
        {
            // A request without a referer query value throws a NullReferenceException here, as
            // GetPxId does without screenwidth.
            return System.Web.HttpContext.Current.Request.QueryString["referer"].ToString();
        }

        /// <summary>
        /// 获得来源网址
        /// </summary>
        /// <returns></returns>
        public static string GetUrlPage()
        {
            // A missing Referer header gives an empty string.
            return System.Web.HttpContext.Current.Request.ServerVariables["HTTP_REFERER"] ?? string.Empty;
        }

        /// <summary>
        ///  通过IP地址获得网卡物理地址
        /// </summary>
        /// <returns></returns>
        public string GetMac(string clientip)
        {
            string mactemp = "0";
            IPAddress clientAddress;
            // nbtstat runs only for a parseable address; otherwise both the result and the cookie
            // are "0".
            if (IPAddress.TryParse(clientip, out clientAddress))
            {
                Process p = new Process();
                p.StartInfo.FileName = "nbtstat";//启动进程
                p.StartInfo.Arguments = "-a " + clientAddress.ToString();//启动参数
                p.StartInfo.UseShellExecute = false;//禁用默认搜索系统的环
                p.StartInfo.CreateNoWindow = true;//不显示窗口
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                string IPText = p.StandardOutput.ReadToEnd();//读取返回捕获值
                p.WaitForExit();
                p.Close();
                // Takes the 17 characters that follow "MAC Address =" and a space (13 characters
                // plus 1); without that text the value stays "0".
                int start = IPText.IndexOf("MAC Address =");
                if (start > 0)
                {
                    mactemp = IPText.Substring(start + 14, 17);
                }
            }
            // The cookie is written on every call, whatever the result, and lasts one month.
            HttpContext.Current.Response.Cookies["Mac"].Value = mactemp;
            HttpContext.Current.Response.Cookies["Mac"].Expires = System.DateTime.Now.AddMonths(1);
            return mactemp;
        }
        /// <summary>
        ///  //操作系统
        /// </summary>
        /// <returns></returns>
        public static string GetOprId()
        {
            string OprId = "8";
            string OS = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_USER_AGENT"] ?? string.Empty;
            // Order matters: "NT 5" is part of "NT 5.2" and "NT 5.1", and "NT 4" is part of "NT
            // 4.9", so the longer tests come first. "Windows NT 5.1" gives "5", and anything
            // unmatched keeps "8".
            if (OS.Contains("NT 5.2")) //只是测试的话弄个数组就行了
            {
                OprId = "3";
            }
            else if (OS.Contains("NT 5.1"))
            {
                OprId = "5";
            }
            else if (OS.Contains("NT 5"))
            {
                OprId = "2";
            }
            else if (OS.Contains("NT 4.9"))
            {
                OprId = "7";
            }
            else if (OS.Contains("NT 4"))
            {
                OprId = "4";
            }
            else if (OS.Contains("NT 98"))
            {
                OprId = "1";
            }
            else if (OS.Contains("NT 95"))
            {
                OprId = "8";
            }
            else if (OS.ToLower().Contains("mac"))
            {
                OprId = "8";
            }
            else if (OS.ToLower().Contains("unix"))
            {
                OprId = "6";
            }
            else if (OS.ToLower().Contains("linux"))
            {
                OprId = "6";
            }
            else if (OS.Contains("SunOS"))
            {
                OprId = "8";
            }
            return OprId;
        }
        /// <summary>
        /// 获得浏览器类型
        /// </summary>
        /// <returns></returns>
        public static string GetBrowserId()
        {
            string Br = (System.Web.HttpContext.Current.Request.ServerVariables["HTTP_USER_AGENT"] ?? string.Empty).ToUpper();
            string BranId = "20";
            // MAXTHON is tested before the MSIE versions, so an agent naming both gives "19"; no
            // match gives "20".
            if (Br.IndexOf("MAXTHON") >= 0)
                BranId = "19";
            else if (Br.IndexOf("MSIE 7") >= 0)
                BranId = "14";
            else if (Br.IndexOf("MSIE 6") >= 0)
                BranId = "16";
            else if (Br.IndexOf("MSIE 5") >= 0)
                BranId = "15";
            else if (Br.IndexOf("FIREFOX") >= 0)
                BranId = "17";
            else if (Br.IndexOf("NETSCAPE") >= 0)
                BranId = "18";
            else if (Br.IndexOf("OPERA") >= 0)
                BranId = "21";
            else
                BranId = "20";
            return BranId;

        }
        /// <summary>
        /// 获得分辨率
        /// </summary>
        /// <returns></returns>
        public static string GetPxId()
        {
            string Px = System.Web.HttpContext.Current.Request.QueryString["screenwidth"].ToString();
            string PxId = "19";
            // This is a substring test, so "1280" and "1280px" both give "12"; a width not listed
            // gives "19".
            if (Px.IndexOf("640") >= 0)
                PxId = "9";
            else if (Px.IndexOf("800") >= 0)
                PxId = "10";
            else if (Px.IndexOf("1024") >= 0)
                PxId = "11";
            else if (Px.IndexOf("1280") >= 0)
                PxId = "12";
            else if (Px.IndexOf("1600") >= 0)
                PxId = "13";
            else
                PxId = "19";
            return PxId;
        }
        /// <summary>
        /// 判断来源类型
        /// </summary>
        /// <returns></returns>
        public static string GetSoId(string url,string wid)
        {
            string doname = Fun_Public.GetDoMainOnStr(GetUrlPage());
            if (url.ToLower().IndexOf("baidu.com/") > 0 || url.ToLower().IndexOf("baidu.cn/") > 0)
                return "1";//baidu
            else if (url.ToLower().IndexOf("google.com/") > 0 || url.ToLower().IndexOf("google.cn/") > 0)
                return "2";//google
            else if (url.ToLower().IndexOf("sogou.com/") > 0)
                return "3";//sogou
            else if (url.ToLower().IndexOf(doname) > 0)
                return "0";//内部
            else if (url.Trim().Length == 0)
                return "7";//直接输入
            else
                return "8";//外部链接
        }
        /// <summary>
        /// 获得用户IP
        /// </summary>
        /// <returns></returns>
        public static string  GetUserIP()
        {

            if (System.Web.HttpContext.Current .Request.ServerVariables["HTTP_VIA"] != null && System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null)
            {
                //代理列出的第一个地址是访客的
                return System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"].Split(',')[0].Trim();
            }
            else
            {
               return System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString();
            }
        }
        /// <summary>
        /// 根据IP换算成十进制数
        /// </summary>
        /// <returns></returns>
        public static string GetIPno(string ip)
        {
            string[] ddips = ip.Split('.');
            IPAddress address;
            string ipinfo = "";
            // IPAddress.TryParse also accepts shorter dotted forms, so the four-part check is what
            // makes ddips hold four octets for the sum below.
            if (ddips.Length == 4 && IPAddress.TryParse(ip, out address) && address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                long ipno = 16777216 * long.Parse(ddips[0]) + 65536 * long.Parse(ddips[1]) + 256 * long.Parse(ddips[2]) + long.Parse(ddips[3]);
                ipinfo = BLL.BLL_IP.GetIPno(ipno.ToString());
            }
            // A failed lookup or an address that is not IPv4 falls back to the fixed code
            // "111784".
            ipinfo = ipinfo == "" ? "111784" : ipinfo;//如果获取不到地址或不是IPv4地址则是返回其他
            return ipinfo;
        }

        /// <summary>
        /// 获取搜索关键字
        /// </summary>
        /// <returns></returns>
        public static string GetSokeyWord(string url)
        {
            string pattern = @"(?:yahoo.+?[?|&]p=|openfind.+?q=|google.+?q=|lycos.+?query=|aol.+?query=|" + 
                             @"onseek.+?keyword=|search.tom.+?word=|soso.com.+?w=|chinasearch.com.cn.+?word=|" +
                             @"search.msn.com.+?q=|sina.+?word=|sogou.+?query=|163.+?q=|baidu.+?wd=|baidu.+?word=|" +
                             @"3721.com.+?name=|huicong.com.+?word=|Alltheweb.+?q=)([^&]*)";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection mcollection = regex.Matches(url);
            if (mcollection.Count > 0)
            {
                // Only the first match is used: the loop returns on its first pass, decoding the
                // value as GB2312.
                foreach (Match m in mcollection)
                {
                    string skeyword = m.Groups[1].Value;
                    return HttpUtility.UrlDecode(skeyword, System.Text.Encoding.GetEncoding("Gb2312"));
                }
            }
            return "";
        }

    }
}
