/*
 * Carries one record of ids, text values and a float Ipno as plain get/set properties, with no
 * checks or derived values.
 */
namespace Model
{
	public class ViewOnClick
	{
		private int _id;
		private int _webid;
		private int _oprId;
		private int _branId;
		private int _pxId;
		private int _soId;
		/// <summary>
		/// Int fields default to 0 and strings to null, so an unset id cannot be told apart from an
		/// id of 0.
		/// </summary>
		private int _view_Alone;
		/// <summary>
		/// IP is kept as a string apart from Ipno; nothing here keeps the two consistent.
		/// </summary>
		private string _ip;
		private string _urlFrom;
		private string _urlPage;
		private string _soKeyWord;
		private string _mac;
		/// <summary>
		/// Ipno is a float, so not every whole number above 16,777,216 can be stored exactly, and
		/// 16,777,217 rounds to 16,777,216.
		/// </summary>
		private float _ipno;

		public int Id
		{
			get{return _id;}
			set{_id = value;}
		}
		public int Webid
		{
			get{return _webid;}
			set{_webid = value;}
		}

		public int OprId
		{
			get{return _oprId;}
			set{_oprId = value;}
		}

		public int BranId
		{
			get{return _branId;}
			set{_branId = value;}
		}

		public int PxId
		{
			get{return _pxId;}
			set{_pxId = value;}
		}

		public int SoId
		{
			get{return _soId;}
			set{_soId = value;}
		}

		public int View_Alone
		{
			get{return _view_Alone;}
			set{_view_Alone = value;}
		}

		public string IP
		{
			get{return _ip;}
			set{_ip = value;}
		}

		public string UrlFrom
		{
			get{return _urlFrom;}
			set{_urlFrom = value;}
		}

		public string UrlPage
		{
			get{return _urlPage;}
			set{_urlPage = value;}
		}

		public string SoKeyWord
		{
			get{return _soKeyWord;}
			set{_soKeyWord = value;}
		}

		public string Mac
		{
			get{return _mac;}
			set{_mac = value;}
		}

		public float Ipno
		{
			get{return _ipno;}
			set{_ipno = value;}
		}
	}
}
