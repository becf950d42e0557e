/*
 * Provides a client id box and a group list for the trigger book search. BindGroupId fills the
 * list from the users table. ValidateClientId checks a client id against the chosen group and
 * selects the client's group when it matches. Both log a failed query and leave the list as it
 * was.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using LORVETRO.GenericBL;

namespace UserControls
{
    public class ClientIdSearchUC : UserControl
    {
        protected TextBox txtClientId;
        protected DropDownList ddlGroupId;

        public string ClientId
        {
            get { return txtClientId.Text; }
        }

        public string GroupId
        {
            get { return ddlGroupId.SelectedValue; }
        }

        public DropDownList GroupIdControl
        {
            get { return ddlGroupId; }
        }

        public void BindGroupId()
        {
            GenericResponse gResponse = SqlHelper.Execute(SessionManager.GetLoggedinUser.UserInfo.MFConString, "SELECT DISTINCT GroupId FROM users ORDER BY GroupId");
            if (!gResponse.ResponseStatus)
            {
                ErrorLog.WriteLog("ClientIdSearchUC.ascx", "BindGroupId", gResponse.Messages[0]);
                return;
            }
            ddlGroupId.DataSource = gResponse.ResponseDataset.Tables[0];
            ddlGroupId.DataBind();
            // Inserted after DataBind, which clears the items, so the blank entry that stands for
            // no group survives.
            ddlGroupId.Items.Insert(0, new ListItem(String.Empty, String.Empty));
        }

        public bool ValidateClientId(string strClientId, string strGroupId)
        {
            // An empty group matches the client in any group, because @p1 = '' skips the group
            // test.
            GenericResponse gResponse = SqlHelper.Execute(SessionManager.GetLoggedinUser.UserInfo.MFConString, "SELECT GroupId FROM users WHERE UserId = @p0 AND (@p1 = '' OR GroupId = @p1)", strClientId, strGroupId);
            if (!gResponse.ResponseStatus)
            {
                ErrorLog.WriteLog("ClientIdSearchUC.ascx", "ValidateClientId", gResponse.Messages[0]);
                return false;
            }
            DataTable dtClient = gResponse.ResponseDataset.Tables[0];
            if (dtClient.Rows.Count == 0)
            {
                return false;
            }
            // Takes the first matching row's group, which must already be in the list filled by
            // BindGroupId, or setting SelectedValue throws.
            ddlGroupId.SelectedValue = Convert.ToString(dtClient.Rows[0]["GroupId"]);
            return true;
        }

        public void ClearFields()
        {
            txtClientId.Text = String.Empty;
            ddlGroupId.ClearSelection();
        }
    }
}
