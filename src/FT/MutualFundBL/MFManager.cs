/*
 * Builds and runs the parameterised PostgreSQL queries of the unit holdings screens: AMC lists,
 * the holdings grid with its column settings, a holding's transactions, scheme details, and
 * deletion of offline folios. Shared SQL fragments (the exchange filter, the holding joins and the
 * holding key) are concatenated into the queries, and their @ names must match the
 * NpgsqlParameters passed with them. Reads go through DBManager.GetResponse, so a database error
 * comes back as ResponseStatus false; DeleteFolioDetails builds that response itself around
 * ExecuteNonQuery.
 */
using System;
using System.Data;
using FT.GenericBL;
using Npgsql;

namespace FT.MutualFundBL
{
    public static class MFManager
    {
        /// <summary>
        /// Display settings of one grid column; its fields match the name, CSS, width and tooltip
        /// columns that GetUnitHolding's third result set reads from MFColumnMaster.
        /// </summary>
        public class ColumnTemplate
        {
            public string DisplayName = string.Empty;
            public string DataCSSClass = string.Empty;
            public string HeaderCSSClass = string.Empty;
            public string FooterCSSClass = string.Empty;
            public int ColumnWidth = 0;
            public string ToolTipText = string.Empty;
        }

        // 0 = every exchange; 5 = the exchanges 2 and 3 together (ddlExchange's "Exchange").
        private const string EXCHANGE_CLAUSE =
            "(@Exchange = 0 OR s.nExchangeCode = @Exchange OR (@Exchange = 5 AND s.nExchangeCode IN (2, 3)))";

        /// <summary>
        /// Inner joins drop a holding whose scheme, AMC, exchange or client row is missing, and the
        /// client must match on both id and group. The colour join is LEFT, so schemes without a
        /// colour code still list, with a null description.
        /// </summary>
        private const string HOLDING_JOINS =
            " FROM MFUnitHoldings h" +
            " JOIN MFSchemeMaster s ON s.sSchemeCode = h.sSchemeCode" +
            " JOIN MFAMCMaster a ON a.sAMCCode = s.sAMCCode" +
            " JOIN MFExchangeMaster e ON e.nExchangeCode = s.nExchangeCode" +
            " JOIN MFClientMaster c ON c.sClientId = h.sClientId AND c.sGroupId = h.sGroupId" +
            " LEFT JOIN MFColorCode cc ON cc.nColorCodeId = s.nColorCodeId";

        /// <summary>
        /// A holding is keyed by client, group, scheme, AMC and folio number; the clause starts
        /// with WHERE, so callers add conditions with AND, and GetHoldingKeyParameters supplies its
        /// @ names.
        /// </summary>
        private const string HOLDING_KEY_CLAUSE =
            " WHERE h.sClientId = @ClientId AND h.sGroupId = @GroupId AND h.sSchemeCode = @SchemeCode" +
            " AND s.sAMCCode = @AMCCode AND h.sFolioNo = @FolioNo";

        /// <summary>
        /// Active (nStatus 1) AMCs of the plaza group, by name. The id is converted before the
        /// query runs, so non-numeric text throws FormatException outside GetResponse's catch; null
        /// converts to 0.
        /// </summary>
        public static GenericResponse GetActiveAMCList(string strConString, string strXPlazaGroupId)
        {
            return DBManager.GetResponse(strConString,
                "SELECT sAMCName, sAMCCode FROM MFAMCMaster WHERE nXPlazaGroupId = @XPlazaGroupId AND nStatus = 1 ORDER BY sAMCName",
                new NpgsqlParameter("XPlazaGroupId", Convert.ToInt32(strXPlazaGroupId)));
        }

        /// <summary>
        /// Joined through the schemes, an AMC would repeat once per scheme, hence DISTINCT. Only
        /// AMCs with a scheme on the chosen exchange are listed: 5 keeps those on exchange 2 or 3,
        /// and 0 keeps all.
        /// </summary>
        public static GenericResponse GetMastersList(string strConString, string strXPlazaGroupId, int intExchange)
        {
            return DBManager.GetResponse(strConString,
                "SELECT DISTINCT a.sAMCName, a.sAMCCode FROM MFAMCMaster a JOIN MFSchemeMaster s ON s.sAMCCode = a.sAMCCode" +
                " WHERE a.nXPlazaGroupId = @XPlazaGroupId AND a.nStatus = 1 AND " + EXCHANGE_CLAUSE + " ORDER BY a.sAMCName",
                new NpgsqlParameter("XPlazaGroupId", Convert.ToInt32(strXPlazaGroupId)),
                new NpgsqlParameter("Exchange", intExchange));
        }

        public static DataTable GetAllowedExchange(DataTable dtExchangeMaster, string strExchangeIds, bool bIsAdmin)
        {
            // Clone copies only the columns, so the result starts empty and ImportRow adds each
            // allowed row with its values.
            DataTable dtAllowed = dtExchangeMaster.Clone();
            // Wrapping in commas makes the match exact: "1, 12" becomes ",1,12,", which contains
            // ",12," but not ",2,". An empty list matches nothing unless bIsAdmin is true.
            string strIds = "," + strExchangeIds.Replace(" ", "") + ",";
            foreach (DataRow dr in dtExchangeMaster.Rows)
            {
                if (bIsAdmin || strIds.Contains("," + dr["nExchangeCode"] + ","))
                {
                    dtAllowed.ImportRow(dr);
                }
            }
            return dtAllowed;
        }

        public static bool IsExchangeModeAllowed(DataTable dtExchange)
        {
            // True when some active row (nStatus 1) has an exchange code other than 1; an empty
            // table gives false.
            return dtExchange.Select("nExchangeCode <> 1 AND nStatus = 1").Length > 0;
        }

        /// <summary>
        /// Each filter has a match-all value: AMC code '0', folio type 'All', folio number and
        /// scheme name '', trans mode 'A', view -1 and colour 0. The scheme name matches any
        /// case-insensitive substring. h.sGroupId must equal strGrpForClause in every case;
        /// bIsToBringAdminRecords lifts only the own-client condition. strView must be numeric
        /// text, because its conversion runs before GetResponse and so outside its catch.
        /// </summary>
        public static GenericResponse GetUnitHolding(string strUserId, string strGroupId, string strAMCCode, int intExchange,
                                                     string strFolioType, string strFolioNo, string strSchemeName,
                                                     string strGrpForClause, string strConString, bool bIsToBringAdminRecords,
                                                     string strTransMode, string strView, int intColorCodeId)
        {
            // Current value falls back to the invested amount when the NAV is negative, otherwise
            // units × NAV to 2 places: 300 units at 45.1234 give 13537.02; less 12370 invested
            // gives 1167.02 unrealised, and adding 1250 realised gives 2417.02 in total.
            string strCurrentValue = "CASE WHEN s.nNAV < 0 THEN h.nInvestedAmount ELSE ROUND(h.nUnits * s.nNAV, 2) END";
            // Three result sets come back: the holdings rows under numeric aliases, ordered by
            // client, scheme name and folio; every nColId of MFColumnMaster in nSeq order; and the
            // settings of the allowed columns in the same order.
            string strQuery =
                "SELECT h.nHoldingId AS \"201\", s.nExchangeCode AS \"202\", h.sSchemeCode AS \"203\", s.sAMCCode AS \"204\"," +
                " '' AS \"207\", h.sClientId AS \"210\", h.sGroupId AS \"211\", e.sExchangeName AS \"212\"," +
                " s.sSchemeName AS \"213\", a.sAMCName AS \"214\", h.sTransactionMode AS \"217\", h.sRTAHolderCode AS \"218\"," +
                " h.sFolioNo AS \"219\", h.sFolioType AS \"220\", h.nInvestedAmount AS \"224\", h.nUnits AS \"225\"," +
                " " + strCurrentValue + " AS \"227\"," +
                " " + strCurrentValue + " - h.nInvestedAmount AS \"228\", h.nRealisedGain AS \"229\"," +
                " " + strCurrentValue + " - h.nInvestedAmount + h.nRealisedGain AS \"230\", h.nStatus AS \"231\"," +
                " h.nBuyAllowed AS \"232\", h.nRedeemAllowed AS \"233\", h.nSIPAllowed AS \"234\", h.nSWPAllowed AS \"235\"," +
                " h.nSTPAllowed AS \"236\", h.nSwitchAllowed AS \"237\", s.nNAV AS \"431\", h.sNSDLBeneficiaryId AS \"432\"," +
                " s.dtNAVDate AS \"434\", cc.sColorDescription AS \"438\"," +
                " c.nStatus AS \"100001\", c.nTransactionAllowed AS \"100002\"" +
                HOLDING_JOINS +
                " WHERE h.sGroupId = @GrpForClause" +
                " AND (@AdminRecords OR (h.sClientId = @UserId AND h.sGroupId = @GroupId))" +
                " AND (@AMCCode = '0' OR s.sAMCCode = @AMCCode) AND " + EXCHANGE_CLAUSE +
                " AND (@FolioType = 'All' OR h.sFolioType = @FolioType)" +
                " AND (@FolioNo = '' OR h.sFolioNo = @FolioNo)" +
                " AND (@SchemeName = '' OR s.sSchemeName ILIKE '%' || @SchemeName || '%')" +
                " AND (@TransMode = 'A' OR h.sTransactionMode = @TransMode)" +
                " AND (@View = -1 OR h.nStatus = @View)" +
                " AND (@ColorCodeId = 0 OR s.nColorCodeId = @ColorCodeId)" +
                " ORDER BY h.sClientId, s.sSchemeName, h.sFolioNo;" +
                "SELECT nColId FROM MFColumnMaster ORDER BY nSeq;" +
                "SELECT nColId, sDisplayName, sDataCSSClass, sHeaderCSSClass, sFooterCSSClass, nWidth, sToolTipText" +
                " FROM MFColumnMaster WHERE bAllowed ORDER BY nSeq";
            // The folio no and scheme name come with their apostrophes doubled (ReplaceApostrophe); as
            // parameters they are matched as typed.
            return DBManager.GetResponse(strConString, strQuery,
                new NpgsqlParameter("UserId", strUserId),
                new NpgsqlParameter("GroupId", strGroupId),
                new NpgsqlParameter("AMCCode", strAMCCode),
                new NpgsqlParameter("Exchange", intExchange),
                new NpgsqlParameter("FolioType", strFolioType),
                new NpgsqlParameter("FolioNo", strFolioNo.Replace("''", "'")),
                new NpgsqlParameter("SchemeName", strSchemeName.Replace("''", "'")),
                new NpgsqlParameter("GrpForClause", strGrpForClause),
                new NpgsqlParameter("AdminRecords", bIsToBringAdminRecords),
                new NpgsqlParameter("TransMode", strTransMode),
                new NpgsqlParameter("View", Convert.ToInt32(strView)),
                new NpgsqlParameter("ColorCodeId", intColorCodeId));
        }

        public static GenericResponse GetUserUnitHoldingsDetails(string strClientId, string strGroupId, string strSchemeCode,
                                                                 string strAMCCode, string strFolioNo, string strConString)
        {
            // Two result sets: the holding's transactions by date and then id, under display-ready
            // headers, with NAV as text (null when negative) and the NAV date as DD-Mon-YYYY; then
            // the holding's transaction mode and status. Both statements bind the same key
            // parameters.
            string strQuery =
                "SELECT s.sSchemeName AS \"Scheme Name\", t.nTransId AS \"Trans Id\", t.dtTransDate AS \"Date\"," +
                " t.sTransactionType AS \"Transaction Type\", t.nUnits AS \"Units\", t.nPrice AS \"Price\", t.nAmount AS \"Amount\"," +
                " h.sFolioNo AS \"Folio No\", t.nInstallmentNo AS \"Installment No\", t.nTotalInstallments AS \"Total Installments\"," +
                " CASE WHEN s.nNAV < 0 THEN NULL ELSE s.nNAV::text END AS \"sNAV\", TO_CHAR(s.dtNAVDate, 'DD-Mon-YYYY') AS \"dtNAVDate\"" +
                " FROM MFTransactions t JOIN MFUnitHoldings h ON h.nHoldingId = t.nHoldingId" +
                " JOIN MFSchemeMaster s ON s.sSchemeCode = h.sSchemeCode" +
                HOLDING_KEY_CLAUSE + " ORDER BY t.dtTransDate, t.nTransId;" +
                "SELECT h.sTransactionMode, h.nStatus FROM MFUnitHoldings h JOIN MFSchemeMaster s ON s.sSchemeCode = h.sSchemeCode" +
                HOLDING_KEY_CLAUSE;
            return DBManager.GetResponse(strConString, strQuery, GetHoldingKeyParameters(strClientId, strGroupId, strSchemeCode,
                                                                                          strAMCCode, strFolioNo));
        }

        public static GenericResponse DeleteFolioDetails(string strClientId, string strGroupId, string strAMCCode, string strSchemeCode,
                                                         string strFolioNo, string strConString)
        {
            GenericResponse objGenResp = new GenericResponse();
            try
            {
                // DELETE ... USING has no ON, so the scheme join condition follows the key clause
                // as one more AND; only OFFLINE folios can be deleted.
                int intDeleted = DBManager.ExecuteNonQuery(strConString,
                    "DELETE FROM MFUnitHoldings h USING MFSchemeMaster s" + HOLDING_KEY_CLAUSE +
                    " AND s.sSchemeCode = h.sSchemeCode AND h.sFolioType = 'OFFLINE'",
                    GetHoldingKeyParameters(strClientId, strGroupId, strSchemeCode, strAMCCode, strFolioNo));
                // When no row is deleted, as for an online or unknown folio, the response has
                // ResponseStatus false and a not-found message instead of an exception.
                objGenResp.ResponseStatus = intDeleted > 0;
                objGenResp.Messages.Add(intDeleted > 0 ? "Folio " + strFolioNo + " deleted successfully."
                                                       : "No offline folio " + strFolioNo + " was found.");
            }
            catch (NpgsqlException ex)
            {
                // Only NpgsqlException is caught and logged here; other exceptions reach the
                // caller.
                objGenResp.Messages.Add(ex.Message);
                ErrorLog.WriteLog("MFManager", "DeleteFolioDetails", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return objGenResp;
        }

        /// <summary>
        /// A scheme is looked up by code and exchange together, and a negative NAV comes back as
        /// null; no match gives an empty table with ResponseStatus still true.
        /// </summary>
        public static GenericResponse GetSchemeDetails(string strConString, string strSchemeCode, int intExchange)
        {
            return DBManager.GetResponse(strConString,
                "SELECT s.sSchemeCode, s.sSchemeName, a.sAMCName, e.sExchangeName," +
                " CASE WHEN s.nNAV < 0 THEN NULL ELSE s.nNAV END AS nNAV, s.dtNAVDate, cc.sColorDescription" +
                " FROM MFSchemeMaster s JOIN MFAMCMaster a ON a.sAMCCode = s.sAMCCode" +
                " JOIN MFExchangeMaster e ON e.nExchangeCode = s.nExchangeCode" +
                " LEFT JOIN MFColorCode cc ON cc.nColorCodeId = s.nColorCodeId" +
                " WHERE s.sSchemeCode = @SchemeCode AND s.nExchangeCode = @Exchange",
                new NpgsqlParameter("SchemeCode", strSchemeCode),
                new NpgsqlParameter("Exchange", intExchange));
        }

        private static NpgsqlParameter[] GetHoldingKeyParameters(string strClientId, string strGroupId, string strSchemeCode,
                                                                 string strAMCCode, string strFolioNo)
        {
            return new NpgsqlParameter[] {
                new NpgsqlParameter("ClientId", strClientId),
                new NpgsqlParameter("GroupId", strGroupId),
                new NpgsqlParameter("SchemeCode", strSchemeCode),
                new NpgsqlParameter("AMCCode", strAMCCode),
                new NpgsqlParameter("FolioNo", strFolioNo)
            };
        }
    }
}
