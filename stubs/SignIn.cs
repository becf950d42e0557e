// Stand-in for the larger application's sign-in service: SignIn.axd?UserId=X puts user X of the
// users table into the session, with no password, and sends the browser to the trigger book.
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using LORVETRO.GenericBL;

namespace Stubs
{
    public class SignIn : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            GenericResponse gResponse = SqlHelper.Execute(new UserInfo().MFConString, "SELECT * FROM users WHERE UserId = @p0", Convert.ToString(context.Request["UserId"]));
            if (!gResponse.ResponseStatus || gResponse.ResponseDataset.Tables[0].Rows.Count == 0)
            {
                SessionManager.GetLoggedinUser = null;
                context.Response.StatusCode = 403;
                context.Response.Write("Unknown user: nobody is signed in.");
                return;
            }
            DataRow drUser = gResponse.ResponseDataset.Tables[0].Rows[0];
            LoggedinUser objUser = new LoggedinUser();
            objUser.UserId = Convert.ToString(drUser["UserId"]);
            objUser.GroupId = Convert.ToString(drUser["GroupId"]);
            objUser.UserMFExchangeId = Convert.ToString(drUser["UserMFExchangeId"]);
            objUser.XPlazaGroupId = Convert.ToString(drUser["XPlazaGroupId"]);
            objUser.IsAdmin = Convert.ToBoolean(drUser["IsAdmin"]);
            SessionManager.GetLoggedinUser = objUser;
            context.Response.Redirect("~/frmMFTriggerBook.aspx");
        }
    }
}
