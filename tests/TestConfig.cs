using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Tests
{
    /// <summary>
    /// Under Mono's test host the configuration is now and then loaded, or reloaded by an HTTP request,
    /// without this assembly's app.config, and then DAL.DataHelper finds no "jj_Counter"; this adds it
    /// from that file. Test classes call it first, and WebSession after each request.
    /// </summary>
    internal static class TestConfig
    {
        public static void Ensure()
        {
            ConnectionStringSettingsCollection all = ConfigurationManager.ConnectionStrings;
            if (all["jj_Counter"] != null) return;
            string file = typeof(TestConfig).Assembly.Location + ".config";
            XElement setting = XDocument.Load(file).Descendants("add").First(e => (string)e.Attribute("name") == "jj_Counter");
            typeof(ConfigurationElement).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(all, false);
            all.Add(new ConnectionStringSettings("jj_Counter", (string)setting.Attribute("connectionString")));
        }
    }
}
