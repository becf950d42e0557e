DROP TABLE IF EXISTS mftrigger, mfamc, users, mfexchangemaster;

CREATE TABLE mfexchangemaster (nExchangeCode int PRIMARY KEY, sExchangeName varchar(20) NOT NULL);
CREATE TABLE mfamc (sAMCCode varchar(10), sAMCName varchar(60) NOT NULL, nExchangeCode int REFERENCES mfexchangemaster, PRIMARY KEY (sAMCCode, nExchangeCode));
CREATE TABLE users (UserId varchar(20) PRIMARY KEY, GroupId varchar(20) NOT NULL, UserMFExchangeId varchar(20) NOT NULL DEFAULT '', XPlazaGroupId varchar(20) NOT NULL DEFAULT '', IsAdmin boolean NOT NULL DEFAULT false);
CREATE TABLE mftrigger (
    nTriggerID serial PRIMARY KEY, UserID varchar(20) REFERENCES users, GroupID varchar(20) NOT NULL,
    nSchemeCode int NOT NULL, Scheme_Name varchar(100) NOT NULL, sAMCCode varchar(10) NOT NULL, sAMCName varchar(60) NOT NULL,
    nExchangeCode int REFERENCES mfexchangemaster, nMarketSegmentId int NOT NULL, sAMCSchemeCode varchar(20) NOT NULL, OptionCode varchar(10) NOT NULL,
    sTransactionType char(1) NOT NULL, sTransactionMode varchar(10) NOT NULL, sClientAccountNo varchar(20) NOT NULL,
    nAmount numeric(18,2) NOT NULL, sTriggerType varchar(5) NOT NULL, nTriggerValue numeric(18,4) NOT NULL,
    nStatus int NOT NULL, dTriggerDate timestamp NOT NULL);

INSERT INTO mfexchangemaster VALUES (1, 'NSE'), (8, 'BSE');
INSERT INTO mfamc VALUES ('HDF', 'HDFC Mutual Fund', 1), ('HDF', 'HDFC Mutual Fund', 8), ('ICI', 'ICICI Prudential Mutual Fund', 1), ('SBI', 'SBI Mutual Fund', 8);
INSERT INTO users VALUES ('ADMIN', 'HO', '', '', true), ('C1001', 'G1', '1', 'X1', false),
    ('C2002', 'G2', '1,8', 'X2', false), ('C3003', 'G1', '', 'X1', false);
INSERT INTO mftrigger (UserID, GroupID, nSchemeCode, Scheme_Name, sAMCCode, sAMCName, nExchangeCode, nMarketSegmentId, sAMCSchemeCode, OptionCode,
    sTransactionType, sTransactionMode, sClientAccountNo, nAmount, sTriggerType, nTriggerValue, nStatus, dTriggerDate) VALUES
    ('C1001', 'G1', 101, 'HDFC Top 100 Fund - Growth', 'HDF', 'HDFC Mutual Fund', 1, 1, 'HT100G', 'G', 'P', 'DEMAT', 'F1001', 5000, 'NAV', 712.5, 1, '2026-11-01 10:00'),
    ('C1001', 'G1', 102, 'ICICI Bluechip Fund - Growth', 'ICI', 'ICICI Prudential Mutual Fund', 1, 1, 'IBC01G', 'G', 'R', 'PHYSICAL', 'F1002', 2500, 'INDEX', 22150.5, 1, '2026-11-02 10:00'),
    ('C1001', 'G1', 103, 'HDFC Mid-Cap Opportunities Fund', 'HDF', 'HDFC Mutual Fund', 8, 8, 'HMC01G', 'G', 'P', 'DEMAT', 'F1001', 10000, 'INDEX', 72000, 1, '2026-11-03 10:00'),
    ('C1001', 'G1', 104, 'ICICI Value Discovery Fund', 'ICI', 'ICICI Prudential Mutual Fund', 1, 1, 'IVD01D', 'D', 'P', 'DEMAT', 'F1002', 3000, 'NAV', 301.25, 2, '2026-11-04 10:00'),
    ('C1001', 'G1', 105, 'HDFC Balanced Advantage Fund', 'HDF', 'HDFC Mutual Fund', 1, 1, 'HBA01G', 'G', 'R', 'DEMAT', 'F1001', 1500, 'INDEX', 21800, 3, '2026-11-05 10:00'),
    ('C1001', 'G1', 106, 'HDFC Index Fund - Nifty 50 Plan', 'HDF', 'HDFC Mutual Fund', 1, 1, 'HIN50G', 'G', 'P', 'DEMAT', 'F1001\O''NEIL', 2000, 'NAV', 180.125, 1, '2026-11-06 10:00'),
    ('C2002', 'G2', 201, 'SBI Small Cap Fund - Growth', 'SBI', 'SBI Mutual Fund', 8, 8, 'SSC01G', 'G', 'P', 'DEMAT', 'F2001', 7000, 'NAV', 145.75, 1, '2026-11-07 10:00'),
    ('C2002', 'G2', 202, 'SBI Bluechip Fund - Growth', 'SBI', 'SBI Mutual Fund', 8, 8, 'SBC01G', 'G', 'R', 'DEMAT', 'F2001', 4000, 'INDEX', 71500, 3, '2026-11-08 10:00');
