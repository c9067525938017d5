/*
 * Checks LookUpMI's LookUpData and LookUpPageData against a database that each test builds with
 * Create. Every test names an MILookUpType and asserts on the rows, values or column types
 * returned. Query-based lookups read the Insurers rows or the test's own tables. Procedure-based
 * lookups call procedures defined in the test, and those procedures mostly echo their arguments
 * back, so the assertions show which arguments arrived and how they were converted.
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
    public class LookUpMITests
    {
        /// <summary>
        /// Three insurer rows with IDs 1 to 3, placed under VMGSys.dbo although the DataLib is
        /// named "VMGold".
        /// </summary>
        private const string Insurers = "CREATE TABLE VMGSys.dbo.UXInsuMast (InsuID INT, InsuName VARCHAR(50), InsuShorName VARCHAR(20), InsuWebSiteURL VARCHAR(50)); "
            + "INSERT INTO VMGSys.dbo.UXInsuMast VALUES (1, 'Life Insurance Corporation', 'LIC', 'lic.in'), (2, 'HDFC Life', 'HDFC', 'hdfc.com'), (3, 'Aegon Life', 'Aegon', 'aegon.com')";

        /// <summary>
        /// LookUpMI takes its DataLib through the DataLibrary property, while LookUp takes it in
        /// its constructor.
        /// </summary>
        private static LookUpMI LookUpMI(DataLib dataLib)
        {
            LookUpMI lookUp = new LookUpMI();
            lookUp.DataLibrary = dataLib;
            return lookUp;
        }

        [Fact]
        public void QueryLookUpReturnsEveryInsurerByName()
        {
            DataTable table = LookUpMI(Create(Insurers)).LookUpData(MILookUpType.InsuName);

            // The expected order is by name, not by the insert order of IDs 1, 2, 3.
            Assert.Equal(new object[] { "Aegon Life", "HDFC Life", "Life Insurance Corporation" }, Column(table, "LookupDescription"));
        }

        [Fact]
        public void InsurerLookUpWithShowLicLeavesOutTheLICInsurers()
        {
            DataTable table = LookUpMI(Create(Insurers)).LookUpData(MILookUpType.InsuName, Parameters("ShowLic", true));

            // With ShowLic true, the row with ID 1 is expected to be left out and the other two
            // come in name order, 3 then 2, as longs because the database returns integers as
            // Int64.
            Assert.Equal(new object[] { 3L, 2L }, Column(table, "LookUpID"));
        }

        [Theory]
        [InlineData("1,2", new object[] { "Plan A" })]
        [InlineData("", new object[] { "Plan A", "Plan B" })]
        public void ProductLookUpKeepsToProductsInEveryCategoryGiven(string categories, object[] expected)
        {
            // Insurer 2 owns products 10 and 11; the mapping puts 10 in categories 1 and 2 and 11
            // only in 1, and product 12 belongs to insurer 3.
            DataLib dataLib = Create(Insurers,
                "CREATE TABLE UXProdMast (ProdID INT, InsuID INT, ProdName VARCHAR(20), ProdShorName VARCHAR(20)); INSERT INTO UXProdMast VALUES (10, 2, 'Plan A', 'A'), (11, 2, 'Plan B', 'B'), (12, 3, 'Plan C', 'C')",
                "CREATE TABLE UXProdGrouNameMapp (ProdID INT, ProdGrouId INT); INSERT INTO UXProdGrouNameMapp VALUES (10, 1), (10, 2), (11, 1)");

            // With "1,2" only product 10 is in every listed category, giving Plan A alone; an
            // empty list is expected to apply no category filter and return both of insurer 2's
            // products. InsuID is passed as the text "2".
            DataTable table = LookUpMI(dataLib).LookUpData(MILookUpType.LookupProducts, Parameters("InsuID", "2", "ProductCategory", categories));

            Assert.Equal(expected, Column(table, "LookupDescription"));
        }

        [Fact]
        public void GroupCodeLookUpSendsTheViewsIDsAsOneText()
        {
            DataLib dataLib = Create("CREATE PROCEDURE spLookUpGroupCodes @Codes VARCHAR(50) AS SELECT @Codes AS Codes");

            // The procedure returns @Codes unchanged, so the asserted row is exactly the text that
            // was sent: the view's IDs joined by commas.
            DataTable table = LookUpMI(dataLib).LookUpData(MILookUpType.GroupCode, Parameters("Groups", View(4, 7, 9)));

            Assert.Equal(new object[] { "4,7,9" }, Column(table, "Codes"));
        }

        [Fact]
        public void StoredProcedureLookUpReturnsTheProductsOfTheInsurer()
        {
            DataLib dataLib = Create(
                "CREATE TABLE UXProdMast (ProdID INT, InsuID INT, ProdName VARCHAR(20)); INSERT INTO UXProdMast VALUES (10, 2, 'Plan A'), (12, 3, 'Plan C')",
                "CREATE PROCEDURE spLookUpProductOfInsurer @InsuID INT, @Name VARCHAR(20) AS SELECT ProdID, ProdName FROM UXProdMast WHERE InsuID = @InsuID AND ProdName LIKE @Name");

            // With InsuID 3 and the LIKE pattern "Plan%", only Plan C qualifies.
            DataTable table = LookUpMI(dataLib).LookUpData(MILookUpType.LookupProdsOfInsurer, Parameters("InsuID", 3, "Name", "Plan%"));

            Assert.Equal(new object[] { "Plan C" }, Column(table, "ProdName"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AgencyLookUpRunsItsProcedureForEitherShowLicAndSelectIsBoolean(bool showLic)
        {
            // Each procedure names itself in Source, and its Select value tells which one ran:
            // spLookUpREAgency gives 0 and the WithVMPro one gives 1.
            DataLib dataLib = Create(
                "CREATE PROCEDURE spLookUpREAgency @UserID INT, @ShowLic VARCHAR(5) AS SELECT 0 AS [Select], @UserID AS UserID, @ShowLic AS Source",
                "CREATE PROCEDURE spLookUpREAgencyWithVMPro @UserID INT AS SELECT 1 AS [Select], @UserID AS UserID, 'VMPro' AS Source");

            DataTable table = LookUpMI(dataLib).LookUpData(MILookUpType.RELookUpAgency, Parameters("UserID", 5, "ShowLic", showLic));

            Assert.Equal(typeof(bool), table.Columns["Select"].DataType);
            // false is expected to run the first procedure, with the bool arriving in its VARCHAR
            // parameter as "False"; true is expected to run the second. In both cases Select comes
            // back as a bool equal to showLic.
            Assert.Equal(new object[] { showLic, 5L, showLic ? "VMPro" : "False" }, table.Rows[0].ItemArray);
        }

        [Theory]
        [InlineData(MILookUpType.RELookUpSalesChannel, "spLookUpRESalesChannel")]
        [InlineData(MILookUpType.LookUpREInsurer, "spLookUpREInsurer")]
        public void SearchLookUpsReturnSelectAsBoolean(MILookUpType lookUpType, string procedure)
        {
            // Select is -1 here, so any nonzero value is expected to read as true.
            DataLib dataLib = Create("CREATE PROCEDURE " + procedure + " AS SELECT -1 AS [Select], 'Kept' AS Name");

            DataTable table = LookUpMI(dataLib).LookUpData(lookUpType);

            Assert.Equal(typeof(bool), table.Columns["Select"].DataType);
            Assert.Equal(true, table.Rows[0]["Select"]);
        }

        [Theory]
        [InlineData("Add", false)]
        [InlineData("Edit", true)]
        public void ReconciliationLookUpReturnsTheReceivedCommissionWithSelectAsBoolean(string mode, bool selected)
        {
            // One received-commission row links receivable 2, bill 3, premium deposit 5, policy 6
            // and insurer 2; UXCommTolerance is left without rows.
            DataLib dataLib = Create(
                "CREATE TABLE UXCommReceived (ReceivedID INT, ReceivableID INT, CommBillID INT, CommReceived INT, RecoCaus INT, RecoAmou INT, CommRecoID INT); INSERT INTO UXCommReceived VALUES (1, 2, 3, 40, 1, 40, NULL)",
                "CREATE TABLE UXCommReceivable (ReceivableID INT, PremDepoKey INT, DueDate DATETIME, Premium INT, CommReceivable INT); INSERT INTO UXCommReceivable VALUES (2, 5, '2026-01-01', 1000, 50)",
                "CREATE TABLE UXCommBillMast (CommBillID INT); INSERT INTO UXCommBillMast VALUES (3)",
                "CREATE TABLE UXPremDepo (PremDepoKey INT, PoliKey INT, TranType VARCHAR(5)); INSERT INTO UXPremDepo VALUES (5, 6, 'P')",
                "CREATE TABLE UXPolicy (PoliKey INT, InsuId INT); INSERT INTO UXPolicy VALUES (6, 2)",
                "CREATE TABLE UXCommTolerance (InsuId INT, CommToleAmou INT, IsPlusTole INT, IsMinuTole INT)");
            DBParameters parameters = Parameters("Mode", mode, "ReceivedID", 1, "CommBillID", 3, "PoliKey", 6);

            DataTable table = LookUpMI(dataLib).LookUpData(MILookUpType.LookupReconCommBillDetail, parameters);

            // Mode "Add" is expected to give Select false and "Edit" true.
            Assert.Equal(new object[] { selected }, Column(table, "Select"));
            // The tolerance table has no rows, yet CommToleAmou is expected to come back as 0.
            Assert.Equal(new object[] { 0L }, Column(table, "CommToleAmou"));
        }

        [Theory]
        [InlineData(MILookUpType.LookUpAgency, "GetLookUpSpBased")]
        [InlineData(MILookUpType.InsuNameNew, "GetLookUpQueryBased")]
        public void ErrorComesBackAsTheAppServicesException(MILookUpType lookUpType, string method)
        {
            // Create() makes no tables or procedures, so both lookups fail; the failure is
            // expected as the AppServices exception, with a message naming the method that ran.
            var error = Assert.Throws<Bralerio.AppServices.Exception.Exception>(() => LookUpMI(Create()).LookUpData(lookUpType));

            Assert.Contains(method, error.Message);
        }

        [Fact]
        public void PagedLookUpReturnsThePageAndTheCountWithoutTheFilterTable()
        {
            // The procedure returns one page of names and then a count, which ExecuteDataset turns
            // into two tables.
            DataLib dataLib = Create(Insurers,
                "CREATE PROCEDURE spLookUpInsurerPaging @PageNo INT, @PageSize INT AS "
                + "SELECT InsuName FROM UXInsuMast ORDER BY InsuName LIMIT @PageSize OFFSET (@PageNo - 1) * @PageSize; SELECT COUNT(*) AS Total FROM UXInsuMast");

            // PageNo 1 with PageSize 2 gives OFFSET 0 LIMIT 2.
            DataSet dataSet = LookUpMI(dataLib).LookUpPageData(MILookUpType.Insurer, Parameters("FilterTable", "InsuName like 'A%'", "PageNo", 1, "PageSize", 2));

            // The filter keeps only names starting with A, yet the page holds two names and the
            // total is 3, so FilterTable is expected not to reach the procedure.
            Assert.Equal(new object[] { "Aegon Life", "HDFC Life" }, Column(dataSet.Tables[0], "InsuName"));
            Assert.Equal(new object[] { 3L }, Column(dataSet.Tables[1], "Total"));
        }
    }
}
