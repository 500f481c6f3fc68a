/*
 * Holds a set of integer counters and string values as plain get/set properties with no logic.
 * Nothing is computed here: the properties named as sums, averages or counts only return what was
 * last stored, so the code that fills an instance decides how the values relate.
 */
namespace Model
{
	public class Probably
	{
		/// <summary>
		/// Integer fields start at 0 and string fields at null until set, so an unfilled object
		/// reads as zero counts and null text.
		/// </summary>
		private int _Webrank;
		private int _webInitPV;
		private int _webInitIP;
		private int _webViewSumPV;
		private int _webViewSumIP;
		private int _WebDataSum;
		private int _WebTodayIP;
		private int _WebTodayPV;
		private int _WebYestdayIP;
		private int _WebYestdayPV;
		private int _WebDayIPAvg;
		private int _WebDayPVAvg;
		private int _pvCount;
		private int _ipCount;
		private int _td_alVisitor;
		private int _yd_alVisitor;
		/// <summary>
		/// These six values are strings, not numbers, so any formatting or parsing happens outside
		/// this class and nothing here checks the text.
		/// </summary>
		private string _WebTodayAvg;
		private string _WebYesTodayAvg;
		private string _theHightPV;
		private string _theHightIP;
		private string _yjTdIP;
		private string _yjTdPV;


		/// <summary>
		/// Every setter stores the value as given, so negative or out-of-range counts are accepted
		/// unchanged.
		/// </summary>
		public int Webrank
		{
			get{return _Webrank;}
			set{_Webrank = value;}
		}

		public int webInitPV
		{
			get{return _webInitPV;}
			set{_webInitPV = value;}
		}

		public int webInitIP
		{
			get{return _webInitIP;}
			set{_webInitIP = value;}
		}

		public int webViewSumPV
		{
			get{return _webViewSumPV;}
			set{_webViewSumPV = value;}
		}

		public int webViewSumIP
		{
			get{return _webViewSumIP;}
			set{_webViewSumIP = value;}
		}

		public int WebDataSum
		{
			get{return _WebDataSum;}
			set{_WebDataSum = value;}
		}

		public int WebTodayIP
		{
			get{return _WebTodayIP;}
			set{_WebTodayIP = value;}
		}

		public int WebTodayPV
		{
			get{return _WebTodayPV;}
			set{_WebTodayPV = value;}
		}

		public int WebYestdayIP
		{
			get{return _WebYestdayIP;}
			set{_WebYestdayIP = value;}
		}

		public int WebYestdayPV
		{
			get{return _WebYestdayPV;}
			set{_WebYestdayPV = value;}
		}

		/// <summary>
		/// WebDayIPAvg and WebDayPVAvg are int while WebTodayAvg and WebYesTodayAvg are string, so
		/// the two kinds cannot be compared without converting one side.
		/// </summary>
		public int WebDayIPAvg
		{
			get{return _WebDayIPAvg;}
			set{_WebDayIPAvg = value;}
		}

		public int WebDayPVAvg
		{
			get{return _WebDayPVAvg;}
			set{_WebDayPVAvg = value;}
		}

		public int pvCount
		{
			get{return _pvCount;}
			set{_pvCount = value;}
		}

		public int ipCount
		{
			get{return _ipCount;}
			set{_ipCount = value;}
		}

		public int td_alVisitor
		{
			get{return _td_alVisitor;}
			set{_td_alVisitor = value;}
		}

		public int yd_alVisitor
		{
			get{return _yd_alVisitor;}
			set{_yd_alVisitor = value;}
		}

		public string WebTodayAvg
		{
			get{return _WebTodayAvg;}
			set{_WebTodayAvg = value;}
		}

		public string WebYesTodayAvg
		{
			get{return _WebYesTodayAvg;}
			set{_WebYesTodayAvg = value;}
		}

		public string theHightPV
		{
			get{return _theHightPV;}
			set{_theHightPV = value;}
		}

		public string theHightIP
		{
			get{return _theHightIP;}
			set{_theHightIP = value;}
		}

		public string yjTdIP
		{
			get{return _yjTdIP;}
			set{_yjTdIP = value;}
		}

		public string yjTdPV
		{
			get{return _yjTdPV;}
			set{_yjTdPV = value;}
		}

	
	}
}
