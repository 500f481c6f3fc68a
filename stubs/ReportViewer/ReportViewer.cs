// Stand-in for Microsoft.Reporting.WebForms (ReportViewer), a report renderer that NuGet does not
// serve here. It holds only the members the statistics pages call, and renders the rows of its
// bound data sources as a plain HTML table; no report definition, chart or export.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class LocalReport
    {
        private readonly List<ReportDataSource> _dataSources = new List<ReportDataSource>();

        public IList<ReportDataSource> DataSources
        {
            get { return _dataSources; }
        }

        public void Refresh()
        {
        }
    }

    public class ReportViewer : WebControl
    {
        private readonly LocalReport _localReport = new LocalReport();

        public LocalReport LocalReport
        {
            get { return _localReport; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (ReportDataSource source in _localReport.DataSources)
            {
                IEnumerable rows = source.Value is IListSource
                    ? ((IListSource)source.Value).GetList()
                    : source.Value as IEnumerable;
                if (rows == null) continue;
                writer.Write("<table class='report' data-source='" + HttpUtility.HtmlAttributeEncode(source.Name) + "'>");
                foreach (object row in rows)
                {
                    writer.Write("<tr>");
                    foreach (PropertyDescriptor field in TypeDescriptor.GetProperties(row))
                        writer.Write("<td>" + HttpUtility.HtmlEncode(field.GetValue(row)) + "</td>");
                    writer.Write("</tr>");
                }
                writer.Write("</table>");
            }
        }
    }
}
