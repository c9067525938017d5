/*
 * Picks the SQL that fills a lookup list for a given MFLookUpType and returns the resulting rows
 * as a DataTable, through the DataLib supplied at construction. LookUpData switches on the lookup
 * type. Some cases build SELECT text, which GetLookUpQueryBased runs as-is, ignoring the caller's
 * parameters. The other cases name a stored procedure, and GetLookUpSPBased turns the DBParameters
 * into an argument list after EXECUTE. DataView parameters are handed to CommonLib as temp-table
 * sources before the procedure runs. Every method rethrows any exception unchanged, so database
 * errors reach the caller as raised.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Configuration;
using System.Text;
using Bralerio.Shared.VMGold.MF;



using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.AppServices.Exception;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MF;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MF
{
    /// <summary>
    /// Holds no state besides the DataLib, so one instance can serve any number of lookups in
    /// sequence; each call builds its SQL text from scratch.
    /// </summary>
    internal class LookUpItem
    {
        /// <summary>
        /// Every query method dereferences this without a null check, so it must be set by the
        /// constructor before any lookup runs.
        /// </summary>
        private DataLib dataLibrary = null;

        /// <summary>
        /// The only constructor, so every instance gets its DataLib here; a null dataLib is stored
        /// as given and only fails later, when a lookup method calls into it.
        /// </summary>
        internal LookUpItem(DataLib dataLib)
        {
            string strError = "";
            try
            {
                dataLibrary = dataLib;
                // Reads the ConfigFilePath app setting into a local; a missing key gives null from
                // the AppSettings collection rather than an exception.
                strError = System.Configuration.ConfigurationSettings.AppSettings["ConfigFilePath"];
            }
            catch (SqlException)
            {
                // Each catch here and in the other methods uses a bare throw, which rethrows the
                // same exception with its original stack trace, so the caller sees exactly what
                // the data layer raised.
                throw;
            }
            catch (OleDbException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
            }
        }



        /// <summary>
        /// Runs one fixed stored procedure in the database that DBSettings.AppDBName resolves for
        /// "VMGSys", not the DataLib's DBInUse database; parameters is appended verbatim after the
        /// procedure name, so the caller must pass already formatted, comma-separated argument
        /// text.
        /// </summary>
        internal DataTable GetMagicPlan(String parameters)
        {

            String lookUpName = "";              // sql server specific lookUp Name
            DataTable lookUpTable;              // output table

			
			
			 try
            {


                lookUpName = "sp_getLICPlans";
                // Builds a three-part name, database.owner.procedure, so the call does not depend
                // on the connection's current database; e.g. parameters "5, 'X'" gives EXECUTE
                // <db>.<owner>.sp_getLICPlans 5, 'X'.
                lookUpTable = dataLibrary.GetDataTable("EXECUTE " + DBSettings.AppDBName("VMGSys") + "." + DBSettings.DBObjectOwner + "." + lookUpName + " " + parameters);
            }
            catch (SqlException)
            {
                throw;
            }
            catch (OleDbException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Clearing the local in finally has no effect on the returned table; it runs
                // whether or not GetDataTable threw.
                lookUpName = null;
            }

         

            // Reached only when GetDataTable returned, since every catch rethrows, so lookUpTable
            // is always assigned here.
            return lookUpTable;
        }
        /// <summary>
        /// LookUps the data.
        /// </summary>
        /// <remarks>
        /// To fetch the data from the database depending on lookup type and its lookup DAL
        /// </remarks>
        /// <param name="lookUpType">Type of the look up.</param>
        /// <returns>Output Data Table</returns>
        internal DataTable LookUpData(MFLookUpType lookUpType, DBParameters parameters)
        {
            String lookUpName = "";              // sql server specific lookUp Name
            DataTable lookUpTable = null;           // output table
            StringBuilder lookUpFilter = null;		// String builder, used in concatenation logic.
            // The command type starts as Query, so any lookup type not matched by the switch keeps
            // Query with an empty lookUpFilter, and that empty text is still passed on to
            // GetLookUpQueryBased.
            DBCommandType commandType = DBCommandType.Query;    // default command type

            DataView objView = null;
            IDbConnection connection = null;
            CommonLib cDAL = null;
            // Defaults to "0", so the AMC lookup takes the plain full-list query unless a
            // parameter named IsMobi carries the value 1.
            string isMobi = "0";

            try
            {
                lookUpFilter = new StringBuilder();
                switch (lookUpType)
                {
                    case MFLookUpType.AMC:		// AMC				
                        if (parameters != null)
                        {
                            if (parameters.Count > 0)
                            {
                                // Scans every parameter without breaking, so if IsMobi appears
                                // more than once the last one wins; a null Name or Value on any
                                // parameter makes ToString throw NullReferenceException.
                                foreach (DBParameter vBParameter in parameters)
                                {
                                    if (vBParameter.Name.ToString() == "IsMobi")
                                    {
                                        isMobi = vBParameter.Value.ToString();
                                    }
                                }
                            }
                        }
                        // Only the exact text "1" selects the filtered branch; values such as
                        // "true" or " 1" fall through to the full list.
                        if (isMobi == "1")
                        {
                            // A single T-SQL batch: IF EXISTS checks for any DistEmpaAMCs row
                            // whose DistID is in UMDistMast; if so, only those AMCs are returned,
                            // otherwise ELSE returns every AMC; both branches order by AMCShorName
                            // and alias the columns as LookUpID and LookupDescription.
                            string queryString = "if Exists(Select AMCID From " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".DistEmpaAMCs where DistID in (select DistId From " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UMDistMast)) " +
                          "SELECT AMCID AS LookUpID, AMCShorName AS LookupDescription from " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UMAMCMast  where AMCID in (Select AMCID From " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ". DistEmpaAMCs where DistID in (select DistId From " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UMDistMast))" +
                          "ORDER BY AMCShorName else  " +
                          "SELECT AMCID AS LookUpID, AMCShorName AS LookupDescription from " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UMAMCMast ORDER BY AMCShorName";


                            lookUpFilter.Append(queryString);
                        }
                        else
                        {
                            // Full AMC list with the same LookUpID and LookupDescription aliases
                            // as the filtered branch, so callers can bind either result the same
                            // way.
                            lookUpFilter.Append("SELECT AMCID AS LookUpID , AMCShorName AS LookupDescription ");

                            lookUpFilter.Append(" FROM   " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UMAMCMast ORDER BY AMCShorName");
                        }
                        break;

                    case MFLookUpType.FundOfCategoriesOfAMC:		// FundOfCategoriesOfAMC
                        // Stored-procedure cases only record the procedure name and switch
                        // commandType; their arguments come from the caller's DBParameters later,
                        // in GetLookUpSPBased.
                        lookUpName = "spFundOfCateOfAMC";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.IncentivesScheme:
                        lookUpName = "spLookUpIncentivesScheme";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundOfClasses:		// FundOfClasses
                        lookUpName = "spLookUpFundClass";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ObjectiveOfFund:		// Objective Of Fund.
                        // These view names are hard-coded as VMGSYS.dbo, so unlike the
                        // DBSettings-built names they ignore dataLibrary.DBInUse and
                        // DBObjectOwner.
                        lookUpFilter.Append("SELECT  LookUpID , Description AS LookupDescription");
                        lookUpFilter.Append(" FROM  VMGSYS.dbo.vwFundOption");
                        break;			
                    case MFLookUpType.Category:			// Category of Fund.
                        // Returns four class and category columns with no LookUpID or
                        // LookupDescription aliases, so consumers of this lookup must bind by
                        // these column names.
                        lookUpFilter.Append("SELECT FundClasID, FundCateDesc, FundSubCateDesc,FundClasShorName ");

                        lookUpFilter.Append(" FROM   " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".vwCategoryClass");
                        break;
                    case MFLookUpType.HolidayNAV:		// Holiday NAV.
                        lookUpFilter.Append("SELECT LookUpID, Description AS LookupDescription ");
                        lookUpFilter.Append(" FROM  VMGSYS.dbo.vwHolidayNAV");
                        break;
                    case MFLookUpType.Regions:		// Region
                        lookUpFilter.Append("SELECT RegiID AS LookUpID , RegiShorName AS LookupDescription ,RegiName AS LookUpDescName");

                        lookUpFilter.Append(" FROM   " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UMRegiMast");
                        break;
                    case MFLookUpType.Tax:		//tax
                                        // SCTaxMast has no database or owner prefix, so SQL Server
                                        // resolves it in the connection's current database and
                                        // default schema.
                                        lookUpFilter.Append("SELECT TaxID AS LookUpID , TaxTitle AS LookupDescription ");

                    lookUpFilter.Append(" FROM  SCTaxMast");
                        break;

                    case MFLookUpType.SearchArea:		// SearchArea
                        lookUpName = "spLookUpSearchArea";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.CombinedBank:		// Combined Bank.
                        // The third column, LookUpFilter, carries each branch's BankID alongside
                        // the branch ID and name.
                        lookUpFilter.Append("SELECT BranID AS LookUpID , BranName AS LookupDescription , BankID AS LookUpFilter ");

                        lookUpFilter.Append(" FROM   " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".vwCombBran");
                        break;
                    case MFLookUpType.ProcuredBy:		// ProcuredBy
                        lookUpFilter.Append("SELECT ProcBy AS LookUpID , Description AS LookupDescription ");

                        lookUpFilter.Append(" FROM  VMGSys.dbo.vwProcuredBy");
                        break;
                    case MFLookUpType.SubBroker:		// SubBroker
                        // Ordered by SubBrokShorName; most other query-based lookups here add no
                        // ORDER BY, so their row order is whatever the server returns.
                        lookUpFilter.Append("SELECT SubBrokID AS LookUpID , SubBrokShorName AS LookupDescription ");

                        lookUpFilter.Append(" FROM   " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UMSubBrokMast");
                        lookUpFilter.Append(" Order By SubBrokShorName ");
                        break;
                    case MFLookUpType.PrincipalBroker:
                        lookUpName = "spLookUpPrincipalBroker";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.Distributor:
                        lookUpName = "spLookUpDistributor";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ApplicantFolio:
                        lookUpName = "spGetApplicantFolioByHoldingID";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.Folio:
                        lookUpName = "spLookUpFolio";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.TransactionType:
                        lookUpName = "spLookUpTransactionType";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundofAMC:
                        lookUpName = "spLookUpAMCFund";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.PaymentsMode:
                        lookUpFilter.Append("SELECT  PaymMode AS LookUpID, Description AS LookUpDescription ");
                        lookUpFilter.Append(" FROM VMGSys.dbo.vwPaymentMode ");
                        break;
                  
                    case MFLookUpType.Holding:
                        lookUpFilter.Append("SELECT ModeOfHoldID as LookUpID, Description as LookUpDescription ");
                        lookUpFilter.Append(" FROM VMGSys.dbo.vwModeOfHolding");
                        break;
                    case MFLookUpType.FolioOfAMC:
                        lookUpName = "spFolioOfAMCGet";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FolioOfGeneralAMC:
                        lookUpName = "spLookUpFolioOfAMC";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.Funds:
                        lookUpName = "spFundsGet";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundOfAMC:
                        lookUpName = "spFundOfAMCGet";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundOfFolio:
                        lookUpName = "spFundOfFolioGet";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundOfBrokerages:
                        lookUpName = "spFundOfBrokeragesGet";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundOfBrokeragePayables:
                        lookUpName = "spFundOfBrokeragePayablesGet";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundOfBatchUpdate:
                        lookUpName = "spFundOfBatchUpdateGet";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundOfInwardTransaction:
                        lookUpName = "spFundOfInwardTransactionGet";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.InwardTranType:
                        lookUpName = "spREInwardTranType";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.RedeTranType:
                        lookUpName = "spREGetRedeTranType";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.PrinBrok:
                        lookUpName = "spREGetPrinBrok";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.Agency:
                        lookUpName = "spREGetAgency";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.AMClist:
                        lookUpName = "spREGetAMC";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.fundlist:

                        // Prepends a constant column named SELECT holding a false bit on every
                        // row, and aliases the rest to LookUpID, LookupDescription, Fund Type and
                        // Fund Class, ordered by AMC.
                        lookUpFilter.Append("SELECT CAST(0 AS BIT) AS [SELECT], FundID AS LookUpID, AMC, [Fund Short Name] AS LookupDescription, Type As [Fund Type],Class As [Fund Class]");
                        lookUpFilter.Append("FROM  " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".vwFundMast ");
                        lookUpFilter.Append("ORDER BY AMC");
                        break;
                    case MFLookUpType.DistributorBranch:
                        lookUpName = "spREGetDistributorBranch";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.SalesChannel:
                        lookUpName = "spREGetSalesChannel";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.SalesChannelBranch:
                        lookUpName = "spREGetSalesChannelDetails";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.SubBroker2:
                        lookUpName = "spREGetSubBroker";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ObjectiveFund:
                        lookUpName = "spGetObjectiveFund";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.SalesChannelCMP:
                        lookUpName = "spLookUpSalesChannel";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.SaleChannelGroupCMP:
                        lookUpName = "spLookUpSalesChannelGroup";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.Frequency:
                        // Ordered by the view's Sequ column rather than by code or description.
                        lookUpFilter.Append("SELECT FreqCode AS [LookUpID], Description AS [LookupDescription]");
                        lookUpFilter.Append(" FROM  VMGSys.dbo.vwFrequency order by Sequ");
                        break;
                    case MFLookUpType.InterestBenchMarkRate:
                        // Returns RBIMast rows ordered by RBIId ascending, with
                        // InterestPayableDate aliased as LookupDescription.
                        lookUpFilter.Append("SELECT  RBIId as LookUpID , InterestPayableDate AS LookupDescription");
                        lookUpFilter.Append(" FROM  VMGSYS.dbo.RBIMast order by RBIId asc");
                        break;
                    case MFLookUpType.AnalysisBasis:
                        lookUpFilter.Append("SELECT LookUpID, Description AS [LookupDescription]");
                        lookUpFilter.Append(" FROM  VMGSys.dbo.vwAnalysisBasis");
                        break;
                    case MFLookUpType.Appetite:
                        lookUpName = "spLookUpRiskAppetite";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.Scenario:
                        lookUpName = "spLookUpScenario";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.InvestmentPeriod:
                        lookUpFilter.Append("SELECT  LookUpID , Description AS LookupDescription");
                        lookUpFilter.Append(" FROM  VMGSYS.dbo.vwInvestmentPeriods");
                        break;
                    case MFLookUpType.FundCategory:
                        lookUpName = "spLookUpFundCategory";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundSubcategoryGet:
						        lookUpName = "spFundSubcategoryGet";
                        commandType = DBCommandType.StoreProc; 
                        break;
                    case MFLookUpType.UpfrontReconcileStatement:
                        lookUpName = "spLookUpUpfrontReconcileStatement";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.Benchmark:
                        lookUpName = "spLookUpBenchmark";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.InwardFolioAMC:
                        lookUpName = "spInwardFolioAMCGet";
                        commandType = DBCommandType.StoreProc;

                        break;
                    case MFLookUpType.FolioCBUnitsGet:
                        // The only case that does work before the procedure runs: it loads a
                        // DataView from the parameters into a temp table named TempFolio through
                        // CommonLib on a DataLib connection.
                        cDAL = new CommonLib(dataLibrary);
                        connection = dataLibrary.GetConnection();
                        // Requires parameters to be non-null and to contain an entry named
                        // TempFolioTable whose Value is a DataView or null; any other type makes
                        // the cast throw InvalidCastException.
                        objView = (DataView)parameters.Item("TempFolioTable").Value;

                        // A non-empty view goes to CreateTempTable keyed on LookUpID; a null or
                        // zero-row view goes to DropTempTable instead, so an empty selection does
                        // not reuse rows from a previous call.
                        if (objView != null && objView.Count != 0)
                        {
                            cDAL.CreateTempTable(connection, "TempFolio", objView, "LookUpID");
                        }
                        else
                        {
                            cDAL.DropTempTable(connection, "TempFolio");
                        }
                        lookUpName = "spFolioCBUnitsGet";
                        commandType = DBCommandType.StoreProc;

                        // Removes the last parameter, which must be TempFolioTable; if it stayed,
                        // GetLookUpSPBased would treat the DataView as a TempCustomers source and
                        // drop every procedure argument.
                        parameters.Remove(parameters.Count - 1);
                        break;
                    case MFLookUpType.GroupsOfTransaction:
                        lookUpName = "spLookUpGroupsOfTransaction";
                        commandType = DBCommandType.StoreProc;

                        break;
		                        case MFLookUpType.Amc:
                        lookUpName = "spLookUpAMCForm";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.SIPPlan:
                        lookUpName = "sp_SIPDaysByAMCID";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.DistributorDetail:
                        lookUpName = "spLookUpDistributorDetail";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.DistributorDetailMultiForm :
                            lookUpName = "spLookUpDistributorDetailMultiForm";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ApplicationForm:
                        lookUpName = "spLookUpApplicationForm";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundOfPortfolioMaster:
                        lookUpName = "spLookUpFundOfAsseAllo";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.PrincipalBrokerStructure:
                        lookUpName = "spLookUpPrincipalBrokerStructure";
                        commandType = DBCommandType.StoreProc;
                        break ;
                    case MFLookUpType.PrincipalBrokerImport:
                        lookUpName = "spLookUpPrincipalBrokerImport";
                        commandType = DBCommandType.StoreProc ;
                        break;
                    case MFLookUpType.IncentiveComponentPayableScheme:
                        lookUpName = "spLookUpIncentiveCompPayableScheme";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ModeOfPayForInsurance:
                        // SELECT * takes whatever columns the view defines, so these lookups have
                        // no LookUpID or LookupDescription aliases unless the view itself provides
                        // them.
                        lookUpFilter.Append("SELECT * FROM VMGSys.dbo.vwModeOfPayForInsurance");
                        break;
                    case MFLookUpType.InsuCompany:
                        lookUpFilter.Append("SELECT * FROM VMGSys.dbo.vwInsuComp");
                        break;
                    case MFLookUpType.DividendOptionType:
                        lookUpName = "spLookUpDividendOptionType";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.DreamzObjective:
                        lookUpFilter.Append("SELECT * FROM VMGSys.dbo.vwDreamzObjective ");
                        break;
                    case MFLookUpType.FundManager:
                        lookUpName = "spLookUpFundManager";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.SearchDistributor:
                        lookUpName = "spLookUpSearchDistributor";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.SearchSaleChannel:
                        lookUpName = "spLookUpSearchSaleChannel";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.AMCOrFundOrFolio:
                        lookUpName = "spLookUpAMCOrFundOrFolio";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.AMCOrFundOrFolioForPortfolio :
                        lookUpName = "spLookUpAMCOrFundForPortfolio";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.NFO :
                        lookUpName = "spLookUpNFODetailGet";
                        commandType = DBCommandType.StoreProc;
                        break ;
                    case MFLookUpType.DividendHistory:
                        lookUpName = "spDividendHistory";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FundForAMCforClass:
                        lookUpName = "spLookupFundForAMCForClass";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GetAMC:
                        lookUpName = "spLookUpAMC";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.CustomerRating:
                        lookUpName = "spLookUpCustomerRating";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.Member:
                        lookUpName = "spGetAllMembers";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FolioDetails:
                        lookUpName = "spFolioDetailsGet";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.RateCard:
                        // Besides the usual LookUpID and LookUpDescription aliases, each row keeps
                        // its RateCode column.
                        lookUpFilter.Append("SELECT RateCardID as LookUpID, [Description] as LookUpDescription, [RateCode] FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".vwRateCard");
                        break;
                    case MFLookUpType.MultipleMemberDetails :
                        lookUpName = "spMulitipleMemberGet";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GroupMemberDetails:
                        lookUpName = "spGroupMembersGet";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FeePaidPeriod:
                        // DISTINCT gives one row per imported fee period; CONVERT style 103 gives
                        // dd/mm/yyyy text, so the first column reads as two such dates joined by "
                        // to ", newest period first.
                        lookUpFilter.Append("SELECT DISTINCT CONVERT(VARCHAR,FeePaidFromDate, 103) + ' to ' + CONVERT(VARCHAR,FeePaidToDate,103) AS PeriodsAsImported, FeePaidFromDate, FeePaidToDate FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UMTraiCommData ORDER BY FeePaidFromDate DESC, FeePaidToDate DESC");
                        break;
                    case MFLookUpType.GetcmbAMCforClass:
                        lookUpName = "spLookupAMCForClass";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GetARNNo:
                        lookUpName = "spGetARNNo";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FolioID:
                        lookUpName = "spLookUpFolioID";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.MagiPlan:
                        lookUpFilter.Append("SELECT MagiPlanId AS LookUpID , MagiPlanName AS LookupDescription ");

                        lookUpFilter.Append(" FROM   " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".SWMagiPlanMast");
                        lookUpFilter.Append(" Order By MagiPlanName ");
                        break;
                    case MFLookUpType.QuotationNo:
                        lookUpName = "spLookUpQuotation";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.PolicyNo:
                        lookUpName = "spPolicyLookup";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.CWPAMCOrFundOrFolio:
                        lookUpName = "spLookUpCWPAMCOrFundOrFolio";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.UlipPolicyNos:
                        lookUpName = "spLookupUlipPolicyNos";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ScriptCodes:
                        lookUpName = "spLookUpScriptCodes";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.FixInvestmentType:
                        lookUpName = "spLookUpFixInvestmentType";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.IndexationData:
                        lookUpName = "spGetIndexationData";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.CommissionStatementAMCOrFundOrFolio:
                        // Calls the same procedure as CWPAMCOrFundOrFolio, so both lookup types
                        // return the same result for the same parameters.
                        lookUpName = "spLookUpCWPAMCOrFundOrFolio";
                        commandType = DBCommandType.StoreProc;
                        break;
                    
                    case MFLookUpType.UpfrontCommissionSetUpOrder:

                        lookUpName = "spGetBSEMappFund";
                        commandType = DBCommandType.StoreProc;

                        break;
                        // For NSE Stock Order Desk
                    case MFLookUpType.UpfrontCommissionSetUpOrderFromNSE:

                        lookUpName = "spGetNSEMappFund";
                        commandType = DBCommandType.StoreProc;

                        break;
                        
                    case MFLookUpType.MemberListFDOrder:
                        lookUpName = "spGetMembers";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.InsuListFDOrder:
                        lookUpName = "spGetInsuList";
                        commandType = DBCommandType.StoreProc;
                        break;
                    

                    case MFLookUpType.RegionList:
                        lookUpFilter.Append("SELECT RegiID,RegiName");
                        lookUpFilter.Append(" FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UMRegiMast");
                        // Limits the list to the rows whose RegiID is 1 or 2.
                        lookUpFilter.Append(" WHERE RegiID in (1,2) ");
                        break;

                    case MFLookUpType.PrinBrokCommDtl:
                        lookUpName = "spLookUpPrincBrokDetails";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.SalesChannelMultiFormCMP:
                        lookUpName = "spLookUpMultiFormSalesChannel";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.InvestmentSchemeCMP:
                        lookUpName = "spLookUpInvestmentScheme";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.PrincipalBrokerFileStructure:
                        lookUpName = "spLookUpPrinBrokFileStru";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GetDistributorEUIN:
                        lookUpName = "spLookUpGetDistributorEUIN";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.GetSIPPlan:
                        lookUpName = "spGetSIPPlan";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GroupMemberDetailsByMemberID:
                        lookUpName = "spGroupMemberDetailsGetByMemberID";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.LastRowDistSales:
                        lookUpName = "spLastRowDistSale";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GetHolderByPAN:
                        lookUpName = "spGetHolderByPAN";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GetHolderByCNGN:
                        lookUpName = "spCustDetailByPanNo";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.PortfolioMaster:
                        // PortfolioMaster and ModelPortfolioMaster both map to spModelPortFolio.
                        lookUpName = "spModelPortFolio";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ModelPortfolioMaster:
                        lookUpName = "spModelPortFolio";
                        commandType = DBCommandType.StoreProc;  
                        break;
                    case MFLookUpType.CheckTataRetirementFund: 
                         lookUpName = "spCheckTataRetirementFund";
                        commandType = DBCommandType.StoreProc; 
                        break;
                    case MFLookUpType.FileStructureName:
                        lookUpName = "spLookUpStockFileStructure";
                        commandType = DBCommandType.StoreProc; 
                        break;
                    case MFLookUpType.SchoCodeList:
                        lookUpName = "spLookUpScheCodeList";
                        commandType = DBCommandType.StoreProc; 
                        break;
                    case MFLookUpType.CWPMemberListImport:
                        lookUpName = "spGetMemberListFDImport";
                        commandType = DBCommandType.StoreProc; 
                        break;
                    case MFLookUpType.CheckUTICate:
                        lookUpName = "spCheckUTICate";
                        commandType = DBCommandType.StoreProc; 
                        break;

                    case MFLookUpType.NSEScriptListImport:
                        lookUpName = "spGetNSEListStockImport";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.BSEScriptListImport:
                        lookUpName = "spGetBSEListStockImport";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.CheckUntilCancelSIPMinAmount: 
                         lookUpName = "spCheckUntilCancelSIPAMCID";
                        commandType = DBCommandType.StoreProc; 
                        break;
                    case MFLookUpType.SalesChannelMaster: 
                         lookUpName = "spLookUSalChanList";
                        commandType = DBCommandType.StoreProc; 
                        break; 
                    case MFLookUpType.SubBrokerCategory:
                        lookUpName = "spGetSubBrokCategory";
                        commandType = DBCommandType.StoreProc; 
                        break;

                    case MFLookUpType.GetFundsOfFolio:
                        lookUpName = "spGetFundListByFoliID";
                        commandType = DBCommandType.StoreProc; 

                        break; 
                    case MFLookUpType.PaybleType: 
                        lookUpName = "spLookUpBrokPabyTranPeriod";
                        commandType = DBCommandType.StoreProc; 
                        break;
                    case MFLookUpType.FundsOfCategoriesOfCateAndSubCate: 
                        lookUpName = "spFundOfCateAndSubCate";
                        commandType = DBCommandType.StoreProc; 
                        break;

                    case MFLookUpType.SubBrokerMasterBroker: 
                        lookUpName = "spGetSubBrokerList";
                        commandType = DBCommandType.StoreProc; 
                        break;
                    case MFLookUpType.GetFundsOfFundGroupMaster:
                        lookUpName = "spGetFundGrouMastList";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.LookUpEmpList:
                        lookUpName = "spGetSubBrokEmplList";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ByName:
                        lookUpName = "spLookUpSearchSaleChannelByName";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ByARN:
                        lookUpName = "spLookUpSearchSaleChannelByARN";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.ByEUIN:
                        lookUpName = "spLookUpSearchSaleChannelByEUIN";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.CheckHDFCRetirementFund:

                        lookUpName = "spCheckHDFCRetirementFund";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.CheckHDFCGiftFund:

                        lookUpName = "spCheckHDFCGiftFund";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.CommissionType:

                        lookUpName = "spLookUpCommissionType";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.DividentFund:

                        lookUpName = "spLookUpDividentFund";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GetBSEFolioFundDetails:
                        lookUpName = "SpGetBSEFolioFundDetails";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GetGoalMasterForGroup:
                        lookUpName = "SPGETGOALSFORGROUP";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GetLatestNAV:
                        lookUpName = "spGetLatestNAVByFundID";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.GetFundID:
                        lookUpName = "GetFundID";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.CheckICICIKYCRecord:
                        lookUpName = "spGetICICIKYCMaster";
                        commandType = DBCommandType.StoreProc;
                        break;
                    // Lookup for MIS reports to get the PAN corresponding to personal details.
                    case MFLookUpType.ByPersonePAN:
                        lookUpName = "spLookUpPTForMIS";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.GetBrokARNNo:
                        lookUpName = "spGetBrokARNNo";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.GetRMMastRNR:
                        lookUpName = "spGetRMMastRNR";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.ReptMailBackLog:
                        lookUpName = "spReptMailBackLog";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.NSEMapFundForSIP:
                        lookUpName = "spGetNSEMappFundForSIP";
                        commandType = DBCommandType.StoreProc;
                        break;

                    case MFLookUpType.BrokRectInv:
                        lookUpName = "spLookUpBrokRectInvestors";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.BrokRectPeriod:
                        lookUpName = "spLookUpBrokPeriod";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.BSEBROKRECT:
                        lookUpName = "spLookUpBrokRectPeriod";
                        commandType = DBCommandType.StoreProc;
                        break;

		    case MFLookUpType.SIPReturnView:
                        lookUpName = "spSIPReturn";
                        commandType = DBCommandType.StoreProc;
                        break;
                    case MFLookUpType.BankAccounts:
                        lookUpName = "spGetBankAccounts";
                        commandType = DBCommandType.StoreProc;
                        break;
                }
                // Every case leaves commandType as Query or StoreProc, so exactly one branch runs
                // and lookUpTable is assigned before the return.
                if (commandType == DBCommandType.Query)
                {
                    lookUpTable = GetLookUpQueryBased(lookUpFilter.ToString());
                }
                else if (commandType == DBCommandType.StoreProc)
                {
                    // Query-based cases never reach here, so their parameters are ignored; only
                    // stored-procedure cases use what the caller passed.
                    lookUpTable = GetLookUpSPBased(lookUpName, parameters);
                }
            }
            catch (SqlException)
            {
                throw;
            }
            catch (OleDbException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on both success and failure; dropping the builder reference does not affect
                // the table already assigned.
                lookUpFilter = null;
            }

            // A null return cannot come from a failed query, since every exception is rethrown; it
            // is whatever GetDataTable handed back.
            return lookUpTable;
        }


        private DataTable GetLookUpSPBased(String storedProcedureName, DBParameters parameters)
        {
            String queryString = "";                // query executed
            string appDBName = "";
            DataTable lookUpTable = null;
            IDbConnection connection = null;
            CommonLib cDAL = null;
            
            DataView objView = null;
            // Set to 1 once any parameter holds a DataView; it then forces the procedure to be
            // executed with no arguments at all.
            int flgCheck = 0;
            try
            {
                // Construct query from the stored procedures's parameters.
                // For given lookup, search for the stored procedure.
                cDAL = new CommonLib(dataLibrary);
                // Obtained up front because a DataView parameter needs a connection for
                // CreateTempTable before the EXECUTE is issued.
                connection = dataLibrary.GetConnection();

                // With null or empty parameters, queryString stays empty, and the procedure is
                // executed by name alone in the DBInUse database.
                if (parameters != null)
                {
                    if (parameters.Count > 0)
                    {
                        foreach (DBParameter vBParameter in parameters)
                        {
                            // GetType is called on each Value, so a parameter with a null Value
                            // throws NullReferenceException here before any SQL runs.
                            Type vType = vBParameter.Value.GetType();
                            // Strings and DateTimes are written as quoted SQL literals;
                            // DateTime.ToString uses the current culture's format, so the server
                            // must accept that text as a date.
                            if (vType == typeof(DateTime) || vType == typeof(String))
                            {
                                if (vBParameter.Name == "standardinward")
                                {
                                    // Assigns rather than appends, so any arguments collected
                                    // before this parameter are discarded and replaced by the
                                    // fixed triple 0,1,0; the comma added below still separates it
                                    // from later parameters.
                                    queryString = "0,1,0";
                                }
                                else if (vBParameter.Name == "standardoutward")
                                {
                                    // Same as standardinward but replaces the accumulated
                                    // arguments with 0,0,1.
                                    queryString = "0,0,1";
                                }
                                else if (vBParameter.Name == "AppDBName")
                                {

                                    // Captured as the target database instead of an argument, but
                                    // the comma below is still appended, leaving an empty slot
                                    // that the AppDBName branch later strips.
                                    appDBName = vBParameter.Value.ToString();
                                }
                                else
                                {
                                    // Single quotes inside the value are doubled so the whole
                                    // value stays inside one literal; e.g. A'B becomes ' 'A''B' '
                                    // with a space on each side.
                                    queryString = queryString + " '" + vBParameter.Value.ToString().Replace("'", "''") + "' ";
                                }
                            }
                            else
                            {
                                // Non-string, non-date values such as integers are appended
                                // unquoted via ToString; e.g. 5 adds 5.
                                queryString += vBParameter.Value.ToString();
                            }
                            // A comma follows every parameter, including AppDBName,
                            // standardinward, standardoutward and DataViews, so the list always
                            // ends with one comma.
                            queryString += ",";
                            // A DataView goes to a temp table named TempCustomers keyed on
                            // LookUpID and resets the text built so far; later parameters still
                            // append, but flgCheck discards them after the loop.
                            if (vType == typeof(DataView))
                            {
                                objView = vBParameter.Value as DataView;
                                cDAL.CreateTempTable(connection, "TempCustomers", objView, "LookUpID");
                                queryString = "";
                                flgCheck = 1;
                            }

                        }
                        // Strips the final comma; e.g. int 5 then string X gives "5, 'X' ," before
                        // and "5, 'X' " after.
                        if (flgCheck == 0)
                        {

                            queryString = queryString.Substring(0, queryString.Length - 1);
                        }
                        else
                        {
                            // Any DataView parameter means the procedure gets no arguments and
                            // must read its input from TempCustomers.
                            queryString = "";
                        }
                    }
                }
                // An empty appDBName means no AppDBName parameter was seen, so the procedure runs
                // in the DataLib's DBInUse database with the owner from DBSettings.
                if (appDBName == "")
                {

                    lookUpTable = dataLibrary.GetDataTable("EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + "." + storedProcedureName + " " + queryString);
                }
                else
                {

                    if (queryString != "")
                    {

                        // Drops the first character, which is the comma left by AppDBName's empty
                        // slot when that parameter came first; e.g. AppDBName then 5 builds ",5,"
                        // then ",5", then "5".
                        queryString = queryString.Remove(0,1);
                    }
                    connection = dataLibrary.GetConnection();
                    // Uses the caller-supplied database name verbatim in the three-part procedure
                    // name.
                    lookUpTable = dataLibrary.GetDataTable("EXECUTE " + appDBName + "." + DBSettings.DBObjectOwner + "." + storedProcedureName + " " + queryString);
                }

                return lookUpTable;

            }
            catch (SqlException)
            {
                throw;
            }
            catch (OleDbException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Clearing the local in finally does not affect the table already returned.
                queryString = "";
            }
        }


        /// <summary>
        /// Passes the SQL text built by LookUpData straight to GetDataTable with no parameters, so
        /// the text must be complete and self-contained.
        /// </summary>
        private DataTable GetLookUpQueryBased(String queryString)
        {
            DataTable lookUpTable = null;

            try
            {
                lookUpTable = dataLibrary.GetDataTable(queryString);
            }
            catch (SqlException)
            {
                throw;
            }
            catch (OleDbException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            // Now return the output data table to the caller.
            return lookUpTable;
        }



    }

}
