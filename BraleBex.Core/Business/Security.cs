/*
 * Signs members in against the stored password hash and keeps a LoginMember with uid, username and
 * usertype in the visitor's session under one key. Check reads that entry back,
 * CheckAdministerAndRedirect ends the request with a redirect to the login page unless the entry
 * marks an administrator, and Logout removes it. Every method needs a current HTTP request with
 * session state enabled.
 */
using System.Web;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Core.Business
{
    /// <summary>
    /// 登录与权限: 登录者保存在访问者的 Session 中
    /// </summary>
    public class Security
    {
        private const string SessionKey = "BraleBex_LoginMember";

        /// <summary>
        /// 用户名与密码 (比较 Utils.MD5) 正确且会员未被禁用时登录, 否则 errorMsg 说明原因
        /// </summary>
        public static bool Login(string username, string password, ref string errorMsg)
        {
            Member member = MemberFactory.GetMemberByUsername(username);
            if (member == null || member.password != Utils.MD5(password))
            {
                errorMsg = "用户名或密码错误！";
                return false;
            }
            if (!member.ischecked)
            {
                errorMsg = "该用户已被禁用！";
                return false;
            }
            // Only these three values are stored, so a member disabled after login keeps access
            // until the session ends or Logout runs.
            HttpContext.Current.Session[SessionKey] = new LoginMember(member.uid, member.username, member.usertype);
            return true;
        }

        /// <summary>
        /// 当前登录者, 未登录时为 null
        /// </summary>
        public static LoginMember Check()
        {
            return HttpContext.Current.Session[SessionKey] as LoginMember;
        }

        /// <summary>
        /// 不是管理员时转到登录页
        /// </summary>
        public static void CheckAdministerAndRedirect()
        {
            LoginMember member = Check();
            if (member == null || !member.IsAdministrator)
                HttpContext.Current.Response.Redirect("/login.aspx", true);
        }

        public static void Logout()
        {
            HttpContext.Current.Session.Remove(SessionKey);
        }
    }
}
