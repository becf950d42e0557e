/*
 * Shows a message as a browser alert once the page loads, escaped with JavaScriptStringEncode so
 * quotes and line breaks stay inside the script string.
 */
using System;
using System.Web;
using System.Web.UI;

namespace LORVETRO
{
    public class BasePage : Page
    {
        public void ShowCustomizedErrorMessage(string strMessage, Page pgPage, Type typPage)
        {
            pgPage.ClientScript.RegisterStartupScript(typPage, "CustomizedErrorMessage", "alert('" + HttpUtility.JavaScriptStringEncode(strMessage) + "');", true);
        }
    }
}
