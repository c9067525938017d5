/*
 * Checks LookUp, built from a DataLib, through query lookups on the AMC table, stored-procedure
 * lookups, argument passing, views turned into temporary tables, paging and GetMagicPlan. The
 * procedures defined in the tests mostly SELECT their own arguments, or the rows of a temporary
 * table, back to the caller. The assertions therefore show which values reached the database, in
 * what order and with what types. Integers come back as longs because of how the database reports
 * them.
 */
using System;
using System.Data;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MF;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MF;
using Xunit;
using static Tests.Database;

namespace Tests
{
    public class LookUpTests
    {
        /// <summary>
        /// Rows are inserted out of name order, so any sorting shows in the results.
        /// </summary>
        private const string AMCs = "CREATE TABLE VMGold.dbo.UMAMCMast (AMCID INT, AMCShorName VARCHAR(50)); "
            + "INSERT INTO VMGold.dbo.UMAMCMast VALUES (1, 'Zeta MF'), (2, 'Alpha MF'), (3, 'Beta MF')";

        [Fact]
        public void QueryLookUpReturnsEveryAMCByShortName()
        {
            DataTable table = new LookUp(Create(AMCs)).LookUpData(MFLookUpType.AMC);

            // IDs 2, 3, 1 follow the short-name order.
            Assert.Equal(new object[] { 2L, 3L, 1L }, Column(table, "LookUpID"));
            Assert.Equal(new object[] { "Alpha MF", "Beta MF", "Zeta MF" }, Column(table, "LookupDescription"));
        }

        [Theory]
        [InlineData(true, new object[] { "Zeta MF" })]
        [InlineData(false, new object[] { "Alpha MF", "Beta MF", "Zeta MF" })]
        public void MobileAMCLookUpKeepsToTheDistributorsAMCsWhereThereAreAny(bool distributorHasAMCs, object[] expected)
        {
            // Distributor 7 exists; when distributorHasAMCs is true, AMC 1 is mapped to
            // distributor 7 and AMC 2 to distributor 8.
            DataLib dataLib = Create(AMCs,
                "CREATE TABLE UMDistMast (DistId INT); INSERT INTO UMDistMast VALUES (7)",
                "CREATE TABLE DistEmpaAMCs (AMCID INT, DistID INT)" + (distributorHasAMCs ? "; INSERT INTO DistEmpaAMCs VALUES (1, 7), (2, 8)" : ""));

            // With IsMobi 1, a distributor with mappings is expected to see only AMC 1, and with
            // no mappings at all every AMC is listed.
            DataTable table = new LookUp(dataLib).LookUpData(MFLookUpType.AMC, Parameters("IsMobi", 1));

            Assert.Equal(expected, Column(table, "LookupDescription"));
        }

        [Fact]
        public void StoredProcedureLookUpReturnsTheFundsOfTheAMC()
        {
            // AMC 1 has two funds, and the procedure orders them by name; fund 20 belongs to AMC 2
            // and is left out.
            DataLib dataLib = Create(
                "CREATE TABLE UMFundMast (FundID INT, AMCID INT, FundShorName VARCHAR(50)); INSERT INTO UMFundMast VALUES (10, 1, 'Top 100'), (11, 1, 'Balanced'), (20, 2, 'Bluechip')",
                "CREATE PROCEDURE VMGold.dbo.spFundOfAMCGet @AMCID INT AS SELECT FundID AS LookUpID, FundShorName AS LookupDescription FROM UMFundMast WHERE AMCID = @AMCID ORDER BY FundShorName");

            DataTable table = new LookUp(dataLib).LookUpData(MFLookUpType.FundOfAMC, Parameters("AMCID", 1));

            Assert.Equal(new object[] { "Balanced", "Top 100" }, Column(table, "LookupDescription"));
        }

        [Fact]
        public void ProcedureGetsTheParametersInOrderWithTextAndDatesQuoted()
        {
            DateTime date = new DateTime(2026, 3, 31);
            // The procedure's parameters are declared in the order the test passes them: Name,
            // Count, Date.
            DataLib dataLib = Create("CREATE PROCEDURE spLookUpFolio @Name VARCHAR(50), @Count INT, @Date DATETIME AS SELECT @Name AS Name, @Count AS Count, @Date AS Date");

            // The name holds an apostrophe and a comma, and it is expected to arrive whole as one
            // argument, so the value must be quoted and escaped.
            DataRow row = new LookUp(dataLib).LookUpData(MFLookUpType.Folio, Parameters("Name", "O'Brien, J", "Count", 5, "Date", date)).Rows[0];

            Assert.Equal("O'Brien, J", row["Name"]);
            Assert.Equal(5L, row["Count"]);
            // The date is expected back as its ToString() text.
            Assert.Equal(date.ToString(), row["Date"]);
        }

        [Fact]
        public void AppDBNameParameterNamesTheDatabaseAndIsNotSent()
        {
            DataLib dataLib = Create("CREATE PROCEDURE spLookUpFolio @First INT, @Second INT = 9 AS SELECT @First AS First, @Second AS Second");

            // AppDBName is expected not to be sent as an argument, so FoliID 4 lands in @First by
            // position and @Second keeps its default of 9.
            DataRow row = new LookUp(dataLib).LookUpData(MFLookUpType.Folio, Parameters("AppDBName", "VMGSys", "FoliID", 4)).Rows[0];

            Assert.Equal(4L, row["First"]);
            Assert.Equal(9L, row["Second"]);
        }

        [Theory]
        [InlineData("standardinward", 0L, 1L, 0L)]
        [InlineData("standardoutward", 0L, 0L, 1L)]
        public void StandardTransactionParametersSendTheirFlags(string name, long first, long second, long third)
        {
            DataLib dataLib = Create("CREATE PROCEDURE spLookUpTransactionType @A INT, @B INT, @C INT AS SELECT @A AS A, @B AS B, @C AS C");

            // A parameter named standardinward or standardoutward with "Y" is expected to become
            // three flags: inward gives 0, 1, 0 and outward gives 0, 0, 1.
            DataRow row = new LookUp(dataLib).LookUpData(MFLookUpType.TransactionType, Parameters(name, "Y")).Rows[0];

            Assert.Equal(new object[] { first, second, third }, row.ItemArray);
        }

        [Fact]
        public void ViewParameterBecomesTempCustomersAndNoArgumentIsSent()
        {
            DataLib dataLib = Create("CREATE PROCEDURE spLookUpFolio @Name VARCHAR(20) = 'none' AS SELECT @Name AS Name, LookUpID FROM #TempCustomers ORDER BY LookUpID");

            // The Customers view is expected to be loaded into #TempCustomers, and no argument is
            // sent, so @Name keeps 'none' and the IDs come back sorted as 1, 3.
            DataTable table = new LookUp(dataLib).LookUpData(MFLookUpType.Folio, Parameters("Name", "Rao", "Customers", View(3, 1)));

            Assert.Equal(new object[] { 1L, 3L }, Column(table, "LookUpID"));
            Assert.Equal(new object[] { "none", "none" }, Column(table, "Name"));
        }

        [Fact]
        public void FolioCBUnitsGetTurnsItsViewIntoTempFolioAndAnEmptyViewDropsIt()
        {
            DataLib dataLib = Create("CREATE PROCEDURE spFolioCBUnitsGet @FoliID INT AS SELECT @FoliID AS FoliID, LookUpID FROM #TempFolio");
            LookUp lookUp = new LookUp(dataLib);
            // The view's IDs 21 and 22 are expected to fill #TempFolio.
            DBParameters parameters = Parameters("FoliID", 8, "TempFolioTable", View(21, 22));

            DataTable table = lookUp.LookUpData(MFLookUpType.FolioCBUnitsGet, parameters);

            Assert.Equal(new object[] { 21L, 22L }, Column(table, "LookUpID"));
            Assert.Equal(new object[] { 8L, 8L }, Column(table, "FoliID"));
            // Only FoliID remains, so the view parameter is expected to be removed from the
            // caller's own collection.
            Assert.Equal(1, parameters.Count);
            // With an empty view the procedure cannot read #TempFolio, and any exception is
            // accepted.
            Assert.ThrowsAny<Exception>(() => lookUp.LookUpData(MFLookUpType.FolioCBUnitsGet, Parameters("FoliID", 8, "TempFolioTable", View())));
        }

        [Fact]
        public void PagedLookUpReturnsThePageAndTheCount()
        {
            DataLib dataLib = Create(AMCs,
                "CREATE PROCEDURE spLookUpAMCPaging @PageNo INT, @PageSize INT AS "
                + "SELECT AMCID AS LookUpID, AMCShorName AS LookupDescription FROM UMAMCMast ORDER BY AMCShorName LIMIT @PageSize OFFSET (@PageNo - 1) * @PageSize; "
                + "SELECT COUNT(*) AS Total FROM UMAMCMast");

            // PageNo 2 with PageSize 2 gives OFFSET 2 LIMIT 2 over Alpha, Beta, Zeta, which leaves
            // only Zeta; the second table holds the total of 3.
            DataSet dataSet = new LookUp(dataLib).LookUpPageData(MFLookUpType.AMC, Parameters("PageNo", 2, "PageSize", 2));

            Assert.Equal(new object[] { "Zeta MF" }, Column(dataSet.Tables[0], "LookupDescription"));
            Assert.Equal(new object[] { 3L }, Column(dataSet.Tables[1], "Total"));
        }

        [Fact]
        public void PagedLookUpsTurnTheirViewsIntoTempLookup()
        {
            // Both procedures read #TempLookup, and @Extra defaults to 0, so its value shows
            // whether an extra argument was sent.
            DataLib dataLib = Create(
                "CREATE PROCEDURE spLookUpFolioPaging @PageNo INT, @Extra INT = 0 AS SELECT LookUpID FROM #TempLookup ORDER BY LookUpID; SELECT @PageNo AS PageNo, @Extra AS Extra",
                "CREATE PROCEDURE spLookUpFolioLedger @FoliID INT AS SELECT @FoliID AS FoliID, LookUpID FROM #TempLookup");
            LookUp lookUp = new LookUp(dataLib);

            // MFLookUpType.folio in lower case is expected to map to the paging procedure, with
            // SelectedView loaded into #TempLookup.
            DataSet selected = lookUp.LookUpPageData(MFLookUpType.folio, Parameters("PageNo", 1, "SelectedView", View("B", "A")));
            // FolioCBUnits is expected to call spFolioCBUnitsGet's ledger counterpart,
            // spLookUpFolioLedger, with tempCustomer also loaded into #TempLookup.
            DataSet ledger = lookUp.LookUpPageData(MFLookUpType.FolioCBUnits, Parameters("FoliID", 6, "tempCustomer", View(40)));

            Assert.Equal(new object[] { "A", "B" }, Column(selected.Tables[0], "LookUpID"));
            // PageNo arrives as 1 and Extra keeps 0, so the view is expected to take no argument
            // position.
            Assert.Equal(new object[] { 1L, 0L }, selected.Tables[1].Rows[0].ItemArray);
            Assert.Equal(new object[] { 6L, 40L }, ledger.Tables[0].Rows[0].ItemArray);
        }

        [Fact]
        public void MagicPlanRunsTheLICPlansProcedureWithTheCallersArguments()
        {
            // Three plans, two with a term of 15; the procedure filters by a LIKE pattern and by
            // term.
            DataLib dataLib = Create(
                "CREATE TABLE VMGSys.dbo.LICPlans (PlanName VARCHAR(50), Term INT); INSERT INTO VMGSys.dbo.LICPlans VALUES ('Jeevan Anand', 15), ('Jeevan Labh', 21), ('Tech Term', 15)",
                "CREATE PROCEDURE VMGSys.dbo.sp_getLICPlans @Name VARCHAR(50), @Term INT AS SELECT PlanName FROM LICPlans WHERE PlanName LIKE @Name AND Term = @Term");

            // GetMagicPlan takes the arguments as one ready-made text, which is expected to reach
            // VMGSys.dbo.sp_getLICPlans as given; only the first plan matches both the pattern and
            // term 15.
            DataTable table = new LookUp(dataLib).GetMagicPlan("'Jeevan%', 15");

            Assert.Equal(new object[] { "Jeevan Anand" }, Column(table, "PlanName"));
        }
    }
}
