using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace UnitHoldings.Tests
{
    public class HoldingsListTests
    {
        private const string INVESTOR = ClientSiteTests.INVESTOR;

        [Fact]
        public void GoNarrowsByEveryFilter()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, INVESTOR);
            Func<string[], List<string>> fnGo = arrChanges =>
            {
                objPage.Get("frmUnitHoldings.aspx");
                if (arrChanges[0] == "ddlExchange")
                {
                    objPage.PostBack("ddlExchange", "", "ddlExchange", arrChanges[1]);
                }
                objPage.Post(arrChanges.Concat(new[] { "btnGo", "Go" }).ToArray());
                return ClientSiteTests.Folios(objPage);
            };
            Assert.Equal(new[] { "2002001", "2002003", "2002002", "2002004" }, fnGo(new[] { "ddlFundName", "BAN" }));
            Assert.Equal(7, fnGo(new[] { "ddlExchange", "1" }).Count);
            Assert.Equal(new[] { "1001003", "IN30012345678901/D2001", "1001004" }, fnGo(new[] { "ddlExchange", "5", "ddlFundName", "AUR" }));
            Assert.Equal(new[] { "IN30012345678901/D2001", "IN30098765432109/3003002" }, fnGo(new[] { "ddlTransMode", "D" }));
            Assert.Equal(new[] { "2002001", "2002003", "2002002" }, fnGo(new[] { "ddlFolioType", "OFFLINE" }));
            Assert.Equal(new[] { "IN30012345678901/D2001" }, fnGo(new[] { "txtFolioNo", "IN30012345678901/D2001" }));
            Assert.Equal(new[] { "3003001", "IN30098765432109/3003002" }, fnGo(new[] { "txtSchemeName", "gilt" }));
            Assert.Equal(new[] { "1001002", "2002002" }, fnGo(new[] { "ddlView", "0" }));
            Assert.Equal(new[] { "1001003", "IN30012345678901/D2001" }, fnGo(new[] { "ddlColorCodeAll", "1" }));

            Assert.Empty(fnGo(new[] { "txtSchemeName", "gilt", "ddlFolioType", "OFFLINE" }));
            Assert.Contains("No holdings found.", objPage.Html);
            Assert.DoesNotContain("id=\"imgExcel\"", objPage.Html);
        }

        [Fact]
        public void ExchangeChangeRebindsTransModeAndFunds()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, INVESTOR);
            objPage.PostBack("ddlExchange", "", "ddlExchange", "1");
            Assert.Contains("<option selected=\"selected\" value=\"A\">All</option><option value=\"P\">Web</option></select>", objPage.Html);
            Assert.Contains("<option value=\"BAN\">Banyan Mutual Fund</option>", objPage.Html);

            objPage.PostBack("ddlExchange", "", "ddlExchange", "5");
            Assert.Contains("<option selected=\"selected\" value=\"A\">All</option><option value=\"D\">Demat</option><option value=\"E\">Physical</option></select>", objPage.Html);
            Assert.DoesNotContain("<option value=\"BAN\">", objPage.Html);
            Assert.Contains("<option value=\"CED\">Cedar Mutual Fund</option>", objPage.Html);
        }

        [Fact]
        public void ClearAndBackHideTheList()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, INVESTOR);
            objPage.Post("ddlFolioType", "OFFLINE", "txtSchemeName", "gilt", "ddlView", "1", "btnGo", "Go");
            objPage.Post("btnClear", "Clear");
            Assert.DoesNotContain("id=\"grdUnitHoldings\"", objPage.Html);
            Assert.Contains("<option selected=\"selected\" value=\"0\">All</option><option value=\"ONLINE\">", objPage.Html);
            Assert.Contains("<option selected=\"selected\" value=\"-1\">All</option>", objPage.Html);
            Assert.Contains("name=\"txtSchemeName\" id=\"txtSchemeName\" />", objPage.Html);

            objPage.Post("btnGo", "Go");
            Assert.Equal(10, ClientSiteTests.Folios(objPage).Count);
            objPage.Post("btnBack", "Back");
            Assert.DoesNotContain("id=\"grdUnitHoldings\"", objPage.Html);
            Assert.DoesNotContain("id=\"btnBack\"", objPage.Html);
            Assert.DoesNotContain("id=\"imgExcel\"", objPage.Html);
        }

        [Fact]
        public void SecondPageShowsTheRest()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, INVESTOR);
            objPage.PostBack("grdUnitHoldings", "Page$2");
            List<string[]> lstRows = objPage.Rows();
            Assert.Equal(new[] { "IN30098765432109/3003002", "3003003" }, ClientSiteTests.Folios(objPage));
            Assert.Equal(new[] { "{View}", "", "", "{Cedar New Horizon Fund}", "Cedar MF", "RTA", "Web", "3003003", "ONLINE",
                                 "170.0000", "", "11-Dec-2026   21:30:00", "2,890.00", "2,890.00", "0.00", "0.00", "0.00",
                                 "High", "Active" }, lstRows[2]);
        }

        [Fact]
        public void ExcelDownloadsEveryFilteredHolding()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, INVESTOR);
            objPage.Post("ddlFolioType", "ONLINE", "btnGo", "Go");
            string strExcel = objPage.Post("imgExcel.x", "3", "imgExcel.y", "3");
            Assert.Equal("attachment; filename=UnitHoldings_" + DateTime.Now.ToString("ddMMMyyyy") + ".xls",
                         string.Join(";", objPage.Response.Content.Headers.GetValues("content-disposition")));
            Assert.Equal("application/excel", objPage.Response.Content.Headers.ContentType.MediaType);
            Assert.StartsWith("<style> .txtLf { mso-number-format:\\@; }", strExcel);
            Assert.Equal(9, strExcel.Split(new[] { ">ONLINE<" }, StringSplitOptions.None).Length - 1);
            Assert.DoesNotContain("OFFLINE", strExcel);
            Assert.DoesNotContain(">View<", strExcel);
            Assert.DoesNotContain("Transact", strExcel);
            Assert.DoesNotContain(">AUR01<", strExcel);

            objPage.Get("frmUnitHoldings.aspx");
            Assert.Equal(10, ClientSiteTests.Folios(objPage).Count);
        }

        [Fact]
        public void PrintIsDoneByTheBrowser()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, INVESTOR);
            Assert.Contains("onclick=\"return PrintUnitHoldings();\"", objPage.Html);
            Assert.Contains("document.getElementById('grdUnitHoldings').outerHTML", objPage.Html);
        }

        [Fact]
        public void ExchangeRightsAndInactiveInvestor()
        {
            PageSession objPage = new PageSession(PageSession.ClientSite, "UserId=INV002&GroupId=G2&XPlazaGroupId=2&MFExchangeId=1&Status=1");
            Assert.DoesNotContain("id=\"trMode\"", objPage.Html);
            Assert.DoesNotContain("Trans Mode", objPage.Rows()[0]);
            Assert.DoesNotContain("Exchange", objPage.Rows()[0]);
            Assert.Contains("5001001", ClientSiteTests.Folios(objPage));

            objPage = new PageSession(PageSession.ClientSite, INVESTOR.Replace("Status=1", "Status=0"));
            Assert.Equal(10, ClientSiteTests.Folios(objPage).Count);
            Assert.DoesNotContain("btn_buy", objPage.Html);
        }
    }
}
