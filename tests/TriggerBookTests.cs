using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

public class TriggerBookTests
{
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    private string strPage;

    public TriggerBookTests()
    {
        // Sorted by name, so the file names fix the load order.
        foreach (string strFile in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../db"), "*.sql").OrderBy(strName => strName))
        {
            // ON_ERROR_STOP makes psql exit non-zero at the first failing statement, which the
            // assert below turns into a failed test.
            ProcessStartInfo psiLoad = new ProcessStartInfo("psql", "-h 127.0.0.1 -U triggerbook -d triggerbook -q -v ON_ERROR_STOP=1 -f " + strFile) { RedirectStandardError = true };
            psiLoad.Environment["PGPASSWORD"] = "triggerbook";
            using (Process prcLoad = Process.Start(psiLoad))
            {
                prcLoad.WaitForExit();
                Assert.Equal(0, prcLoad.ExitCode);
            }
        }
    }

    private void SignIn(string strUserId)
    {
        // HttpClient follows the redirect, so strPage is this user's first rendering of the
        // trigger book; a refused sign-in answers 403 and GetStringAsync throws.
        strPage = client.GetStringAsync("SignIn.axd?UserId=" + strUserId).Result;
    }

    private static string Attribute(string strTag, string strName)
    {
        // The leading whitespace stops "value" matching inside another attribute name; the result
        // is null when the attribute is absent, and entities are decoded.
        Match mtValue = Regex.Match(strTag, "\\s" + strName + "=\"([^\"]*)\"");
        return mtValue.Success ? WebUtility.HtmlDecode(mtValue.Groups[1].Value) : null;
    }

    private List<(string strValue, string strText, bool bSelected)> Options(string strSelect)
    {
        string strList = Regex.Match(strPage, "<select name=\"" + Regex.Escape(strSelect) + "\".*?</select>", RegexOptions.Singleline).Value;
        return Regex.Matches(strList, "<option[^>]*>([^<]*)</option>").Select(mtOption => (Attribute(mtOption.Value, "value"), mtOption.Groups[1].Value, mtOption.Value.Contains("selected"))).ToList();
    }

    private string Selected(string strSelect)
    {
        // As a browser does, a list with nothing selected submits its first option.
        return Options(strSelect).Where(objOption => objOption.bSelected).Select(objOption => objOption.strValue).DefaultIfEmpty(Options(strSelect).First().strValue).First();
    }

    private void PostBack(params string[] strFields)
    {
        Dictionary<string, string> dictForm = new Dictionary<string, string>();
        // Carries back __VIEWSTATE and the other hidden and text fields, only where type is the
        // tag's first attribute; a missing value is sent as empty.
        foreach (Match mtInput in Regex.Matches(strPage, "<input type=\"(hidden|text)\"[^>]*>"))
        {
            dictForm[Attribute(mtInput.Value, "name")] = Attribute(mtInput.Value, "value") ?? "";
        }
        foreach (Match mtSelect in Regex.Matches(strPage, "<select name=\"([^\"]+)\""))
        {
            dictForm[mtSelect.Groups[1].Value] = Selected(mtSelect.Groups[1].Value);
        }
        // Overrides come as name, value pairs; PostBack("btnSubmit", "Submit") adds the button so
        // the server sees its click.
        for (int intIndex = 0; intIndex < strFields.Length; intIndex += 2)
        {
            dictForm[strFields[intIndex]] = strFields[intIndex + 1];
        }
        HttpResponseMessage hrmPage = client.PostAsync("frmMFTriggerBook.aspx", new FormUrlEncodedContent(dictForm)).Result;
        strPage = hrmPage.Content.ReadAsStringAsync().Result;
    }

    private List<string[]> Rows()
    {
        // Data rows are the ones with titled cells; each cell comes back as raw inner HTML.
        return strPage.Split("<tr>").Where(strRow => strRow.Contains("<td title=")).Select(strRow => Regex.Matches(strRow, "<td[^>]*>(.*?)</td>").Select(mtCell => mtCell.Groups[1].Value).ToArray()).ToList();
    }

    [Fact]
    public void ClientSeesOwnTriggersNewestFirst()
    {
        SignIn("C1001");
        List<string[]> lstRows = Rows();
        Assert.Equal(new[] { "HDFC Index Fund - Nifty 50 Plan", "HDFC Balanced Advantage Fund", "ICICI Value Discovery Fund", "HDFC Mid-Cap Opportunities Fund", "ICICI Bluechip Fund - Growth" }, lstRows.Select(strCells => strCells[5]));
        Assert.All(lstRows, strCells => Assert.Equal("C1001", strCells[3]));
        Assert.Contains("<td title=\"HDFC Mutual Fund\">HDFC MF</td>", strPage);
        Assert.Equal(new[] { "180.1250", "21800.00" }, new[] { lstRows[0][11], lstRows[1][11] });
        Assert.Equal(new[] { true, false, false, true, true }, lstRows.Select(strCells => strCells[0].Contains("$chk\"")));
        Assert.Contains(">Edit<", lstRows[0][2]);
        // Pulls the quoted JavaScript arguments out of the Edit link and unescapes them, so a
        // value with a backslash and a quote must survive intact.
        string[] strArgs = Regex.Matches(Attribute(lstRows[0][2], "onclick"), "'((?:[^'\\\\]|\\\\.)*)'").Select(mtArg => Regex.Unescape(mtArg.Groups[1].Value)).ToArray();
        Assert.Equal(new[] { "C1001", "F1001\\O'NEIL", "NAV" }, new[] { strArgs[1], strArgs[10], strArgs[14] });
        Assert.Contains(">Re-Initiate<", lstRows[1][1]);
        Assert.Contains("frmHistoryTriggerBook.aspx?TrigId=5\">History<", lstRows[1][2]);
        Assert.Equal(new[] { "&nbsp;", "&nbsp;" }, new[] { lstRows[3][1], lstRows[3][2] });
        Assert.Contains(">Edit<", lstRows[4][2]);
        Assert.Contains("id=\"btnCancelOrders\"", strPage);
        Assert.Contains("<th scope=\"col\">Fund House</th>", strPage);
        Assert.Equal(new[] { "All", "NSE" }, Options("ddlExchange").Select(objOption => objOption.strText));
        Assert.Equal(new[] { "All", "HDFC Mutual Fund", "ICICI Prudential Mutual Fund", "SBI Mutual Fund" }, Options("ddlAMCName").Select(objOption => objOption.strText));
    }

    [Fact]
    public void SubmitNarrowsByEachFilter()
    {
        SignIn("C1001");
        string strFirstPage = strPage;
        // Field, posted value, cell to check, value every row must show there and row count;
        // status 1 leaves four rows, all showing Pending.
        var arrFilters = new (string strField, string strValue, int intCell, string strExpected, int intCount)[]
        {
            ("ddlStatus", "1", 10, "Pending", 4), ("ddlTransaction", "R", 7, "R", 2), ("txtSchemeName", "bluechip", 5, "ICICI Bluechip Fund - Growth", 1),
            ("ddlExchange", "1", 3, "C1001", 5), ("ddlTriggerType", "INDEX", 9, "INDEX", 3), ("ddlAMCName", "ICI", 6, "ICICI Prudential MF", 2)
        };
        foreach (var objFilter in arrFilters)
        {
            // Starting each post from the first page keeps filters from stacking.
            strPage = strFirstPage;
            PostBack("btnSubmit", "Submit", objFilter.strField, objFilter.strValue);
            Assert.Equal(objFilter.intCount, Rows().Count);
            Assert.All(Rows(), strCells => Assert.Equal(objFilter.strExpected, strCells[objFilter.intCell]));
        }
        Assert.Contains("<div id=\"divFilter2\" style=\"display:none;\">", strPage);
        PostBack("btnSubmit", "Submit", "hdFilter", "0");
        // Posting hdFilter as 0 makes the page render the second filter block shown.
        Assert.DoesNotContain("<div id=\"divFilter2\" style=\"display:none;\">", strPage);
    }

    [Fact]
    public void ExchangeChangeListsItsFundHouses()
    {
        SignIn("C2002");
        // Naming the list in __EVENTTARGET stands in for its auto postback; exchange 8 offers only
        // HDF and SBI after the 0 for All.
        PostBack("__EVENTTARGET", "ddlExchange", "ddlExchange", "8");
        Assert.Equal(new[] { "0", "HDF", "SBI" }, Options("ddlAMCName").Select(objOption => objOption.strValue));
    }

    [Fact]
    public void SecondPageShowsTheRest()
    {
        SignIn("C1001");
        // Page$2 is the GridView paging argument; the sixth trigger falls on page two.
        PostBack("__EVENTTARGET", "grdOrderBook", "__EVENTARGUMENT", "Page$2");
        Assert.Equal(new[] { "HDFC Top 100 Fund - Growth" }, Rows().Select(strCells => strCells[5]));
    }

    [Fact]
    public void CancelTickedPendingTriggers()
    {
        SignIn("C1001");
        string strFirstPage = strPage;
        // ctl02 is the first data row's tick box, the header row being ctl01.
        PostBack("grdOrderBook$ctl02$chk", "on", "btnCancelOrders", "Cancel Selected");
        string[] strCells = Rows()[0];
        Assert.Equal(new[] { "HDFC Index Fund - Nifty 50 Plan", "Cancelled", "" }, new[] { strCells[5], strCells[10], strCells[0] });
        Assert.Contains(">Re-Initiate<", strCells[1]);
        Assert.Contains(">History<", strCells[2]);
        Assert.Contains("alert('Selected transactions cancelled successfully.')", strPage);
        List<string[]> lstBefore = Rows();
        PostBack("btnCancelOrders", "Cancel Selected");
        // With nothing ticked, the rows are unchanged.
        Assert.Equal(lstBefore, Rows());
        Assert.Contains("alert('Select the transactions to cancel.')", strPage);
        // Reposting the old page ticks a row no longer pending, so one cancel fails.
        strPage = strFirstPage;
        PostBack("grdOrderBook$ctl02$chk", "on", "btnCancelOrders", "Cancel Selected");
        Assert.Contains("alert('1 of the selected transactions could not be cancelled.')", strPage);
    }

    [Fact]
    public void ClearResetsFiltersAndHidesTheList()
    {
        SignIn("C1001");
        // hdFilter 0 keeps the second filter block in play, so all six filters apply together.
        PostBack("btnSubmit", "Submit", "ddlStatus", "1", "ddlTransaction", "P", "ddlTriggerType", "NAV", "ddlAMCName", "HDF", "ddlExchange", "1", "txtSchemeName", "HDFC", "hdFilter", "0");
        Assert.Equal(2, Rows().Count);
        PostBack("btnClear", "Clear");
        Assert.DoesNotContain("id=\"grdOrderBook\"", strPage);
        Assert.All(new[] { "ddlStatus", "ddlTransaction", "ddlTriggerType", "ddlAMCName", "ddlExchange" }, strSelect => Assert.Equal("0", Selected(strSelect)));
        Assert.Matches("<input type=\"text\" name=\"txtSchemeName\" id=\"txtSchemeName\" />", strPage);
        Assert.Contains("<div id=\"divFilter2\" style=\"display:none;\">", strPage);
        Assert.Matches("id=\"hdFilter\" name=\"hdFilter\" value=\"1\"", strPage);
    }

    [Fact]
    public void AdministratorSearchesAndCancelsForClients()
    {
        SignIn("ADMIN");
        Assert.Equal(new[] { "", "G1", "G2", "HO" }, Options("ClientIdSearchUC$ddlGroupId").Select(objOption => objOption.strValue));
        Assert.Equal(new[] { "C2002", "C2002", "C1001", "C1001", "C1001" }, Rows().Select(strCells => strCells[3]));
        PostBack("btnSubmit", "Submit", "ClientIdSearchUC$txtClientId", "C2002");
        Assert.Equal(new[] { "C2002", "C2002" }, Rows().Select(strCells => strCells[3]));
        Assert.Equal("G2", Selected("ClientIdSearchUC$ddlGroupId"));
        // ctl03 is the second data row.
        PostBack("grdOrderBook$ctl03$chk", "on", "btnCancelOrders", "Cancel Selected");
        Assert.Equal(new[] { "Cancelled", "Cancelled" }, Rows().Select(strCells => strCells[10]));
        // Client C2002 with group G1 fails validation, so no grid is drawn.
        PostBack("btnSubmit", "Submit", "ClientIdSearchUC$ddlGroupId", "G1");
        Assert.Contains("alert('The client id is not valid for the selected group.')", strPage);
        Assert.DoesNotContain("id=\"grdOrderBook\"", strPage);
    }

    [Fact]
    public void ClientWithNoExchangeHasNoExchangeSection()
    {
        SignIn("C3003");
        Assert.DoesNotContain("id=\"divMode\"", strPage);
        Assert.Matches("id=\"hdExchangeAllowed\" name=\"hdExchangeAllowed\" value=\"1\"", strPage);
    }
}
