-- Unit Holdings: the tables the screen reads (PostgreSQL).
CREATE TABLE MFExchangeMaster (
    nExchangeCode int PRIMARY KEY,
    sExchangeName varchar(50) NOT NULL,
    nStatus int NOT NULL
);

CREATE TABLE MFColorCode (
    nColorCodeId int PRIMARY KEY,
    sColorDisplay varchar(50) NOT NULL,
    sColorDescription varchar(100) NOT NULL,
    sColorHexCode varchar(10) NOT NULL
);

CREATE TABLE MFMsgMaster (
    sMsgCode varchar(10) PRIMARY KEY,
    sMsgText varchar(500) NOT NULL
);

-- The holdings grid's columns: nSeq orders them, bAllowed shows them to the user.
CREATE TABLE MFColumnMaster (
    nColId int PRIMARY KEY,
    nSeq int NOT NULL,
    sDisplayName varchar(100) NOT NULL,
    sDataCSSClass varchar(50) NOT NULL DEFAULT 'txtLf',
    sHeaderCSSClass varchar(50) NOT NULL DEFAULT 'txtCt',
    sFooterCSSClass varchar(50) NOT NULL DEFAULT 'txtRt',
    nWidth int NOT NULL DEFAULT 80,
    sToolTipText varchar(200) NOT NULL DEFAULT '',
    bAllowed boolean NOT NULL DEFAULT true
);

CREATE TABLE MFAMCMaster (
    sAMCCode varchar(20) PRIMARY KEY,
    sAMCName varchar(100) NOT NULL,
    nXPlazaGroupId int NOT NULL,
    nStatus int NOT NULL
);

CREATE TABLE MFSchemeMaster (
    sSchemeCode varchar(20) PRIMARY KEY,
    sSchemeName varchar(200) NOT NULL,
    sAMCCode varchar(20) NOT NULL REFERENCES MFAMCMaster,
    nExchangeCode int NOT NULL REFERENCES MFExchangeMaster,
    nColorCodeId int REFERENCES MFColorCode,
    nNAV numeric(18, 4) NOT NULL,
    dtNAVDate timestamp NOT NULL
);

-- nStatus 9 blocks buying; nTransactionAllowed 0 blocks it too.
CREATE TABLE MFClientMaster (
    sClientId varchar(20) NOT NULL,
    sGroupId varchar(20) NOT NULL,
    sClientName varchar(100) NOT NULL,
    nStatus int NOT NULL,
    nTransactionAllowed int NOT NULL,
    PRIMARY KEY (sClientId, sGroupId)
);

-- sTransactionMode: D demat, P web, E physical.
CREATE TABLE MFUnitHoldings (
    nHoldingId serial PRIMARY KEY,
    sClientId varchar(20) NOT NULL,
    sGroupId varchar(20) NOT NULL,
    sSchemeCode varchar(20) NOT NULL REFERENCES MFSchemeMaster,
    sFolioNo varchar(30) NOT NULL,
    sFolioType varchar(10) NOT NULL CHECK (sFolioType IN ('ONLINE', 'OFFLINE')),
    sTransactionMode char(1) NOT NULL,
    sRTAHolderCode varchar(20) NOT NULL DEFAULT '',
    sNSDLBeneficiaryId varchar(16),
    nStatus int NOT NULL,
    nUnits numeric(18, 4) NOT NULL DEFAULT 0,
    nInvestedAmount numeric(18, 2) NOT NULL DEFAULT 0,
    nRealisedGain numeric(18, 2) NOT NULL DEFAULT 0,
    nBuyAllowed int NOT NULL DEFAULT 1,
    nRedeemAllowed int NOT NULL DEFAULT 1,
    nSIPAllowed int NOT NULL DEFAULT 1,
    nSWPAllowed int NOT NULL DEFAULT 1,
    nSTPAllowed int NOT NULL DEFAULT 1,
    nSwitchAllowed int NOT NULL DEFAULT 1,
    FOREIGN KEY (sClientId, sGroupId) REFERENCES MFClientMaster
);

CREATE TABLE MFTransactions (
    nTransId serial PRIMARY KEY,
    nHoldingId int NOT NULL REFERENCES MFUnitHoldings ON DELETE CASCADE,
    dtTransDate date NOT NULL,
    sTransactionType varchar(5) NOT NULL,
    nUnits numeric(18, 4) NOT NULL,
    nPrice numeric(18, 4) NOT NULL,
    nAmount numeric(18, 2) NOT NULL,
    nInstallmentNo int,
    nTotalInstallments int
);
