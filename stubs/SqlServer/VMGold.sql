-- The stand-in for SQL Server: the VMGold and VMGSys tables and procedures, with a few rows,
-- that the example's lookups read.
CREATE TABLE VMGold.dbo.UMAMCMast (AMCID INT PRIMARY KEY, AMCShorName VARCHAR(50));
INSERT INTO VMGold.dbo.UMAMCMast (AMCID, AMCShorName) VALUES (1, 'HDFC MF'), (2, 'Axis MF'), (3, 'SBI MF');
GO
CREATE TABLE VMGold.dbo.UMFundMast (FundID INT PRIMARY KEY, AMCID INT, FundShorName VARCHAR(50));
INSERT INTO VMGold.dbo.UMFundMast (FundID, AMCID, FundShorName) VALUES
    (10, 1, 'HDFC Top 100'), (11, 1, 'HDFC Balanced Advantage'), (20, 2, 'Axis Bluechip'), (30, 3, 'SBI Small Cap');
GO
CREATE PROCEDURE VMGold.dbo.spFundOfAMCGet @AMCID INT
AS
SELECT FundID AS LookUpID, FundShorName AS LookupDescription
FROM VMGold.dbo.UMFundMast WHERE AMCID = @AMCID ORDER BY FundShorName;
GO
CREATE TABLE VMGSys.dbo.UXInsuMast (InsuID INT PRIMARY KEY, InsuName VARCHAR(100), InsuShorName VARCHAR(50), InsuWebSiteURL VARCHAR(100));
INSERT INTO VMGSys.dbo.UXInsuMast (InsuID, InsuName, InsuShorName, InsuWebSiteURL) VALUES
    (1, 'Life Insurance Corporation of India', 'LIC', 'licindia.in'),
    (2, 'HDFC Life Insurance', 'HDFC Life', 'hdfclife.com'),
    (3, 'ICICI Prudential Life Insurance', 'ICICI Pru', 'iciciprulife.com');
GO
