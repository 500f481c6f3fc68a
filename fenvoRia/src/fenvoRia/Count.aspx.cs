/*
 * Records a visit on every load by handing the request's wid value to BLL.BLL_StatInfo.GetInfo;
 * the page does nothing else.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace fenvoRia
{
    public partial class Count : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //访问统计写入
            BLL.BLL_StatInfo.GetInfo(BLL.Fun_Public.Rq("wid"));
        }
    }
}
