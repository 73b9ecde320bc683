/*
 * Checks the admin site's unit holdings page through PageSession, signed in as dealer DLR01 of
 * group ADMIN with varying rights. It covers the group and exchange lists, paging across clients,
 * searching one client of a group, refusing a client outside that group, which rights bring the
 * delete and buy controls, and the view of one holding.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace UnitHoldings.Tests
{
    public class AdminSiteTests
    {
        /// <summary>
        /// Ends at ACL= so that each test appends its own rights; no MFExchangeId is passed.
        /// </summary>
        private const string DEALER = "UserId=DLR01&GroupId=ADMIN&XPlazaGroupId=1&Status=1&ACL=";

        private static PageSession SearchClient(string strClientId, string strGroupId)
        {
            PageSession objPage = new PageSession(PageSession.AdminSite, DEALER + "29,36");
            // Sends the client id, the group and the Go button in one form post.
            objPage.Post("ClientIdSearchUC$txtClientId", strClientId, "ClientIdSearchUC$ddlGroupId", strGroupId, "btnGo", "Go");
            return objPage;
        }

        [Fact]
        public void DealerSeesEveryClientOfTheGroup()
        {
            PageSession objPage = new PageSession(PageSession.AdminSite, DEALER + "29,36");
            // G1 comes first and selected, focus goes to the group list, and the exchange list
            // offers RTA and Exchange with no All.
            Assert.Contains("<option selected=\"selected\" value=\"G1\">G1</option><option value=\"G2\">G2</option>", objPage.Html);
            Assert.Contains("WebForm_AutoFocus('ClientIdSearchUC_ddlGroupId')", objPage.Html);
            Assert.Contains("<option value=\"1\">RTA</option><option value=\"5\">Exchange</option>", objPage.Html);
            List<string[]> lstRows = objPage.Rows();
            // Columns 3 and 4 hold the client id in its client-group form and the group id; the
            // eleven rows include the header.
            Assert.Equal(new[] { "Client Id", "Group Id" }, lstRows[0].Skip(3).Take(2).ToArray());
            Assert.Equal(new[] { "INV001-G1", "G1" }, lstRows[1].Skip(3).Take(2).ToArray());
            Assert.Equal(11, lstRows.Count);

            objPage.PostBack("grdUnitHoldings", "Page$2");
            // Page 2 still mixes clients, since the dealer sees the whole group.
            Assert.Equal(new[] { "INV001-G1", "INV001-G1", "INV004-G1", "INV004-G1" }, objPage.Rows().Skip(1).Select(arrRow => arrRow[3]).ToArray());
        }

        [Fact]
        public void SearchedClientGetsOwnHoldingsWithTotals()
        {
            PageSession objPage = SearchClient("INV004", "G1");
            // Only INV004's folios are listed, and row 3, column 14 holds 13,010.00.
            Assert.Equal(new[] { "4001001", "4003001" }, ClientSiteTests.Folios(objPage));
            Assert.Equal("INV004-G1", objPage.Rows()[1][3]);
            Assert.Equal("13,010.00", objPage.Rows()[3][14]);
            // INV004 is blocked from buying (client status 9).
            Assert.DoesNotContain("PopulateScripInOE(&#39;UH&#39;", objPage.Html);

            objPage.Post("btnClear", "Clear");
            // After Clear, the client id box renders with no value attribute.
            Assert.Contains("name=\"ClientIdSearchUC$txtClientId\" id=\"ClientIdSearchUC_txtClientId\" />", objPage.Html);
        }

        [Fact]
        public void UnknownClientOfTheGroupIsRefused()
        {
            PageSession objPage = SearchClient("INV002", "G1");
            // INV002 has no row in G1, so the page raises an alert and renders no grid.
            Assert.Contains("alert('The Client Id is not valid for the selected group.')", objPage.Html);
            Assert.DoesNotContain("id=\"grdUnitHoldings\"", objPage.Html);
        }

        [Fact]
        public void RightsDecideDeleteAndBuy()
        {
            PageSession objPage = new PageSession(PageSession.AdminSite, DEALER + "29,36");
            // With both rights, the delete link and the buy button both show; with only 29 the buy
            // button stays without the delete link, and with only 36 the reverse holds.
            Assert.Contains("DelHolding$5", objPage.Html);
            Assert.Contains("btn_buy_enabled.jpg", objPage.Html);

            objPage = new PageSession(PageSession.AdminSite, DEALER + "29");
            Assert.DoesNotContain("DelHolding$", objPage.Html);
            Assert.Contains("btn_buy_enabled.jpg", objPage.Html);
            // A delete posted without the right deletes nothing either.
            objPage.PostBack("grdUnitHoldings", "DelHolding$5");
            // Folio 2002001 must still be listed after the forced delete postback.
            Assert.Contains("2002001", ClientSiteTests.Folios(objPage));

            objPage = new PageSession(PageSession.AdminSite, DEALER + "36");
            Assert.DoesNotContain("btn_buy", objPage.Html);
            Assert.Contains("DelHolding$5", objPage.Html);
        }

        [Fact]
        public void ViewShowsTheClientOfTheHolding()
        {
            PageSession objPage = SearchClient("INV004", "G1");
            // View$0 opens the first row's holding; the labels show the client in combined form,
            // the group and the scheme name.
            objPage.PostBack("grdUnitHoldings", "View$0");
            Assert.Contains("<span id=\"lblClientId\">INV004-G1</span><div id=\"divGroupIdText\">Group Id</div><span id=\"lblGroupId\">G1</span>", objPage.Html);
            Assert.Contains("<span id=\"lblSchemeNameVal\">Aurora Bluechip Fund - Growth</span>", objPage.Html);
        }
    }
}
