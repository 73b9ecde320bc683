/*
 * Checks the client site's unit holdings page as investor INV001 of G1 with exchanges 1, 2 and 3.
 * It covers the filter lists, the grid's columns, values and formatting, the transaction buttons
 * per row and exchange, and the empty state for an investor with no holdings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace UnitHoldings.Tests
{
    public class ClientSiteTests
    {
        /// <summary>
        /// Status 1 and no ACL key, so the signed-in investor holds no rights.
        /// </summary>
        public const string INVESTOR = "UserId=INV001&GroupId=G1&XPlazaGroupId=1&MFExchangeId=1,2,3&Status=1";

        // The Folio No column of the grid's data rows.
        public static List<string> Folios(PageSession objPage)
        {
            List<string[]> lstRows = objPage.Rows();
            // A page without grid rows gives an empty list.
            if (lstRows.Count == 0)
            {
                return new List<string>();
            }
            // Finds the Folio No header by name, then keeps the non-empty cells of that column
            // from the data rows.
            int intFolio = Array.IndexOf(lstRows[0], "Folio No");
            return lstRows.Skip(1).Select(arrRow => arrRow[intFolio]).Where(strFolio => strFolio != "").ToList();
        }

        [Fact]
        public void InvestorSeesOwnHoldingsFormatted()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, INVESTOR);
            // Only the plaza group's AMCs are listed, some AMCs must be absent, and the exchange
            // list starts with All selected.
            Assert.Contains("<option value=\"BAN\">Banyan Mutual Fund</option>", objPage.Html);
            Assert.DoesNotContain("Delta Mutual Fund", objPage.Html);
            Assert.DoesNotContain("Evergreen", objPage.Html);
            Assert.Contains("<option selected=\"selected\" value=\"0\">All</option><option value=\"1\">RTA</option><option value=\"5\">Exchange</option>", objPage.Html);
            Assert.Contains("<option value=\"OFFLINE\">OFFLINE</option>", objPage.Html);
            Assert.Contains("<option value=\"3\">Brown</option>", objPage.Html);

            List<string[]> lstRows = objPage.Rows();
            // Twelve rows including the header, with nineteen columns in this order.
            Assert.Equal(12, lstRows.Count);
            Assert.Equal(new[] { "View", "Del", "Transact", "Scheme Name", "AMC", "Exchange", "Trans Mode", "Folio No", "Folio Type",
                                 "Units", "NAV", "NAV Date", "Invested Amount", "Current Value", "Unrealised Gain/Loss",
                                 "Realised Gain/Loss", "Total Gain/Loss", "Risk", "Status" }, lstRows[0]);
            // The amounts follow the current-value formula: 300 × 45.1234 = 13,537.02, less
            // 12,370.00 gives 1,167.02, plus 1,250.00 gives 2,417.02.
            Assert.Equal(new[] { "{View}", "", "", "{Aurora Bluechip Fund - Growth}", "Aurora MF", "RTA", "Web", "1001001", "ONLINE",
                                 "300.0000", "45.1234", "11-Dec-2026   21:30:00", "12,370.00", "13,537.02", "1,167.02", "1,250.00",
                                 "2,417.02", "High", "Active" }, lstRows[1]);
            // A demat folio shows in its beneficiary-id/folio form, and another client's folio
            // must not appear.
            Assert.Contains("IN30012345678901/D2001", Folios(objPage));
            Assert.DoesNotContain("4001001", Folios(objPage));
            // Row 11, column 12 (Invested Amount) holds 40,420.00.
            Assert.Equal("40,420.00", lstRows[11][12]);
            // The short AMC name is the text and the full name the title; a negative amount keeps
            // its minus sign in class tcR, and a risk cell carries its colour.
            Assert.Contains("title=\"Aurora Mutual Fund\" class=\"txtLf\">Aurora MF<", objPage.Html);
            Assert.Contains("class=\"tcR\">-836.00<", objPage.Html);
            Assert.Contains("style=\"background-color:#C65911;color:Black;\">High<", objPage.Html);
            // The view link passes scheme code and exchange as SC and EC.
            Assert.Contains("PopUpVS(&#39;../MF/frmViewScheme.aspx?SC=AUR01&amp;EC=1&#39;", objPage.Html);
            Assert.Contains("id=\"imgExcel\"", objPage.Html);
            Assert.Contains("id=\"imgPrint\"", objPage.Html);
        }

        [Fact]
        public void TransactionButtonsFollowTheRowAndExchange()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, INVESTOR);
            // Exchange 1 with direct transfer: no SIP; exchange 2: all of them; exchange 3 (AUR03): none.
            Assert.Contains("src=\"Images/btn_SIP.gif\" onclick=\"javascript:return false;\" /><br /><input type=\"image\" name=\"grdUnitHoldings$ctl02$ctl06\" src=\"Images/btn_SWP_enabled.gif\"", objPage.Html);
            // The SIP call for an exchange 2 row passes the scheme code, scheme name, AMC code,
            // SIP and the exchange.
            Assert.Contains("&#39;AUR02&#39;,&#39;Aurora Liquid Fund - Growth&#39;,&#39;AUR&#39;,&#39;SIP&#39;,&#39;2&#39;", objPage.Html);
            Assert.DoesNotContain("&#39;AUR03&#39;", objPage.Html);
            // Exactly five enabled buy buttons appear across the rows.
            Assert.Equal(5, objPage.Html.Split(new[] { "btn_buy_enabled.jpg" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void InvestorWithoutHoldingsGetsEmptyList()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, "UserId=INV003&GroupId=G1&XPlazaGroupId=1&MFExchangeId=1,2,3&Status=1");
            // With no holdings, the page shows the empty text and neither the Excel nor the print
            // icon.
            Assert.Contains("No holdings found.", objPage.Html);
            Assert.DoesNotContain("id=\"imgExcel\"", objPage.Html);
            Assert.DoesNotContain("id=\"imgPrint\"", objPage.Html);
        }
    }
}
