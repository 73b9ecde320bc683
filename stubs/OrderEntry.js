// Stand-in for the larger site's order entry window, which places orders with the exchanges and RTAs.
// It shows what a Unit Holdings transaction button handed it and places nothing.
function PopulateScripInOE(strSource, strClientId, strGroupId, strSchemeCode, strSchemeName, strAMCCode,
                           strTransactionType, strExchangeCode, strQuantityType, strAllocationMode, strFolioNo) {
    alert('Order entry (stand-in, nothing is placed)\n' +
          'Transaction: ' + strTransactionType + '\n' +
          'Scheme: ' + strSchemeName + ' (' + strSchemeCode + ')\n' +
          'AMC: ' + strAMCCode + '\n' +
          'Folio: ' + strFolioNo + '\n' +
          'Client: ' + strClientId + ' / ' + strGroupId + '\n' +
          'Exchange: ' + strExchangeCode + ', allocation mode: ' + strAllocationMode +
          ', quantity type: ' + strQuantityType + ', from: ' + strSource);
    return false;
}
