/*
 * Holds one record of ids, counters and text fields as plain get/set properties, with no
 * validation or computed values.
 */
namespace Model
{
	public class WebSites
	{
		private int _webId;
		private int _webState;
		/// <summary>
		/// UserId is an int like Users.UserId, but nothing here checks that a matching Users object
		/// exists.
		/// </summary>
		private int _userId;
		private int _initPV;
		private int _initIP;
		private int _viewStype;
		/// <summary>
		/// webStartDate is a string, not a DateTime, so date format and parsing are left to callers
		/// and an unset value is null.
		/// </summary>
		private string _webStartDate;
		private string _webName;
		private string _webUrl;


		public int WebId
		{
			get{return _webId;}
			set{_webId = value;}
		}

		public int WebState
		{
			get{return _webState;}
			set{_webState = value;}
		}

		public int UserId
		{
			get{return _userId;}
			set{_userId = value;}
		}

		public int InitPV
		{
			get{return _initPV;}
			set{_initPV = value;}
		}

		public int InitIP
		{
			get{return _initIP;}
			set{_initIP = value;}
		}

		public string webStartDate
		{
			get{return _webStartDate;}
			set{_webStartDate = value;}
		}

		public int ViewStype
		{
			get{return _viewStype;}
			set{_viewStype = value;}
		}

		public string WebName
		{
			get{return _webName;}
			set{_webName = value;}
		}

		public string WebUrl
		{
			get{return _webUrl;}
			set{_webUrl = value;}
		}

	}
}
