/*
 * Thin layer over DAL.DAL_Users for user records. Passwords given to Add, Edit, EditPWD and
 * GetUserLogin are first hashed with Fun_Public.Get_MD5_Method, so stored values and login lookups
 * both use the hash.
 */
using System;
using System.Web.UI;
using System.Security.Cryptography;
using System.Data;

namespace BLL
{
  public class  BLL_Users
    {
        //统计
        public static String GetUserSum()
        {
            return DAL.DAL_Users.GetUserSum();
        }
        //查询
      public static DataTable GetUserList()
        {
            return DAL.DAL_Users.GetUserList();
        }

      //查询
      public static DataTable GetUserInfo(String uid)
      {
          return DAL.DAL_Users.GetUserInfo(uid);
      }

      //添加
      public static bool Add(Model.Users u)
      { 
          // Callers pass the plain password. Before saving, Add also sets UserState to 1 and turns
          // a null UserPower into an empty string.
          u.UserPwd =Fun_Public.Get_MD5_Method(u.UserPwd);
          u.UserState = 1;
          u.UserPower = u.UserPower == null ? "" : u.UserPower;
          return DAL.DAL_Users.Add(u);
      }

      //编辑
      public static bool Edit(Model.Users u)
      {
          // The password field is hashed here, so Edit must receive the plain password; passing
          // the stored hash would hash it twice.
          u.UserPwd = Fun_Public.Get_MD5_Method(u.UserPwd);
          return DAL.DAL_Users.Edit(u);
      }
      //修改密码
      public bool EditPWD(Model.Users u)
      {
          // EditPWD is an instance method, unlike the other members, so callers need a BLL_Users
          // object.
          u.UserPwd = Fun_Public.Get_MD5_Method(u.UserPwd);
          return DAL.DAL_Users.EditPWD(u);
      }

      //删除
      public static bool Delete(String Userid)
      {
          return DAL.DAL_Users.Delete(Userid);
      }

      //检查用户名
      public static String CheckUserName(String uName)
      {
          return DAL.DAL_Users.CheckUserName(uName);
      }

      // 查询用户
      public static DataTable GetUserLogin(String UserName, String UserPWD)
      {
          UserPWD = Fun_Public.Get_MD5_Method(UserPWD);
          return DAL.DAL_Users.GetUserLogin(UserName, UserPWD);
      }

     
    }
}
