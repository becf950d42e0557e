public partial class MF_frmMFTriggerBook
{
    protected global::System.Web.UI.WebControls.HiddenField hdFilter;
    protected global::System.Web.UI.WebControls.HiddenField hdAdminUser;
    protected global::System.Web.UI.WebControls.HiddenField hdExchangeAllowed;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divClientId;
    protected global::UserControls.ClientIdSearchUC ClientIdSearchUC;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMode;
    protected global::System.Web.UI.WebControls.DropDownList ddlExchange;
    protected global::System.Web.UI.WebControls.DropDownList ddlAMCName;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFilter2;
    protected global::System.Web.UI.WebControls.DropDownList ddlTransaction;
    protected global::System.Web.UI.WebControls.DropDownList ddlTriggerType;
    protected global::System.Web.UI.WebControls.TextBox txtSchemeName;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.WebControls.Button btnClear;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.GridView grdOrderBook;
    protected global::System.Web.UI.WebControls.Button btnCancelOrders;
}
