using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace UnitHoldings.Tests
{
    public class HoldingTests
    {
        private static string Label(PageSession objPage, string strId)
        {
            int intStart = objPage.Html.IndexOf(">", objPage.Html.IndexOf("id=\"" + strId + "\"")) + 1;
            return objPage.Html.Substring(intStart, objPage.Html.IndexOf("<", intStart) - intStart);
        }

        private static PageSession ViewHolding(string strFolio)
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, ClientSiteTests.INVESTOR);
            objPage.PostBack("grdUnitHoldings", "View$" + ClientSiteTests.Folios(objPage).IndexOf(strFolio));
            return objPage;
        }

        [Fact]
        public void ViewShowsTheHoldingsTransactionsAndValue()
        {
            PageSession objPage = ViewHolding("2002001");
            Assert.DoesNotContain("id=\"grdUnitHoldings\"", objPage.Html);
            Assert.Equal("Banyan Balanced Advantage Fund", Label(objPage, "lblSchemeNameVal"));
            Assert.Equal("Active", Label(objPage, "lblStatus"));
            Assert.Equal("28.7500 as on 11-Dec-2026", Label(objPage, "lblNAV"));
            Assert.DoesNotContain("id=\"divTransMode\"", objPage.Html);
            List<string[]> lstRows = objPage.Rows("grdUnitHoldingDetails");
            Assert.Equal(new[] { "Date", "Transaction", "Units", "Price", "Amount", "Folio No" }, lstRows[0]);
            Assert.Equal(new[] { "10-Jan-2025", "P", "140.0000", "14.0000", "1960.00", "2002001" }, lstRows[1]);
            Assert.Equal(new[] { "", "", "125.0000", "", "", "" }, lstRows[4]);
            Assert.Equal("3593.75", Label(objPage, "lblHoldings"));

            objPage = ViewHolding("1001003");
            Assert.Equal("Physical", Label(objPage, "lblTransModeVal"));
            Assert.Equal("1020.5000 as on 11-Dec-2026", Label(objPage, "lblNAV"));
            Assert.Equal("214305.00", Label(objPage, "lblHoldings"));
        }

        [Fact]
        public void DetailsPageTwoAndBack()
        {
            PageSession objPage = ViewHolding("1001001");
            Assert.Equal("SIP (Installment 1 of 12)", objPage.Rows("grdUnitHoldingDetails")[2][1]);
            // Every page shows the value of all the holding's units, not of the page's alone.
            Assert.Equal("13537.02", Label(objPage, "lblHoldings"));
            objPage.PostBack("grdUnitHoldingDetails", "Page$2");
            Assert.Equal("13537.02", Label(objPage, "lblHoldings"));
            Assert.Equal(new[] { "SIP (Installment 10 of 12)", "SIP (Installment 11 of 12)", "SIP (Installment 12 of 12)", "R", "" },
                         objPage.Rows("grdUnitHoldingDetails").Skip(1).Select(arrRow => arrRow[1]).ToArray());
            Assert.Equal("Aurora Bluechip Fund - Growth", Label(objPage, "lblSchemeNameVal"));

            objPage.Post("btnBackUH", "Back");
            Assert.DoesNotContain("id=\"grdUnitHoldingDetails\"", objPage.Html);
            Assert.Equal(10, ClientSiteTests.Folios(objPage).Count);
        }

        [Fact]
        public void DeleteRemovesOnlyAnOfflineHolding()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, "UserId=INV002&GroupId=G2&XPlazaGroupId=2&MFExchangeId=1&Status=1");
            Assert.Equal(new[] { "5001001", "5001002" }, ClientSiteTests.Folios(objPage));
            Assert.Contains("onclick=\"javascript:return confirm(&#39;Do you want to delete this holding?&#39;)\"", objPage.Html);

            objPage.PostBack("grdUnitHoldings", "DelHolding$0");
            Assert.Contains("alert('Only offline holdings can be deleted.')", objPage.Html);
            objPage.Get("frmUnitHoldings.aspx");
            Assert.Equal(new[] { "5001001", "5001002" }, ClientSiteTests.Folios(objPage));

            objPage.PostBack("grdUnitHoldings", "DelHolding$1");
            Assert.Contains("Folio 5001002 deleted successfully.", objPage.Html);
            Assert.Equal(new[] { "5001001" }, ClientSiteTests.Folios(objPage));
        }

        [Fact]
        public void SchemeLinkOpensTheSchemeView()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, ClientSiteTests.INVESTOR);
            Assert.Contains("function PopUpVS(strUrl, strSessionId) {", objPage.Html);
            Assert.Contains("window.open(strUrl, 'VS' + strSessionId", objPage.Html);
            objPage.Get("MF/frmViewScheme.aspx?SC=CED01&EC=2");
            Assert.Contains("<td>Cedar Gilt Fund</td>", objPage.Html);
            Assert.Contains("<td>33.1000</td>", objPage.Html);
            Assert.Contains("<td>BSE</td>", objPage.Html);
        }

        [Fact]
        public void TransactionButtonsHandTheHoldingToOrderEntry()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, ClientSiteTests.INVESTOR);
            Assert.Contains("<script type=\"text/javascript\" src=\"/stubs/OrderEntry.js\">", objPage.Html);
            Assert.Contains("src=\"Images/btn_buy_enabled.jpg\" onclick=\"javascript:return PopulateScripInOE(&#39;UH&#39;,&#39;INV001&#39;,&#39;G1&#39;,&#39;AUR01&#39;,&#39;Aurora Bluechip Fund - Growth&#39;,&#39;AUR&#39;,&#39;P&#39;,&#39;1&#39;,&#39;1&#39;,&#39;P&#39;,&#39;1001001&#39;", objPage.Html);
            Assert.Contains("src=\"Images/btn_sell.jpg\" onclick=\"javascript:return false;\"", objPage.Html);
            Assert.Contains("function PopulateScripInOE(", objPage.Get("stubs/OrderEntry.js"));
        }
    }
}
