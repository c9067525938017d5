/*
 * Runs lookup queries by mapping a lookup type to a stored procedure name and executing it as a
 * text EXECUTE statement built from the caller's parameters. LookUpMI is the entry point: it holds
 * a DataLib and, on each call, creates a fresh helper, hands it that DataLib and delegates to it.
 * The page helpers choose the procedure in a switch, and GetLookUpSPBased turns the parameters
 * into the argument list, loading a non-empty DataView named SelectedView into a TempLookup temp
 * table before the statement runs. DataLibrary must be set before any lookup, because the helpers
 * use it for connections, temp tables and execution.
 */
using System;
using System.Data;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.MF;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.MF;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MF;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MF
{
	/// <summary>
	/// Stateless apart from dataLibrary, so the same instance can serve several lookups once
	/// DataLibrary is assigned; each call builds its own helper object.
	/// </summary>
	public class LookUpMI : ILookUpDALMI
	{
		/// <summary>
		/// Stays null until the DataLibrary setter runs, and is passed as is to each helper.
		/// </summary>
		DataLib dataLibrary=null;
		public LookUpMI()
		{
		}

		/// <summary>
		/// Returns the DataTable built by LookUpItemMI for this lookup type, using the same DataLib
		/// this object holds.
		/// </summary>
		public System.Data.DataTable LookUpData(MILookUpType lookUpType, DBParameters parameters)
		{
			LookUpItemMI objLookUp = new LookUpItemMI();
			objLookUp.DataLibrary = this.dataLibrary;
			return objLookUp.LookUpData(lookUpType, parameters);
		}
		public System.Data.DataSet LookUpPageData(MILookUpType lookUpType, DBParameters parameters)
		{
			LookupPageItemMI objLookUpDS = new LookupPageItemMI();
			objLookUpDS.DataLibrary = this.dataLibrary;
			return objLookUpDS.LookUpPageData(lookUpType, parameters);
		}
		/// <summary>
		/// Same as the two-argument overload, but passes null for the parameters.
		/// </summary>
		public System.Data.DataTable LookUpData(MILookUpType lookUpType)
		{
			LookUpItemMI objLookUp = new LookUpItemMI();
			objLookUp.DataLibrary = this.dataLibrary;
			return objLookUp.LookUpData(lookUpType, null);
		}
		public DataLib DataLibrary
		{
			get
			{
				return this.dataLibrary;
			}
			set
			{
				this.dataLibrary = value;
			}
		}
	}
	/// <summary>
	/// Paged lookups for MFLookUpType; unlike LookupPageItemMI, it receives its DataLib through the
	/// constructor.
	/// </summary>
	internal class LookUpPageItem
	{
		#region Fields
		private DataLib dataLibrary = null;
		#endregion
		#region Constructors
		internal LookUpPageItem(DataLib dataLib)
		{
			try
			{
				dataLibrary = dataLib;
			}
			catch (System.Data.SqlClient.SqlException)
			{
				throw;
			}
			catch (System.Data.OleDb.OleDbException)
			{
				throw;
			}
			catch (System.Exception)
			{
				throw;
			}
		}
		#endregion

		/// <summary>
		/// Resolves the procedure name in the switch and then runs it through GetLookUpSPBased,
		/// returning that DataSet; a lookup type with no case leaves sp empty, so the statement is
		/// built with no procedure name.
		/// </summary>
		internal System.Data.DataSet LookUpPageData(MFLookUpType lookUpType, DBParameters parameters)
		{
			DataSet dsLookUp=null;
			string sp="";
			DataView dv = null;
			IDbConnection dbCon=null;
			CommonLib objCommon=null;

			try
			{
				switch (lookUpType)
				{
					case MFLookUpType.folio:
						sp="spLookUpFolioPaging";
						break;
					case MFLookUpType.fund:
						sp="spLookupFundPaging";
						break;
					case MFLookUpType.FundOfAssetAllocation:
						sp="spLookUpPagingFundOfAsseAllo";
						break;
					case MFLookUpType.AMC:
						sp="spLookUpAMCPaging";
						break;
					case MFLookUpType.incentiveScheme :
						sp="spLookUpIncentivesSchemePaging";
						break;
					case MFLookUpType.fundClass:
						sp="spLookUpFundClassPaging";
						break;
					case MFLookUpType.distributor:
						sp="spLookUpDistributorPaging";
						break;
					case MFLookUpType.salesChannel:
						sp="spLookUpSalesChannelPaging";
						break;
					case MFLookUpType.RMUser:
						sp="spGetRMMastListSearch";
						break;
					case MFLookUpType.principalBroker:
						sp="spLookUpPrincipalBrokerPaging";
						break;
					case MFLookUpType.FolioOfAMC:
						sp="spLookupFolioOfAMCPaging";
						break;
					case MFLookUpType.FundOfAMC:
						sp="spLookupFundOfAMCPaging";
						break;
					case MFLookUpType.BranchesOfPrinBroker:
						sp="spLookupBranOfPrinBrokPaging";
						break;
					case MFLookUpType.FundOfFolio :
						sp="spLookupFundOfFolioPaging";
						break;
					case MFLookUpType.RegistrarBranches :
						sp="spLookUpRegistrarBranchesPaging";
						break;
					case MFLookUpType.AMCBranches :
						sp="spLookUpAMCBranchesPaging";
						break;
					case MFLookUpType.FundOfBrokerage :
						sp="spLookupFundOfBrokeragesGetPaging";
						break;
					case MFLookUpType.FundOfBrokeragePayables :
						sp="spLookupFundOfBrokeragePayablesGetPaging";
						break;
					case MFLookUpType.incentiveCompPayableScheme :
						sp="spLookUpIncentiveCompPayableSchemePaging";
						break;
					case MFLookUpType.FundReturn :
						sp="spLookUpFundReturnPaging";
						break;
					case MFLookUpType.MagiPlanDreamz :
						sp="spMagiPlanDreamzGetPaging";
						break;
					case MFLookUpType.FreedomUlip :
						sp="spFreedomUlipQuotationListGetPaging";
						break;
					case MFLookUpType.WealthYatra :
						sp="spWealthQuotationListGetPaging";
						break;
                    case MFLookUpType.SIPCustomers:
                        sp = "spLookUpSIPCustomersGetPaging";
		 				break;
		 			case MFLookUpType.FundOfAMCwithNAV : 
								sp="spLookupFundOfAMCwithNAVPaging";	
		 					break;
		 			case MFLookUpType.RecentDividendPayout : 
								sp="spRecentDividendPaging";
		 					break;
                    // This case prepares TempLookup itself from the tempCustomer parameter before
                    // the generic execution step runs.
                    case MFLookUpType.FolioCBUnits:
                        objCommon = new CommonLib(dataLibrary);
                        dbCon = dataLibrary.GetConnection();
                        // The cast requires a parameter named tempCustomer whose value is a
                        // DataView or null.
                        dv = (DataView)parameters.Item("tempCustomer").Value;
                        if ((dv != null) && (dv.Count != 0))
                        {
                            objCommon.CreateTempTable(dbCon, "TempLookup", dv, "LookUpID");
                        }
                        else
                        {
                            // With no rows to load, TempLookup is dropped.
                            objCommon.DropTempTable(dbCon, "TempLookup");
                        }

                        sp = "spFolioCBUnitsGet";
                        // Removes the parameter at the last index, so it is not serialised into
                        // the argument list.
                        parameters.Remove(parameters.Count - 1);
                        // This assignment replaces the earlier one, so spLookUpFolioLedger is the
                        // procedure that runs for FolioCBUnits.
                        sp = "spLookUpFolioLedger";
                        break;
                    case MFLookUpType.IFACount:
                        sp = "spCountForIFAApp";
                        break;
				}
				// Every case, including FolioCBUnits, ends here with the chosen name and the
				// possibly shortened parameter list.
				dsLookUp = GetLookUpSPBased(sp, parameters);
			}
			catch (System.Data.SqlClient.SqlException)
			{
				throw;
			}
			catch (System.Data.OleDb.OleDbException)
			{
				throw;
			}
			catch (System.Exception)
			{
				throw;
			}
			return dsLookUp;
		}

		/// <summary>
		/// Builds "EXECUTE database.owner.procedure args" and runs it as CommandType.Text.
		/// Arguments keep the order of the parameter collection. For example, "abc", 10 and a
		/// DataView give "'abc',10," before the final trim, then "'abc',10".
		/// </summary>
		private DataSet GetLookUpSPBased(string storedProcedureName, DBParameters parameters)
		{
			DataSet dsLookUp=null;
			string lookUpParams = "";
			DataView dv=null;
			bool appendComma=true;
			CommonLib objCommon=null;
			IDbConnection dbCon=null;
			
			try
			{
				// With null or empty parameters, lookUpParams stays empty and the procedure is
				// executed with no arguments.
				if(parameters!=null && parameters.Count>0)
				{
					foreach(DBParameter parameter in parameters)
					{
						Type tObj=parameter.Value.GetType();
						// Each Value must be non-null, since GetType is called on it. Strings and
						// DateTimes are trimmed, have single quotes doubled and are wrapped in
						// quotes; other types are trimmed ToString text without quotes.
						if(tObj==typeof(System.DateTime) || tObj==typeof(System.String))
							lookUpParams=lookUpParams + "'" + parameter.Value.ToString().Trim().Replace("'", "''") + "'";
                        else if(tObj==typeof(System.Data.DataView))
                        {
                            objCommon = new CommonLib(dataLibrary);
                            dbCon = dataLibrary.GetConnection();
                            // Only a DataView named SelectedView with at least one row fills
                            // TempLookup, keyed on LookUpID; any other DataView adds nothing.
                            if (parameter.Name == "SelectedView")
                            {
                                dv = (DataView)parameter.Value;
                                if (dv != null)
                                {
                                   if (dv.Count != 0) 
                                   {
                                        objCommon.CreateTempTable(dbCon, "TempLookup", dv, "LookUpID");
                                    }
                                }
                            }
                            // A DataView contributes no argument text, so its comma is skipped
                            // once and the flag is reset for the next parameter.
                            appendComma=false;
                        }
						else
						{
							lookUpParams= lookUpParams + parameter.Value.ToString().Trim();
						}

						if(appendComma)
						{
							lookUpParams = lookUpParams + ",";
						}
						else
						{
							appendComma=true;
						}
					}
					// Drops the last character, which is the trailing comma when the last argument
					// added text. If every parameter is a DataView the string is empty and
					// Substring throws ArgumentOutOfRangeException.
					lookUpParams=lookUpParams.Substring(0, lookUpParams.Length-1);
				}
                // The database name comes from DBSettings for the DataLib's DBInUse, which makes
                // the call a three-part name.
                dsLookUp = dataLibrary.ExecuteDataset(CommandType.Text, "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + "." + storedProcedureName + " " + lookUpParams);
			}
			catch (System.Data.SqlClient.SqlException)
			{
				throw;
			}
			catch (System.Data.OleDb.OleDbException)
			{
				throw;
			}
			catch (System.Exception)
			{
				throw;
			}
			return dsLookUp;
		}
	}
	/// <summary>
	/// Paged lookups for MILookUpType; DataLibrary must be assigned after construction, as LookUpMI
	/// does.
	/// </summary>
	internal class LookupPageItemMI
	{
		#region Fields
		private DataLib dataLibrary = null;
		#endregion
		#region Constructors
		 internal LookupPageItemMI()
		{
		}
		#endregion
		public DataLib DataLibrary
		{
			get
			{
				return this.dataLibrary;
			}
			set
			{
				this.dataLibrary = value;
			}
		}
		/// <summary>
		/// Same flow as the MF helper, but with no case that prepares temp tables itself.
		/// </summary>
		internal System.Data.DataSet LookUpPageData(MILookUpType lookUpType, DBParameters parameters)
		{
			DataSet dsLookUp=null;
			string sp="";
			try
			{
				switch (lookUpType)
				{
					case MILookUpType.Insurer:
						sp="spLookUpInsurerPaging";
						break;
					case MILookUpType.Product:
						sp="spLookUpProductPaging";
						break;
					case MILookUpType.policyProduct:
						sp="spLookUpPolicyProductPaging";
						break;
					case MILookUpType.InsurerBranch:
						sp="spLookUpInsurerBranchPaging";
						break;
					case MILookUpType.Agency:
						sp="spLookUpAgencyPaging";
						break;
					case MILookUpType.policy:
						sp="spLookUpPolicyPaging";
						break;
					// CustWithPolicy and SXCombData run the same procedure.
					case MILookUpType.CustWithPolicy:
						sp="spLookUpSXCombDataPaging";
						break;
					case MILookUpType.InsurerFund:
						sp="spLookUpInsurerFundPaging";
						break;
					case MILookUpType.SXCombData:
						sp="spLookUpSXCombDataPaging";
						break;
					case MILookUpType.ProductGroup:
						sp="spLookUpProductGroupPaging";
						break;
					case MILookUpType.SalesChannel:
						sp="spLookUpSalesChannelPaging";
						break;
					case MILookUpType.CompInsCouncelors:
						sp="spLookupCompInsuCouncelorPaging";
						break;
					case MILookUpType.ProductBrochure:
						sp="spLookUpProdBrochurePaging";
						break;
					case MILookUpType.PremiumMode:
						sp="spLookUpPremiumModePaging";
						break;
					case MILookUpType.CustomerRating:
						sp="spLookUpCustomerRatingPaging";
						break;
				}

				// An unmatched lookup type reaches this call with sp still empty.
				dsLookUp=GetLookUpSPBased(sp, parameters);

			}
			catch (System.Data.SqlClient.SqlException)
			{
				throw;
			}
			catch (System.Exception)
			{
				throw;
			}
			return dsLookUp;
		}

		/// <summary>
		/// Same serialisation as LookUpPageItem.GetLookUpSPBased, except that FilterTable
		/// parameters are ignored.
		/// </summary>
		private DataSet GetLookUpSPBased(string storedProcedureName, DBParameters parameters)
		{
			DataSet dsLookUp=null;
			string lookUpParams = "";
			DataView dv=null;
			bool appendComma=true;
			CommonLib objCommon=null;
			IDbConnection dbCon=null;
			
			try
			{
				if(parameters!=null && parameters.Count>0)
				{
					foreach(DBParameter parameter in parameters)
					{
						// A FilterTable parameter adds neither a value nor a comma, and its Value
						// is never read.
						if(parameter.Name == "FilterTable")
						{
							continue;
						}
						Type tObj=parameter.Value.GetType();
						if(tObj==typeof(System.DateTime) || tObj==typeof(System.String))
							lookUpParams=lookUpParams + "'" + parameter.Value.ToString().Trim().Replace("'", "''") + "'";
                        else if (tObj == typeof(System.Data.DataView))
                        {
                            objCommon = new CommonLib(dataLibrary);
                            dbCon = dataLibrary.GetConnection();
                            if (parameter.Name == "SelectedView")
                            {
                                dv = (DataView)parameter.Value;
                                if (dv != null)
                                {
                                    if (dv.Count != 0) 
                                    {
                                        objCommon.CreateTempTable(dbCon, "TempLookup", dv, "LookUpID");
                                    }
                                }
                            }
                            appendComma=false;
                        }
						else
						{
							lookUpParams= lookUpParams + parameter.Value.ToString().Trim();
						}

						if(appendComma)
						{
							lookUpParams = lookUpParams + ",";
						}
						else
						{
							appendComma=true;
						}
					}
					lookUpParams=lookUpParams.Substring(0, lookUpParams.Length-1);
				}
                // The argument list keeps the collection order, minus any FilterTable and DataView
                // entries.
                dsLookUp = dataLibrary.ExecuteDataset(CommandType.Text, "EXECUTE " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + "." + storedProcedureName + " " + lookUpParams);
			}
			catch (System.Data.SqlClient.SqlException)
			{
				throw;
			}
			catch (System.Exception)
			{
				throw;
			}
			return dsLookUp;
		}
	}
}
