-- A small seed: investors INV001 (G1, more holdings than a page), INV002 (G2, exchange 1 only),
-- INV003 (G1, no holdings) and INV004 (G1, blocked from buying).
INSERT INTO MFExchangeMaster VALUES (1, 'RTA', 1), (2, 'BSE', 1), (3, 'NSE', 1);

INSERT INTO MFColorCode VALUES
    (1, 'Blue', 'Low', '#5B9BD5'),
    (2, 'Yellow', 'Moderate', '#FFD966'),
    (3, 'Brown', 'High', '#C65911');

INSERT INTO MFMsgMaster VALUES
    ('WA287', 'The Client Id is not valid for the selected group.'),
    ('MF135', 'Do you want to delete this holding?'),
    ('MF136', 'Only offline holdings can be deleted.');

INSERT INTO MFColumnMaster (nColId, nSeq, sDisplayName, sDataCSSClass, nWidth, sToolTipText, bAllowed) VALUES
    (209, 1, 'View', 'txtCt', 40, 'View the transactions', true),
    (208, 2, 'Del', 'txtCt', 30, 'Delete an offline holding', true),
    (207, 3, 'Transact', 'txtCt', 150, 'Buy, sell, SIP, SWP, switch, STP', true),
    (210, 4, 'Client Id', 'txtLf', 80, '', true),
    (211, 5, 'Group Id', 'txtLf', 60, '', true),
    (213, 6, 'Scheme Name', 'txtLf', 220, 'Opens the scheme', true),
    (214, 7, 'AMC', 'txtLf', 100, '', true),
    (212, 8, 'Exchange', 'txtCt', 60, '', true),
    (217, 9, 'Trans Mode', 'txtCt', 70, '', true),
    (219, 10, 'Folio No', 'txtLf', 160, '', true),
    (220, 11, 'Folio Type', 'txtCt', 70, '', true),
    (225, 12, 'Units', 'txtRt', 90, '', true),
    (431, 13, 'NAV', 'txtRt', 80, '', true),
    (434, 14, 'NAV Date', 'txtCt', 150, '', true),
    (224, 15, 'Invested Amount', 'txtRt', 100, '', true),
    (227, 16, 'Current Value', 'txtRt', 100, '', true),
    (228, 17, 'Unrealised Gain/Loss', 'txtRt', 100, '', true),
    (229, 18, 'Realised Gain/Loss', 'txtRt', 100, '', true),
    (230, 19, 'Total Gain/Loss', 'txtRt', 100, '', true),
    (438, 20, 'Risk', 'txtCt', 70, 'SEBI riskometer colour', true),
    (231, 21, 'Status', 'txtCt', 60, '', true),
    (201, 22, 'Holding Id', 'txtLf', 0, '', false),
    (202, 23, 'Exchange Code', 'txtLf', 0, '', false),
    (203, 24, 'Scheme Code', 'txtLf', 0, '', false),
    (204, 25, 'AMC Code', 'txtLf', 0, '', false),
    (218, 26, 'RTA Holder Code', 'txtLf', 0, '', false),
    (432, 27, 'NSDL Beneficiary Id', 'txtLf', 0, '', false),
    (232, 28, 'Buy Allowed', 'txtLf', 0, '', false),
    (233, 29, 'Redeem Allowed', 'txtLf', 0, '', false),
    (234, 30, 'SIP Allowed', 'txtLf', 0, '', false),
    (235, 31, 'SWP Allowed', 'txtLf', 0, '', false),
    (236, 32, 'STP Allowed', 'txtLf', 0, '', false),
    (237, 33, 'Switch Allowed', 'txtLf', 0, '', false);

INSERT INTO MFAMCMaster VALUES
    ('AUR', 'Aurora Mutual Fund', 1, 1),
    ('BAN', 'Banyan Mutual Fund', 1, 1),
    ('CED', 'Cedar Mutual Fund', 1, 1),
    ('DEL', 'Delta Mutual Fund', 1, 0),
    ('EVG', 'Evergreen Mutual Fund', 2, 1);

INSERT INTO MFSchemeMaster VALUES
    ('AUR01', 'Aurora Bluechip Fund - Growth', 'AUR', 1, 3, 45.1234, '2026-12-11 21:30'),
    ('AUR02', 'Aurora Liquid Fund - Growth', 'AUR', 2, 1, 1020.5000, '2026-12-11 21:30'),
    ('AUR03', 'Aurora Small Cap Fund - Growth', 'AUR', 3, 3, 62.3300, '2026-12-11 21:30'),
    ('BAN01', 'Banyan Balanced Advantage Fund', 'BAN', 1, 2, 28.7500, '2026-12-11 21:30'),
    ('BAN02', 'Banyan Flexi Cap Fund', 'BAN', 1, 3, 18.2000, '2026-12-11 21:30'),
    ('CED01', 'Cedar Gilt Fund', 'CED', 2, 2, 33.1000, '2026-12-11 21:30'),
    ('CED02', 'Cedar New Horizon Fund', 'CED', 1, 3, -1, '2026-12-11 21:30'),
    ('DEL01', 'Delta Equity Fund', 'DEL', 1, 3, 10.0000, '2026-12-11 21:30'),
    ('EVG01', 'Evergreen Index Fund', 'EVG', 1, 3, 15.2000, '2026-12-11 21:30');

INSERT INTO MFClientMaster VALUES
    ('INV001', 'G1', 'Asha Rao', 1, 1),
    ('INV002', 'G2', 'Vikram Shah', 1, 1),
    ('INV003', 'G1', 'Meera Iyer', 1, 1),
    ('INV004', 'G1', 'Rohan Das', 9, 1);

INSERT INTO MFUnitHoldings (sClientId, sGroupId, sSchemeCode, sFolioNo, sFolioType, sTransactionMode, sRTAHolderCode,
                            sNSDLBeneficiaryId, nStatus, nRealisedGain, nRedeemAllowed) VALUES
    ('INV001', 'G1', 'AUR01', '1001001', 'ONLINE', 'P', 'CAMS', NULL, 1, 1250.00, 1),
    ('INV001', 'G1', 'AUR02', 'D2001', 'ONLINE', 'D', 'CAMS', 'IN30012345678901', 1, 0, 1),
    ('INV001', 'G1', 'AUR03', '1001004', 'ONLINE', 'E', 'CAMS', NULL, 1, 0, 1),
    ('INV001', 'G1', 'BAN01', '2002001', 'OFFLINE', 'P', 'KFIN', NULL, 1, -340.50, 1),
    ('INV001', 'G1', 'BAN02', '2002002', 'OFFLINE', 'P', 'KFIN', NULL, 0, 0, 1),
    ('INV001', 'G1', 'CED01', '3003001', 'ONLINE', 'E', 'CAMS', NULL, 1, 0, 0),
    ('INV001', 'G1', 'CED02', '3003003', 'ONLINE', 'P', 'CAMS', NULL, 1, 0, 1),
    ('INV001', 'G1', 'AUR01', '1001002', 'ONLINE', 'P', 'CAMS', NULL, 0, 510.00, 1),
    ('INV001', 'G1', 'BAN01', '2002003', 'OFFLINE', 'P', 'KFIN', NULL, 1, 0, 1),
    ('INV001', 'G1', 'CED01', '3003002', 'ONLINE', 'D', 'CAMS', 'IN30098765432109', 1, 0, 1),
    ('INV001', 'G1', 'AUR02', '1001003', 'ONLINE', 'P', 'CAMS', NULL, 1, 0, 1),
    ('INV001', 'G1', 'BAN02', '2002004', 'ONLINE', 'P', 'KFIN', NULL, 1, 0, 1),
    ('INV002', 'G2', 'EVG01', '5001001', 'ONLINE', 'P', 'KFIN', NULL, 1, 0, 1),
    ('INV002', 'G2', 'EVG01', '5001002', 'OFFLINE', 'P', 'KFIN', NULL, 1, 0, 1),
    ('INV004', 'G1', 'AUR01', '4001001', 'ONLINE', 'P', 'CAMS', NULL, 1, 0, 1),
    ('INV004', 'G1', 'CED01', '4003001', 'OFFLINE', 'E', 'CAMS', NULL, 1, 0, 1);

-- A purchase behind every holding; the first one also has twelve SIP installments and a redemption.
INSERT INTO MFTransactions (nHoldingId, dtTransDate, sTransactionType, nUnits, nPrice, nAmount)
SELECT h.nHoldingId, DATE '2025-01-06' + h.nHoldingId, 'P', 100 + 10 * h.nHoldingId, 10 + h.nHoldingId,
       (100 + 10 * h.nHoldingId) * (10 + h.nHoldingId)
FROM MFUnitHoldings h;

INSERT INTO MFTransactions (nHoldingId, dtTransDate, sTransactionType, nUnits, nPrice, nAmount, nInstallmentNo, nTotalInstallments)
SELECT 1, DATE '2025-02-05' + 30 * i, 'SIP', 20, 40 + i, 20 * (40 + i), i, 12
FROM generate_series(1, 12) AS i;

INSERT INTO MFTransactions (nHoldingId, dtTransDate, sTransactionType, nUnits, nPrice, nAmount) VALUES
    (1, '2026-06-15', 'R', 50, 44.5000, 2225.00),
    (4, '2025-09-01', 'SIP', 25, 26.0000, 650.00),
    (4, '2026-03-10', 'R', 40, 27.1000, 1084.00),
    (2, '2026-04-01', 'SWP', 5, 1010.0000, 5050.00);

UPDATE MFUnitHoldings h
SET nUnits = t.nUnits, nInvestedAmount = t.nInvested
FROM (SELECT nHoldingId,
             SUM(CASE WHEN sTransactionType IN ('P', 'DR', 'SIP', 'TI', 'SI', 'IH', 'MF', 'EHA') THEN nUnits ELSE -nUnits END) AS nUnits,
             SUM(CASE WHEN sTransactionType IN ('P', 'DR', 'SIP', 'TI', 'SI', 'IH', 'MF', 'EHA') THEN nAmount ELSE 0 END) AS nInvested
      FROM MFTransactions GROUP BY nHoldingId) t
WHERE t.nHoldingId = h.nHoldingId;
