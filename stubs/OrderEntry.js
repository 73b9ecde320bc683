// Stand-in for the larger site's order entry window, which places orders with the exchanges and RTAs.
// It shows what a Unit Holdings transaction button handed it and places nothing.
function PopulateScripInOE(strSource, strClientId, strGroupId, strSchemeCode, strSchemeName, strAMCCode,
                           strTransactionType, strExchangeCode, strQuantityType, strAllocationMode, strFolioNo) {
    var strText = 'Order entry (stand-in, nothing is placed)\n' +
                  'Transaction: ' + strTransactionType + '\n' +
                  'Scheme: ' + strSchemeName + ' (' + strSchemeCode + ')\n' +
                  'AMC: ' + strAMCCode + '\n' +
                  'Folio: ' + strFolioNo + '\n' +
                  'Client: ' + strClientId + ' / ' + strGroupId + '\n' +
                  'Exchange: ' + strExchangeCode + ', allocation mode: ' + strAllocationMode + ', from: ' + strSource +
                  ', quantity type: ' + strQuantityType;
    var divOE = document.getElementById('divOrderEntryStub');
    if (!divOE) {
        divOE = document.createElement('pre');
        divOE.id = 'divOrderEntryStub';
        document.body.appendChild(divOE);
    }
    divOE.textContent = strText;
    alert(strText);
    return false;
}
