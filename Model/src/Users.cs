/*
 * Plain user record: three ints and three strings exposed as get/set properties that store values
 * unchecked.
 */
namespace Model
{
	public class Users
	{
		private int _userId;
		private int _userState;
		private int _userGroup;
		private string _userName;
		/// <summary>
		/// UserPwd holds whatever string is assigned; this class does no hashing or masking of it.
		/// </summary>
		private string _userPwd;
		private string _userPower;


		public int UserId
		{
			get{return _userId;}
			set{_userId = value;}
		}

		public int UserState
		{
			get{return _userState;}
			set{_userState = value;}
		}

		public int UserGroup
		{
			get{return _userGroup;}
			set{_userGroup = value;}
		}

		public string UserName
		{
			get{return _userName; }
			set{_userName = value;}
		}

		public string UserPwd
		{
			get{return _userPwd;}
			set{_userPwd = value;}
		}

		public string UserPower
		{
			get{return _userPower;}
			set{_userPower = value;}
		}
		
	}
}
