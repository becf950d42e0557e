// Stand-in for the larger application's scrip window: it only shows which window was asked for
// and the values it was handed.
function PopulateScripInTB(strSource, strUserId, strGroupId, strSchemeCode, strSchemeName, strAMCCode, strBuySell, strExchangeCode, strWindow) {
    var arrWindows = ['Add Trigger', 'Modify Trigger'];
    alert(arrWindows[strWindow] + ' window\n' + Array.prototype.join.call(arguments, ', '));
    return false;
}
