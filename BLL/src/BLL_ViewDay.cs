/*
 * Forwards a site id to DAL.DAL_ViewDay.GetViewDay and returns its table unchanged.
 */
using System.Data;

namespace BLL
{
  public class  BLL_ViewDay
    {
        //查询IP日历
        public static DataTable GetViewDay(string webid)
        { 
        return DAL.DAL_ViewDay.GetViewDay(webid);
        }
    }
}
