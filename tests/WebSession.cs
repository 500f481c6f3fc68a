using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;

namespace Tests
{
    /// <summary>
    /// One browser against the site that run.sh starts (SITE_URL): it keeps its cookies, and posts a
    /// page's form back the way a browser does (hidden, text, checked and selected fields).
    /// </summary>
    internal sealed class WebSession
    {
        public static readonly string Site = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";

        private readonly HttpClient _client;
        public string Html { get; private set; }
        public Uri Url { get; private set; }
        public string CharSet { get; private set; }

        public WebSession()
        {
            _client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            _client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (Windows; U; Windows NT 5.1; zh-CN) Firefox/3.0");
        }

        /// <summary>Sends this header with every later request (a proxy's Via, say).</summary>
        public void Header(string name, string value)
        {
            _client.DefaultRequestHeaders.Add(name, value);
        }

        public string Get(string path, string referer = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(Site + "/"), path));
            if (referer != null) request.Headers.Referrer = new Uri(new Uri(Site + "/"), referer);
            return Send(request);
        }

        /// <summary>Posts the current page's form with these fields set (a button's name and value, say).</summary>
        public string Submit(params string[] nameValues)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                string type = Attr(input.Value, "type"), name = Attr(input.Value, "name");
                bool send = type == "hidden" || type == "text" || ((type == "radio" || type == "checkbox") && input.Value.Contains("checked"));
                if (name != null && send) fields[name] = Attr(input.Value, "value") ?? "";
            }
            foreach (Match select in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success) option = Regex.Match(select.Groups[2].Value, "<option value=\"([^\"]*)\"");
                if (option.Success) fields[select.Groups[1].Value] = HttpUtility.HtmlDecode(option.Groups[1].Value);
            }
            for (int i = 0; i + 1 < nameValues.Length; i += 2) fields[nameValues[i]] = nameValues[i + 1];
            string action = HttpUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>").Value, "action"));
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = new FormUrlEncodedContent(fields) };
            return Send(request);
        }

        /// <summary>
        /// Follows a __doPostBack link (a grid's Edit, Delete or command link) whose text is given, in the
        /// first table row that has a cell with rowText when that is given.
        /// </summary>
        public string PostBackLink(string linkText, string rowText = null)
        {
            string scope = Html;
            if (rowText != null)
                foreach (Match row in Regex.Matches(Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                    if (row.Value.Contains(">" + rowText + "<")) { scope = row.Value; break; }
            Match link = Regex.Match(scope, "href=\"javascript:__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\"[^>]*>" + Regex.Escape(linkText) + "<");
            return Submit("__EVENTTARGET", link.Groups[1].Value, "__EVENTARGUMENT", link.Groups[2].Value);
        }

        /// <summary>Chooses the last page of a paged list (its page dropdown posts back).</summary>
        public string LastPage(string dropDown)
        {
            MatchCollection options = Regex.Matches(Regex.Match(Html, "<select[^>]*name=\"" + dropDown + "\".*?</select>", RegexOptions.Singleline).Value, "<option[^>]*>([^<]*)<");
            return Submit("__EVENTTARGET", dropDown, dropDown, options[options.Count - 1].Groups[1].Value);
        }

        private string Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = _client.SendAsync(request).Result;
            Url = response.RequestMessage.RequestUri;
            CharSet = response.Content.Headers.ContentType?.CharSet;
            Html = response.Content.ReadAsStringAsync().Result;
            TestConfig.Ensure();
            return Html;
        }

        private static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }
}
