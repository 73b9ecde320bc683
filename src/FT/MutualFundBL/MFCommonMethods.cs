/*
 * Formats mutual fund values for display and for SQL text: it doubles apostrophes, splits and
 * joins demat folio numbers, shortens AMC names and turns codes into labels.
 */
namespace FT.MutualFundBL
{
    public static class MFCommonMethods
    {
        private const string NSDL_SEPARATOR = "/";

        public static string ReplaceApostrophe(string strValue)
        {
            // a'b becomes a''b for a SQL literal; GetUnitHolding turns it back before binding it
            // as a parameter.
            return strValue.Replace("'", "''");
        }

        // A demat folio is shown as "<NSDL beneficiary id>/<folio no>" (CombineNSDLBeneficiaryId);
        // this takes the folio no back out of what the user typed.
        public static string DeriveNSDLBeneficiaryId(string strFolioNo)
        {
            string strTrimmed = strFolioNo.Trim();
            // With no separator, LastIndexOf gives -1 and so the whole trimmed text comes back;
            // "AB12/F7" gives "F7".
            return strTrimmed.Substring(strTrimmed.LastIndexOf(NSDL_SEPARATOR) + 1);
        }

        public static string CombineNSDLBeneficiaryId(string strNSDLBeneficiaryId, string strRTAHolderCode, string strFolioNo)
        {
            // Blank means null, empty, or the &nbsp; that an empty HTML cell holds; then the folio
            // stands alone, otherwise "AB12" and "F7" give "AB12/F7".
            if (IsBlankCell(strNSDLBeneficiaryId))
            {
                return strFolioNo;
            }
            return strNSDLBeneficiaryId + NSDL_SEPARATOR + strFolioNo;
        }

        public static string ConvertToShortAMCName(string strAMCName)
        {
            // Case-sensitive, and it replaces every occurrence.
            return strAMCName.Replace(" Mutual Fund", " MF");
        }

        public static string GetAllocationModeText(string strAllocationMode)
        {
            switch (strAllocationMode)
            {
                case "D":
                    return "Demat";
                case "P":
                    return "Web";
                case "E":
                    return "Physical";
                // Codes other than D, P and E come back unchanged.
                default:
                    return strAllocationMode;
            }
        }

        public static string GetInstallments(string strTransactionType, string strInstallmentNo, string strTotalInstallments)
        {
            if (IsBlankCell(strInstallmentNo))
            {
                return strTransactionType;
            }
            // E.g. SIP, 3 and 12 give "SIP (Installment 3 of 12)"; a blank installment number
            // gives the type alone.
            return strTransactionType + " (Installment " + strInstallmentNo + " of " + strTotalInstallments + ")";
        }

        private static bool IsBlankCell(string strText)
        {
            return string.IsNullOrEmpty(strText) || strText == "&nbsp;";
        }
    }
}
