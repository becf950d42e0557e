/*
 * Shared plumbing for the trigger book pages: configuration reads, a text error log, the signed-in
 * user kept in session state, a query helper, a master-table cache and resource text lookup.
 * SqlHelper.Execute reports failure through GenericResponse instead of throwing, so callers check
 * ResponseStatus before reading ResponseDataset. CacheManager builds on it to keep whole tables in
 * the application cache. SessionManager's LoggedinUser feeds IsAdminUser and carries the UserInfo
 * whose connection string the queries use.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Npgsql;

namespace LORVETRO.GenericBL
{
    public static class GenericConfigManager
    {
        /// <summary>
        /// A missing setting reads as null, which Convert.ToBoolean turns into false; text other
        /// than true or false, in any case, throws FormatException.
        /// </summary>
        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            get { return Convert.ToBoolean(ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]); }
        }

        public static bool IsAdminUser
        {
            get { return SessionManager.GetLoggedinUser != null && SessionManager.GetLoggedinUser.IsAdmin; }
        }
    }

    public static class AdminConfigManager
    {
        public static string GROUPID_TEXT
        {
            get { return ConfigurationManager.AppSettings["GROUPID_TEXT"]; }
        }
    }

    public static class ErrorLog
    {
        public static void WriteLog(string strPage, string strMethod, bool bStackTrace, Exception ex)
        {
            // With bStackTrace, ex.ToString() is logged, which holds the exception type, inner
            // exceptions and stack trace; otherwise only the message.
            WriteLog(strPage, strMethod, bStackTrace ? ex.ToString() : ex.Message);
        }

        public static void WriteLog(string strPage, string strMethod, string strMessage)
        {
            string strFile = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["ErrorLogFile"]);
            // Creates the log folder if it is missing and does nothing if it exists; AppendAllText
            // then creates the file on its first write.
            Directory.CreateDirectory(Path.GetDirectoryName(strFile));
            File.AppendAllText(strFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strPage + " " + strMethod + ": " + strMessage + Environment.NewLine);
        }
    }

    public class UserInfo
    {
        public string MFConString
        {
            get { return ConfigurationManager.ConnectionStrings["MFConString"].ConnectionString; }
        }
    }

    public class LoggedinUser
    {
        public string UserId;
        public string GroupId;
        public string UserMFExchangeId;
        public string XPlazaGroupId;
        public bool IsAdmin;
        public UserInfo UserInfo = new UserInfo();
    }

    public static class SessionManager
    {
        /// <summary>
        /// Needs a request with session state; the as-cast gives null when nothing, or something
        /// other than a LoggedinUser, is stored under the key.
        /// </summary>
        public static LoggedinUser GetLoggedinUser
        {
            get { return HttpContext.Current.Session["LoggedinUser"] as LoggedinUser; }
            set { HttpContext.Current.Session["LoggedinUser"] = value; }
        }
    }

    public class GenericResponse
    {
        public bool ResponseStatus;
        public DataSet ResponseDataset;
        public List<string> Messages = new List<string>();
    }

    public static class SqlHelper
    {
        public static GenericResponse Execute(string strConString, string strSql, params object[] objParams)
        {
            GenericResponse gResponse = new GenericResponse();
            try
            {
                using (NpgsqlConnection conn = new NpgsqlConnection(strConString))
                using (NpgsqlCommand cmd = new NpgsqlCommand(strSql, conn))
                {
                    // Values bind by position: Execute(cs, "... a = @p0 AND b = @p1", 5, "x")
                    // sends p0 = 5 and p1 = "x", and a placeholder used twice takes one value.
                    for (int intIndex = 0; intIndex < objParams.Length; intIndex++)
                    {
                        cmd.Parameters.AddWithValue("p" + intIndex, objParams[intIndex]);
                    }
                    gResponse.ResponseDataset = new DataSet();
                    new NpgsqlDataAdapter(cmd).Fill(gResponse.ResponseDataset);
                    gResponse.ResponseStatus = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, a bad connection included, ends here: ResponseStatus stays false
                // and ResponseDataset is null or partly filled.
                gResponse.Messages.Add(ex.Message);
            }
            return gResponse;
        }
    }

    public static class CacheManager
    {
        public static DataTable GetMFMasterFromCache(int intMasterType, string strMasterName)
        {
            // The master type only separates cache entries, since the query uses the table name
            // alone; (1, "T") gives the key "T_1".
            string strKey = strMasterName + "_" + intMasterType;
            DataTable dtMaster = HttpRuntime.Cache[strKey] as DataTable;
            if (dtMaster == null)
            {
                GenericResponse gResponse = SqlHelper.Execute(new UserInfo().MFConString, "SELECT * FROM " + strMasterName);
                if (!gResponse.ResponseStatus)
                {
                    throw new DataException(gResponse.Messages[0]);
                }
                dtMaster = gResponse.ResponseDataset.Tables[0];
                // Stored with no expiry, so it stays until the cache evicts it or the application
                // restarts; each caller gets this same DataTable, and changes to it reach every
                // request.
                HttpRuntime.Cache.Insert(strKey, dtMaster);
            }
            return dtMaster;
        }
    }

    public static class MsgManager
    {
        public static string GetMsgCodeValue(string strCode)
        {
            return ResourceManager.GetCultureSpecificNames(strCode);
        }
    }

    public static class ResourceManager
    {
        private static readonly System.Resources.ResourceManager rmTexts = new System.Resources.ResourceManager("TriggerBook.LORVETRO.Resources", typeof(ResourceManager).Assembly);

        public static string GetCultureSpecificNames(string strName)
        {
            // Looks up the current UI culture, falling back through parent cultures; a name with
            // no entry comes back unchanged.
            return rmTexts.GetString(strName, CultureInfo.CurrentUICulture) ?? strName;
        }
    }
}
