/*
 * Lists a user's mutual-fund trigger orders in a paged grid, filtered by status, transaction type,
 * scheme name, exchange, trigger type and AMC, and lets the user cancel the pending ones they
 * tick. On first load the exchange list is filled, then the AMC list for the selected exchange,
 * then the grid. BindTriggerBook is the one load path, used by first load, submit, paging and
 * after cancelling. Admin users can enter another client's id in the search control; with it blank
 * they query with their own id and an admin flag. grdOrderBook_RowDataBound formats each row and
 * adds Re-Initiate, Edit or History links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using LORVETRO;
using LORVETRO.GenericBL;
using LORVETRO.MutualFundBL;
using UserControls;

public partial class MF_frmMFTriggerBook : LORVETRO.BasePage
{
    /// <summary>
    /// Grid column positions used by the row handlers: the selection checkbox sits in column 0, the
    /// Re-Initiate link goes into column 1 and the Edit or History link into column 2.
    /// </summary>
    private static int VAL_CHKBOX_INDEX = 0;
    private static int VAL_VIEWLNK_INDEX = 1;
    private static int VAL_EDITLNK_INDEX = 2;
    /// <summary>
    /// Column whose AMC name is shortened for display, with the full name kept as the tooltip.
    /// </summary>
    private static int VAL_AMCNAME_INDEX = 6;
    /// <summary>
    /// Protected, so the .aspx markup, which derives from this class, can read it.
    /// </summary>
    protected string strGroupIdText = AdminConfigManager.GROUPID_TEXT;
    /// <summary>
    /// Row count of the last successful load, set in BindTriggerBook.
    /// </summary>
    private int intGrdRowCount;

    /// <summary>
    /// Runs setup only on the first request. Later postbacks rely on the controls' own restored
    /// state and the event handlers below.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!IsPostBack)
            {
                // hdFilter "1" keeps the second filter panel hidden. The submit and paging
                // handlers read it back on each postback to hide or show that panel again.
                hdFilter.Value = "1";
                if (GenericConfigManager.IsAdminUser)
                {
                    divClientId.Visible = true;
                    ClientIdSearchUC.BindGroupId();
                }
                else
                {
                    // Tells client-side script that the user is not an admin.
                    hdAdminUser.Value = "false";
                }
                divFilter2.Style.Add("display", "none");
                // The order matters: the exchange list must be bound before its selected value
                // feeds the AMC list, and both before the grid reads them as filters.
                SetFocus();
                BindExchangeList();
                BindDropDownLists(Convert.ToInt32(ddlExchange.SelectedValue));
                BindTriggerBook(0, false);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMFTriggerBook.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Fills ddlExchange with the exchanges this user may use and puts an "All" item with value 0
    /// at the top. Admins pass an empty exchange code. Other users pass their own exchange id, and
    /// whether that set allows a mode decides if divMode is shown.
    /// </summary>
    private void BindExchangeList()
    {
        try
        {
            DataTable dtExchangeList = new DataTable();
            String strExchangeCode = String.Empty;
           
            if (GenericConfigManager.IsAdminUser==true)
            {
                dtExchangeList = MFManager.GetAllowedExchange(CacheManager.GetMFMasterFromCache(1, "MFExchangeMaster"), strExchangeCode, GenericConfigManager.IsAdminUser);
                // hdExchangeAllowed is "1" only for a non-admin whose exchanges do not allow a
                // mode; in every other case it is "0".
                hdExchangeAllowed.Value = "0";
            }
            else
            {
                strExchangeCode = SessionManager.GetLoggedinUser.UserMFExchangeId;
                dtExchangeList = MFManager.GetAllowedExchange(CacheManager.GetMFMasterFromCache(1, "MFExchangeMaster"), strExchangeCode, GenericConfigManager.IsAdminUser);

                if (MFManager.IsExchangeModeAllowed(dtExchangeList.Copy()) == false)
                {
                    divMode.Visible = false;
                    hdExchangeAllowed.Value = "1";
                }
                else
                {
                    divMode.Visible = true;
                    hdExchangeAllowed.Value = "0";
                }
            }

            // Clearing the selection before binding means no earlier choice carries over. With
            // nothing selected, a DropDownList reports its first item, so after the insert below
            // the list reads "All", value 0.
            ddlExchange.SelectedIndex = -1;
            ddlExchange.DataSource = dtExchangeList;
            ddlExchange.DataTextField = "sExchangeName";
            ddlExchange.DataValueField = "nExchangeCode";
            ddlExchange.DataBind();

            ListItem lstItem = new ListItem();
            lstItem.Value = "0";
            lstItem.Text = "All";
            ddlExchange.Items.Insert(0, lstItem);
           
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMFTriggerBook.aspx", "BindExchangeList", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Only admins see the client search control, so only they get focus placed on its group id
    /// box.
    /// </summary>
    private void SetFocus()
    {
        if (!GenericConfigManager.IsAdminUser)
        {
            return;
        }
        this.ClientIdSearchUC.GroupIdControl.Focus();
    }

    /// <summary>
    /// Changing exchange rebuilds only the AMC list; the grid keeps its data until the user
    /// submits.
    /// </summary>
    protected void ddlExchange_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            BindDropDownLists(Convert.ToInt32(ddlExchange.SelectedValue));
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMFTriggerBook.aspx", "ddlExchange_SelectedIndexChanged", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Rebuilds ddlAMCName for the given exchange code, where 0 is the "All" item. If the lookup
    /// fails, the first message is logged and a null source is bound, which leaves just the "All"
    /// item.
    /// </summary>
    private void BindDropDownLists(int intSelExchange)
    {
        try
        {
            

            GenericResponse gResponse = MFManager.GetMastersList(SessionManager.GetLoggedinUser.UserInfo.MFConString, SessionManager.GetLoggedinUser.XPlazaGroupId, intSelExchange);
            DataTable dtFunds=null;
            if (gResponse.ResponseStatus)
            {
                dtFunds = gResponse.ResponseDataset.Tables[0];
            }
            else
            {
                ErrorLog.WriteLog("frmMFTriggerBook.aspx", "BindDropDownLists", gResponse.Messages[0].ToString());
            }
            
           

            ddlAMCName.SelectedIndex = -1;
            ddlAMCName.DataSource = dtFunds;
            ddlAMCName.DataTextField = "sAMCName";
            ddlAMCName.DataValueField = "sAMCCode";
            ddlAMCName.DataBind();
           
            ListItem lstItem = new ListItem();
            lstItem.Value = "0";
            lstItem.Text = "All";
            ddlAMCName.Items.Insert(0, lstItem);

           
            
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMFTriggerBook.aspx", "BindDropDownLists", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Reloads from the first page with the current filters, then reapplies the panel display from
    /// hdFilter. A value other than "1" or "0" leaves the style as it was.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            BindTriggerBook(0, false);
            if (hdFilter.Value == "1")
            {
                divFilter2.Style.Add("display", "none");
            }
            else if (hdFilter.Value == "0")
            {
                divFilter2.Style.Add("display", "");
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMFTriggerBook.aspx", "btnSubmit_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Resolves whose orders to show, reads every filter control and binds the returned table to
    /// the grid at the given page. The second argument is not read here. A failed client-id check
    /// or lookup hides the grid.
    /// </summary>
    private void BindTriggerBook(int intpageindex, bool bCreateGrid)
    {
        try
        {
          
            grdOrderBook.PageIndex = intpageindex;

            lblMessage.Text = "";
            string strClientID = String.Empty;
            string strGroup = String.Empty;
            bool bAdmin = false;

            if (GenericConfigManager.IsAdminUser)
            {
                // An admin with a blank client id is treated as querying for themselves, and only
                // in that case is bAdmin true. For example, if an admin enters nothing, their own
                // user and group ids go out with bAdmin = true.
                if (ClientIdSearchUC.ClientId.Trim().Length == 0)
                {
                    bAdmin = true;
                    strClientID = SessionManager.GetLoggedinUser.UserId;
                    strGroup = SessionManager.GetLoggedinUser.GroupId;
                }
                else
                {
                    strClientID = ClientIdSearchUC.ClientId.Trim();
                    strGroup = ClientIdSearchUC.GroupId.Trim();
                    // An id entered by an admin is checked against the group first. On failure, a
                    // message is shown under code WA287 and the grid is hidden without querying.
                    if (!ClientIdSearchUC.ValidateClientId(strClientID, strGroup))
                    {
                        ShowCustomizedErrorMessage(MsgManager.GetMsgCodeValue("WA287"), this.Page, this.GetType());
                        this.grdOrderBook.Visible = false;
                        return;
                    }
                    // The group is read again from the search control after validation, so the
                    // value passed on is whatever the control holds at that point.
                    strGroup = ClientIdSearchUC.GroupId.Trim();
                }
            }
            else
            {
                strClientID = SessionManager.GetLoggedinUser.UserId;
                strGroup = SessionManager.GetLoggedinUser.GroupId;
            }

            // Status and exchange must be numeric values; a non-numeric value throws, and the
            // catch below logs it, leaving the grid as it was.
            int nStatus = Convert.ToInt32(ddlStatus.SelectedValue);
            string strBuySell = ddlTransaction.SelectedValue;
            string strScripName = txtSchemeName.Text;
            int nExchangeCode = Convert.ToInt32(ddlExchange.SelectedValue);
            string strTriggerType = ddlTriggerType.SelectedValue;
            string strAMCCode = ddlAMCName.SelectedValue;
			DataTable dtTrigBook = null;

            GenericResponse gResponse = MFManager.GetTriggerOrders(SessionManager.GetLoggedinUser.UserInfo.MFConString,strClientID, strGroup, nStatus, strBuySell, strScripName, nExchangeCode, strTriggerType, strAMCCode, bAdmin);
            if (gResponse.ResponseStatus)
            {
	            dtTrigBook = gResponse.ResponseDataset.Tables[0];
	            intGrdRowCount = gResponse.ResponseDataset.Tables[0].Rows.Count;

	            // Cancel is offered only when at least one order came back.
	            if (intGrdRowCount > 0)
	            {
	                this.btnCancelOrders.Visible = true;
	            }
	            else
	            {
	                this.btnCancelOrders.Visible = false;
	            }
	            grdOrderBook.PageIndex = intpageindex;
	            grdOrderBook.DataSource = dtTrigBook;
	            grdOrderBook.DataBind();
	            grdOrderBook.Visible = true;
            }
            else
            {
                lblMessage.Text = "Trigger orders could not be loaded.";
                this.btnCancelOrders.Visible = false;
                this.grdOrderBook.Visible = false;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMFTriggerBook.aspx", "btnSubmit_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Reapplies the filter panel display before rebinding, because the data is fetched again with
    /// the current filter controls for the requested page.
    /// </summary>
    protected void grdOrderBook_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            if (hdFilter.Value == "1")
            {
                divFilter2.Style.Add("display", "none");
            }
            else if (hdFilter.Value == "0")
            {
                divFilter2.Style.Add("display", "");
            }

            BindTriggerBook(e.NewPageIndex, false);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMFTriggerBook.aspx", "grdRedeemTrig_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// The header row gets a select-all checkbox handler and localized column titles. Each data row
    /// gets number formatting, a checkbox only when it can be cancelled, and action links built
    /// from the row's own fields.
    /// </summary>
    protected void grdOrderBook_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                CheckBox headerCheckBox = (CheckBox)e.Row.Cells[VAL_CHKBOX_INDEX].FindControl("chkSelectAll");
                headerCheckBox.Attributes.Add("onclick", "javascript:return SelectRejectOrders(this);");

                // Starts at 1 because column 0 holds the checkbox, not a text title.
                for (int j = 1; j < e.Row.Cells.Count; j++)
                {
                    string strHeaderText = ResourceManager.GetCultureSpecificNames(e.Row.Cells[j].Text);
                    e.Row.Cells[j].Text = strHeaderText;
                }
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView dr = (DataRowView)e.Row.DataItem;

                string scheme_code = Convert.ToString(dr["nSchemeCode"]);
                string scripName = Convert.ToString(dr["Scheme_Name"]);
                string strAMC = Convert.ToString(dr["sAMCCode"]);
                string strExchangeCode = Convert.ToString(dr["nExchangeCode"]);
                string UserID = Convert.ToString(dr["UserID"]);
                string GroupID = Convert.ToString(dr["GroupID"]);
                string BuySell = Convert.ToString(dr["sTransactionType"]);
                int nTriggerID = Convert.ToInt32(dr["nTriggerID"]);
                int nstatus = Convert.ToInt32(dr["nstatus"]);
                double nAmount = Convert.ToDouble(dr["nAmount"]);
                string sTransactionMode = Convert.ToString(dr["sTransactionMode"]);
                string sFolioNo = Convert.ToString(dr["sClientAccountNo"]);
                string TriggerType = Convert.ToString(dr["sTriggerType"]);
                int nMarketSegment = Convert.ToInt32(dr["nMarketSegmentId"]);
                // Single quotes in the scheme name become backticks. Every text value in the
                // PopulateScripInTB call below is JavaScript-encoded, so none can end its
                // single-quoted argument early.
                string strscripName = scripName.Replace('\'', '`');               

                string strAMCName = e.Row.Cells[VAL_AMCNAME_INDEX].Text;
                e.Row.Cells[VAL_AMCNAME_INDEX].Text = MFCommonMethods.ConvertToShortAMCName(strAMCName);
                e.Row.Cells[VAL_AMCNAME_INDEX].ToolTip = strAMCName;

                // Column 11 shows the trigger value. INDEX triggers get two decimals and the
                // others four, so "123.456789" shows as "123.46" for INDEX and "123.4568"
                // otherwise.
                if (TriggerType == "INDEX")
                {
                    e.Row.Cells[11].Text = Convert.ToDouble(e.Row.Cells[11].Text).ToString("0.00");

                }
                else
                {
                    e.Row.Cells[11].Text = Convert.ToDouble(e.Row.Cells[11].Text).ToString("0.0000");
                }

                CheckBox chkSelect = (CheckBox)e.Row.Cells[VAL_CHKBOX_INDEX].FindControl("chk");

                chkSelect.Attributes.Add("onclick", "javascript:return MarkRejectAll(this);");

                // Only status 1 rows keep a visible checkbox, so btnCancelOrders_Click can find
                // only those rows checked.
                if (nstatus != 1)
                {
                    e.Row.Cells[VAL_CHKBOX_INDEX].FindControl("chk").Visible = false;
                }

                // && binds tighter than ||, so this reads: NSE enabled, segment 1 and INDEX; or
                // BSE enabled, segment 8 and INDEX; or any NAV trigger, whatever the exchange
                // settings.
                if (MFConfigManager.MF_EXCHNSE == "ON" && nMarketSegment == 1 && TriggerType == "INDEX" || (MFConfigManager.MF_EXCHBSE == "ON" && nMarketSegment == 8 && TriggerType == "INDEX" || TriggerType =="NAV"))
                {
                    if (nstatus != 1)
                    {
                        // Rows not in status 1 get a Re-Initiate link. It calls PopulateScripInTB
                        // with the AddTrigger window code and the row's details, with an empty
                        // value in the twelfth argument.
                        HyperLink hlnkReInitiate = new HyperLink();
                        hlnkReInitiate.Text = "Re-Initiate";
                        // nAmount and nTriggerID are numbers and are written in without encoding.
                        hlnkReInitiate.Attributes.Add("onclick", "javascript:return PopulateScripInTB('TRIGBOOK','" + HttpUtility.JavaScriptStringEncode(UserID) + "','" + HttpUtility.JavaScriptStringEncode(GroupID) + "','" + HttpUtility.JavaScriptStringEncode(scheme_code) + "','" + HttpUtility.JavaScriptStringEncode(strscripName) + "','" + HttpUtility.JavaScriptStringEncode(strAMC) + "','" + HttpUtility.JavaScriptStringEncode(BuySell) + "','" + HttpUtility.JavaScriptStringEncode(strExchangeCode) + "','" + ((int)ScripWindow.AddTrigger).ToString() + "'" + ",'" + HttpUtility.JavaScriptStringEncode(sTransactionMode) + "'," + "'" + HttpUtility.JavaScriptStringEncode(sFolioNo) + "'" + ",'" + String.Empty + "'" + ",'" + nAmount + "'" + ",'" + nTriggerID + "'" + ",'" + HttpUtility.JavaScriptStringEncode(TriggerType) + "'" + ");");
                        hlnkReInitiate.NavigateUrl = "#";
                        hlnkReInitiate.CssClass = "lnkTxt";
                        e.Row.Cells[VAL_VIEWLNK_INDEX].Controls.Add(hlnkReInitiate);
                    }
                }

                // Status 1 rows of an eligible type get Edit, which passes ModifyTrigger and the
                // same arguments as Re-Initiate. Every other row gets a History link to the
                // trigger history page for its id, whatever its type.
                if (nstatus == 1)
                {
                    if (MFConfigManager.MF_EXCHNSE == "ON" && nMarketSegment == 1 && TriggerType == "INDEX" || (MFConfigManager.MF_EXCHBSE == "ON" && nMarketSegment == 8 && TriggerType == "INDEX" || TriggerType == "NAV"))
                    {
                        HyperLink hlnkEdit = new HyperLink();
                        hlnkEdit.Text = "Edit";
                        hlnkEdit.Attributes.Add("onclick", "javascript:return PopulateScripInTB('TRIGBOOK','" + HttpUtility.JavaScriptStringEncode(UserID) + "','" + HttpUtility.JavaScriptStringEncode(GroupID) + "','" + HttpUtility.JavaScriptStringEncode(scheme_code) + "','" + HttpUtility.JavaScriptStringEncode(strscripName) + "','" + HttpUtility.JavaScriptStringEncode(strAMC) + "','" + HttpUtility.JavaScriptStringEncode(BuySell) + "','" + HttpUtility.JavaScriptStringEncode(strExchangeCode) + "','" + ((int)ScripWindow.ModifyTrigger).ToString() + "'" + ",'" + HttpUtility.JavaScriptStringEncode(sTransactionMode) + "'," + "'" + HttpUtility.JavaScriptStringEncode(sFolioNo) + "'" + ",'" + String.Empty + "'" + ",'" + nAmount + "'" + ",'" + nTriggerID + "'" + ",'" + HttpUtility.JavaScriptStringEncode(TriggerType) + "'" + ");");
                        hlnkEdit.NavigateUrl = "#";
                        hlnkEdit.CssClass = "lnkTxt";
                        e.Row.Cells[VAL_EDITLNK_INDEX].Controls.Add(hlnkEdit);
                    }
                }
                else
                {
                    HyperLink hlnkTriggerHistory = new HyperLink();
                    hlnkTriggerHistory.Text = "History";
                    hlnkTriggerHistory.CssClass = "lnkTxt";
                    string strURL = "../MF/frmHistoryTriggerBook.aspx?TrigId=" + nTriggerID;
                    hlnkTriggerHistory.NavigateUrl = strURL;
                    e.Row.Cells[VAL_EDITLNK_INDEX].Controls.Add(hlnkTriggerHistory);
                    
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMFTriggerBook.aspx", "grdOrderBook_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Cancels each ticked trigger on the current grid page for the client resolved the same way as
    /// in BindTriggerBook. It then reloads page 0 and shows one summary message. A failed client-id
    /// check returns before anything is cancelled.
    /// </summary>
    protected void btnCancelOrders_Click(object sender, EventArgs e)
    {
        try
        {
            int intTriggerId;
            string strClientID = String.Empty;
            string strGroup = String.Empty;
            bool bAdmin = false;

            if (GenericConfigManager.IsAdminUser)
            {
                if (ClientIdSearchUC.ClientId.Trim().Length == 0)
                {
                    bAdmin = true;
                    strClientID = SessionManager.GetLoggedinUser.UserId;
                    strGroup = SessionManager.GetLoggedinUser.GroupId;
                }
                else
                {
                    strClientID = ClientIdSearchUC.ClientId.Trim();
                    strGroup = ClientIdSearchUC.GroupId.Trim();
                    if (!ClientIdSearchUC.ValidateClientId(strClientID, strGroup))
                    {
                        ShowCustomizedErrorMessage(MsgManager.GetMsgCodeValue("WA287"), this.Page, this.GetType());
                        return;
                    }
                    strGroup = ClientIdSearchUC.GroupId.Trim();
                }
            }
            else
            {
                strClientID = SessionManager.GetLoggedinUser.UserId;
                strGroup = SessionManager.GetLoggedinUser.GroupId;
            }

            // The loop uses the same index into Rows and DataKeys, which requires the trigger id
            // to be the grid's first data key.
            int nRows = grdOrderBook.Rows.Count;
            int intChecked = 0;
            int intFailed = 0;

            // Walks only the rows of the current grid page, so a selection survives only on the
            // page being shown. Each checked row is cancelled one by one; if one throws, the rows
            // after it are skipped, and the message and rebind below do not run.
            for (int nIndex = 0; nIndex < nRows; nIndex++)
            {
                CheckBox cb = (CheckBox)grdOrderBook.Rows[nIndex].Cells[VAL_CHKBOX_INDEX].FindControl("chk");

                if (cb.Checked)
                {
                    intChecked++;
                    DataKey dkTrigger = grdOrderBook.DataKeys[nIndex];
                    intTriggerId = Convert.ToInt32(dkTrigger.Values[0]);

                    GenericResponse gResponse = MFManager.CancelTriggerOrder(bAdmin, SessionManager.GetLoggedinUser.UserInfo.MFConString, strClientID, strGroup, intTriggerId);
                    if (!gResponse.ResponseStatus)
                    {
                        intFailed++;
                    }
                }
            }
            // The reload comes before the message, so the grid already reflects the cancellations
            // when the message appears.
            BindTriggerBook(0, false);
            // For example, if 3 rows were ticked and 1 cancel call failed, the message reads "1 of
            // the selected transactions could not be cancelled."
            if (intChecked == 0)
            {
                ShowCustomizedErrorMessage("Select the transactions to cancel.", this.Page, this.GetType());
            }
            else if (intFailed > 0)
            {
                ShowCustomizedErrorMessage(intFailed + " of the selected transactions could not be cancelled.", this.Page, this.GetType());
            }
            else
            {
                ShowCustomizedErrorMessage("Selected transactions cancelled successfully.", this.Page, this.GetType());
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmMFTriggerBook.aspx", "btnRejectOrders_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
	
    protected void grdOrderBook_RowCommand(Object sender, GridViewCommandEventArgs e)
    {
       
    }
    /// <summary>
    /// Resets every filter and hides the grid without reloading it. The exchange list is rebuilt
    /// first so the AMC list is bound for its "All" value 0.
    /// </summary>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        grdOrderBook.Visible = false;
        ClientIdSearchUC.ClearFields();
        ddlStatus.SelectedIndex = 0;
        txtSchemeName.Text = "";
        BindExchangeList();
        BindDropDownLists(Convert.ToInt32(ddlExchange.SelectedValue));
        ddlTriggerType.SelectedIndex = 0;
        ddlTransaction.SelectedIndex = 0;        
        // Selects "All" explicitly after the rebuild, matching the AMC list that was just bound
        // for exchange 0.
        ddlExchange.SelectedIndex = 0;
        divFilter2.Style.Add("display", "none");
        // Puts the filter panel back to the hidden state that Page_Load starts with.
        hdFilter.Value = "1";
    }
}
