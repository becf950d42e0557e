/*
 * Mutual fund rules and queries for the trigger book. GetAllowedExchange narrows an exchange
 * master to the codes a user may use, and IsExchangeModeAllowed tells whether any are left. The
 * three query methods go through SqlHelper.Execute with positional @pN parameters;
 * CancelTriggerOrder also turns a cancel that changed no row into a failure.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using LORVETRO.GenericBL;

namespace LORVETRO.MutualFundBL
{
    public static class MFConfigManager
    {
        public static string MF_EXCHNSE
        {
            get { return ConfigurationManager.AppSettings["MF_EXCHNSE"]; }
        }

        public static string MF_EXCHBSE
        {
            get { return ConfigurationManager.AppSettings["MF_EXCHBSE"]; }
        }
    }

    public static class MFCommonMethods
    {
        public static string ConvertToShortAMCName(string strAMCName)
        {
            // Replaces each occurrence, case-sensitively, so "HDFC Mutual Fund" becomes "HDFC MF".
            return strAMCName.Replace("Mutual Fund", "MF");
        }
    }

    public static class MFManager
    {
        public static DataTable GetAllowedExchange(DataTable dtExchangeMaster, string strExchangeCode, bool bAdmin)
        {
            if (bAdmin)
            {
                // Admins get a copy, so callers can change the result without touching the cached
                // master.
                return dtExchangeMaster.Copy();
            }
            // "1, 8" gives {"1", "8"}, which are matched as text against nExchangeCode; Clone
            // below copies only the schema.
            string[] strCodes = strExchangeCode.Split(',').Select(strCode => strCode.Trim()).ToArray();
            DataTable dtAllowed = dtExchangeMaster.Clone();
            foreach (DataRow drExchange in dtExchangeMaster.Rows)
            {
                if (strCodes.Contains(Convert.ToString(drExchange["nExchangeCode"])))
                {
                    dtAllowed.ImportRow(drExchange);
                }
            }
            return dtAllowed;
        }

        public static bool IsExchangeModeAllowed(DataTable dtExchangeList)
        {
            return dtExchangeList.Rows.Count > 0;
        }

        public static GenericResponse GetMastersList(string strConString, string strXPlazaGroupId, int intExchangeCode)
        {
            return SqlHelper.Execute(strConString, "SELECT DISTINCT sAMCCode, sAMCName FROM mfamc WHERE @p0 = 0 OR nExchangeCode = @p0 ORDER BY sAMCName", intExchangeCode);
        }

        public static GenericResponse GetTriggerOrders(string strConString, string strClientID, string strGroup, int intStatus, string strBuySell, string strSchemeName, int intExchangeCode, string strTriggerType, string strAMCCode, bool bAdmin)
        {
            // Each filter is switched off by its "all" value: 0 for status and exchange, '0' for
            // transaction type, trigger type and AMC code, and bAdmin true drops the client and
            // group match. The scheme name matches as a case-insensitive substring, so an empty
            // string keeps every row.
            return SqlHelper.Execute(strConString, "SELECT t.*, CASE nStatus WHEN 1 THEN 'Pending' WHEN 2 THEN 'Executed' WHEN 3 THEN 'Cancelled' END AS sStatus FROM mftrigger t"
                + " WHERE (@p0 OR (UserID = @p1 AND GroupID = @p2)) AND (@p3 = 0 OR nStatus = @p3) AND (@p4 = '0' OR sTransactionType = @p4)"
                + " AND strpos(lower(Scheme_Name), lower(@p5)) > 0 AND (@p6 = 0 OR nExchangeCode = @p6) AND (@p7 = '0' OR sTriggerType = @p7)"
                + " AND (@p8 = '0' OR sAMCCode = @p8) ORDER BY dTriggerDate DESC, nTriggerID DESC",
                bAdmin, strClientID, strGroup, intStatus, strBuySell, strSchemeName, intExchangeCode, strTriggerType, strAMCCode);
        }

        public static GenericResponse CancelTriggerOrder(bool bAdmin, string strConString, string strClientID, string strGroup, int intTriggerId)
        {
            // Only a pending trigger, status 1, of this client, or of anyone for an admin, moves
            // to 3; RETURNING gives one row per changed trigger.
            GenericResponse gResponse = SqlHelper.Execute(strConString, "UPDATE mftrigger SET nStatus = 3 WHERE nTriggerID = @p0 AND nStatus = 1 AND (@p1 OR (UserID = @p2 AND GroupID = @p3)) RETURNING nTriggerID", intTriggerId, bAdmin, strClientID, strGroup);
            // A statement that ran but changed nothing, such as one on a trigger already
            // cancelled, is reported as a failure.
            if (gResponse.ResponseStatus && gResponse.ResponseDataset.Tables[0].Rows.Count == 0)
            {
                gResponse.ResponseStatus = false;
                gResponse.Messages.Add("Trigger " + intTriggerId + " is not a pending trigger of this client.");
            }
            return gResponse;
        }
    }
}
