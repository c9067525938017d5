/*
 * Turns a lookup type into one database read and returns the rows as a DataTable. LookUpData picks
 * one of two paths for each type: the name of a stored procedure that gets the caller's parameters
 * as positional literals through GetLookUpSPBased, or a SQL text query with named parameters that
 * runs through GetLookUpQueryBased. Text queries name their tables in full, using
 * DBSettings.SysDBName or DBSettings.AppDBName(dataLibrary.DBInUse) plus DBSettings.DBObjectOwner.
 * ParameterList turns comma-separated id lists into named parameters for IN clauses. The shared
 * dataLibrary field must be set through DataLibrary before any lookup runs. For a few types the
 * result's [Select] column is then retyped to Boolean.
 */
using System;
using System.Data;
using System.Text;
using Bralerio.AppServices.Exception;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.MF;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MF
{
	/// <summary>
	/// DALClass that is responsible for providing data for quoting in MI
	/// </summary>
	public class LookUpItemMI
	{
		/// <summary>
		/// Every lookup reads DBInUse from this object and runs its SQL through it, so it must be
		/// assigned through DataLibrary before LookUpData is called; the constructor leaves it
		/// null.
		/// </summary>
		DataLib dataLibrary = null;
		
		/// <summary>
		/// Public property dataLibrary
		/// </summary>
		public DataLib DataLibrary
		{
			get
			{
				return dataLibrary;
			}
			set
			{
				dataLibrary = value;
			}
		}
		/// <summary>
		///  Constructor
		/// </summary>
		public LookUpItemMI()
		{
			
		}
		/// <summary>
		/// This method is responsible for retrieving the Look up based on the look up 
		/// type
		/// </summary>
		/// <param name="lookUpType">MILookUpType</param>
		/// <param name="parameters">DBParameters</param> 
		/// <returns> DataTable </returns>
		/// 
		internal DataTable LookUpData(MILookUpType lookUpType, DBParameters parameters)
		{
			DataTable dataTable = null;
			string storedProcedureName = "";			
			StringBuilder queryString = new StringBuilder();			
			DBParameters queryParameters = new DBParameters();
			// Text is the default, so cases that only append to queryString take the text path
			// without setting it; storedProcedureName is read only on the procedure path and
			// queryParameters only on the text path.
			DBCommandType dBCommandType = DBCommandType.Text;
			switch (lookUpType)
			{
				// Cases that only name a procedure pass the caller's parameters through unchanged;
				// GetLookUpSPBased writes them as literals in collection order and ignores their
				// names.
				case MILookUpType.CommonLookUp:
					//Common Lookup
					storedProcedureName = "spLookUpCommon";
					dBCommandType = DBCommandType.StoredProcedure;
					break;
				case MILookUpType.GroupCode:
					//Group Code Lookup for Setup
					StringBuilder groupCode = new StringBuilder();
					// The first parameter's value must be a DataView; its LookUpID values are
					// joined with commas and written back in place of the view. For example, rows
					// with LookUpID 3, 7 and 9 give "3,7,9". This cast sits outside any try block,
					// so a failure here is not wrapped in the application exception.
					if(parameters!=null)
					{						
						DataView DView = (DataView)parameters.Item(0).Value;						
						for(int i=0;i<DView.Count;i++)
						{
							// Only the first id goes in without a leading comma, so the list never
							// starts or ends with a separator; an empty view gives an empty
							// string.
							if(i==0)
							{
								groupCode.Append(DView[i].Row["LookUpID"].ToString());
							}
							else
							{
								groupCode.Append(",");
								groupCode.Append(DView[i].Row["LookUpID"].ToString());
							}							
							
						}
						// This changes the caller's own parameter object, so after the call its
						// first item holds the joined string instead of the DataView.
						parameters.Item(0).Value = groupCode.ToString();	
					}					
					storedProcedureName = "spLookUpGroupCodes";								
					dBCommandType = DBCommandType.StoredProcedure;		
					break;	
				case MILookUpType.LookUpREInsurer:	
					storedProcedureName = "spLookUpREInsurer";								
					dBCommandType = DBCommandType.StoredProcedure;		
					break;
				case MILookUpType.InsuName:
					// Each row gets a literal 0 as [Select] and the id and text as LookUpID and
					// LookupDescription, the column names the selection-style lookups in this
					// class share.
					queryString.Append("SELECT 0 as [Select], A.InsuID as [LookUpID], A.InsuName AS [LookupDescription] ,");
					queryString.Append("A.InsuShorName,A.InsuWebSiteURL as WebSite");
					queryString.Append(" From " + DBSettings.SysDBName+"."+DBSettings.DBObjectOwner+".UXInsuMast AS A ");
					
					// The always-true condition lets the optional filter below begin with "and"
					// whether or not it is added.
					queryString.Append(" Where 1 = 1 ");
					
					if(parameters!=null)
					{
						// The value is turned into text and then into a bool, so it must read True
						// or False in any case; other text throws FormatException. When it is
						// true, rows whose InsuShorName begins with LIC are left out.
						bool bView= Convert.ToBoolean(parameters.Item("ShowLic").Value.ToString());
						if(bView)
						{
							queryString.Append(" and A.InsuShorName not like 'LIC%'");
						}
					}

					queryString.Append(" Order by InsuName Asc ,InsuShorName Asc ");
					break;
				
				case MILookUpType.InsurerNameCode:
					//Insurer Code Lookup for Setup
					queryString.Append("SELECT 0 as [Select], A.InsuID as [LookUpID], A.InsuShorName AS [LookupDescription] ,");
					queryString.Append("A.InsuShorName,A.InsuWebSiteURL as WebSite");
					queryString.Append(" From " + DBSettings.SysDBName+"."+DBSettings.DBObjectOwner+".UXInsuMast AS A ");
					
					queryString.Append(" Where 1 = 1 ");
					
					if(parameters!=null)
					{
						bool bView= Convert.ToBoolean(parameters.Item("ShowLic").Value.ToString());
						if(bView)
						{
							queryString.Append(" and A.InsuShorName not like 'LIC%'");
						}
					}

					queryString.Append(" Order by InsuName Asc ,InsuShorName Asc ");
					break;
				
				case MILookUpType.InsuNameNew:
					//Insurer Look Up for Setup
					queryString.Append("SELECT 0 as [Select], InsuID as [LookUpID], InsuName AS [LookupDescription],");				
					queryString.Append(" InsuShorName,InsuWebSiteURL as WebSite FROM "+ DBSettings.SysDBName+"."+DBSettings.DBObjectOwner+".UXInsuMast ");
					queryString.Append(" Order by InsuName ASC ");
					break;
				case MILookUpType.LookupProductsMIQueried:
					// The inner join to UXPolicy in the application database limits the result to
					// products referenced by at least one policy row there. Without parameters,
					// every such product is returned.
					if(parameters==null)
					{
						queryString.Append("SELECT 0 as [Select], A.ProdID as [LookUpID],A.ProdName AS LookupDescription ");
						queryString.Append(",A.ProdShorName, B.InsuName, A.ProdTypeCode ,UnitLink");
						queryString.Append(" FROM  ("+DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner+".UXPolicy P ");
						queryString.Append(" INNER Join "+DBSettings.SysDBName+"."+DBSettings.DBObjectOwner+".UXProdMast AS A ");
						queryString.Append(" On P.ProdID = A.prodID) ");
						queryString.Append(" INNER JOIN " + DBSettings.SysDBName+"."+DBSettings.DBObjectOwner+".UXInsuMast AS B ON A.InsuID=B.InsuID");
						queryString.Append(" ORDER BY A.ProdName ASC , A.ProdShorName ASC  ");
					}
					else
					{
						// The first parameter may hold one insurer id or a comma-separated list.
						// For example, "4,12" becomes IN (@InsuID0,@InsuID1) with two named
						// parameters added.
						string insuId = parameters.Item(0).Value.ToString();
						queryString.Append("SELECT 0 as [Select], A.ProdID as [LookUpID],A.ProdName AS LookupDescription ");
						queryString.Append(",A.ProdShorName, B.InsuName, A.ProdTypeCode ,UnitLink");
						queryString.Append(" FROM  ("+DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner+".UXPolicy P ");
						queryString.Append(" INNER Join "+DBSettings.SysDBName+"."+DBSettings.DBObjectOwner+".UXProdMast AS A ");
						queryString.Append(" On P.ProdID = A.prodID) ");
						queryString.Append(" INNER JOIN " + DBSettings.SysDBName+"."+DBSettings.DBObjectOwner+".UXInsuMast AS B ON A.InsuID=B.InsuID");
						queryString.Append(" WHERE A.InsuID IN ("+ParameterList(queryParameters, "InsuID", insuId)+")");
						queryString.Append(" ORDER BY A.ProdName ASC , A.ProdShorName ASC  ");
					}
					break;
				case MILookUpType.LookupProducts:
					// With no parameters, every product is returned together with its insurer's
					// name.
					if(parameters==null)
					{
                            queryString.Append("SELECT 0 as [Select], A.ProdID as [LookUpID],A.ProdName AS LookupDescription ,A.ProdShorName, B.InsuName, A.ProdTypeCode ,UnitLink");
                            queryString.Append(" FROM " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXProdMast AS A ");
                            queryString.Append(" INNER JOIN " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXInsuMast AS B ON A.InsuID=B.InsuID");
                            queryString.Append(" ORDER BY A.ProdName ASC ,A.ProdShorName ASC ");                     
					}
					else
					{
						string insuId = parameters.Item(0).Value.ToString();						
						// The category filter runs only when a second parameter named
						// ProductCategory is present. The columns in this branch leave out
						// ProdTypeCode and UnitLink.
						if(parameters.Count >= 2 && parameters.Item(1).Name == "ProductCategory")
                        {
                            if (Convert.ToString(parameters.Item(1).Value).Trim() != "")
                            {
                                // tblCount is the number of category ids requested. A product is
                                // kept only when its count of matching group mappings equals this
                                // number. For example, "2,5" gives 2: a product mapped to groups 2
                                // and 5 counts 2 and stays, while one mapped only to group 2
                                // counts 1 and is dropped.
                                int tblCount = Convert.ToString(parameters.Item(1).Value).Trim().Split(',').Length;
                                queryString.Append(" SELECT 0 as [Select], A.ProdID as [LookUpID],A.ProdName AS LookupDescription ,A.ProdShorName, B.InsuName");
                                queryString.Append(" FROM (" + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXProdMast AS A ");
                                queryString.Append(" INNER JOIN " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXInsuMast AS B ON A.InsuID=B.InsuID) ");
                                queryString.Append(" INNER JOIN (SELECT ProdId FROM");
                                // The subquery counts, for each product, the mapping rows whose
                                // ProdGrouId is in the requested list. It uses the ProdGrouId
                                // prefix for its parameter names, so they cannot clash with the
                                // InsuID names added below.
                                queryString.Append(" (SELECT P.ProdId,COUNT(M.ProdGrouId) AS cntProduct");
                                queryString.Append(" FROM " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXProdMast P ");
                                queryString.Append(" INNER JOIN " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXProdGrouNameMapp M ON P.ProdId= M.ProdId");
                                queryString.Append(" WHERE M.ProdGrouId IN (" + ParameterList(queryParameters, "ProdGrouId", Convert.ToString(parameters.Item(1).Value).Trim()) + ") Group By P.ProdId) AS sub");
                                queryString.Append(" WHERE sub.cntProduct=" + tblCount + ") AS C ON A.ProdId=C.ProdId");
                            }
                            else
                            {
                                // With a blank category list, no group join is made and only the
                                // insurer filter below can narrow the rows.
                                queryString.Append(" SELECT 0 as [Select], A.ProdID as [LookUpID],A.ProdName AS LookupDescription ,A.ProdShorName, B.InsuName");
                                queryString.Append(" FROM " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXProdMast AS A ");
                                queryString.Append(" INNER JOIN " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXInsuMast AS B ON A.InsuID=B.InsuID");
                            }
                            // In this branch the insurer filter is added only when the first
                            // parameter is not blank, so a blank insurer with categories returns
                            // products of every insurer.
                            if (Convert.ToString(parameters.Item(0).Value).Trim() != "")
                            {
                                queryString.Append(" WHERE B.InsuID IN (" + ParameterList(queryParameters, "InsuID", insuId) + ")");
                            }
                            queryString.Append(" ORDER BY A.ProdName ASC ,A.ProdShorName ASC ");
                        }
                        else
                        {
                            // Without a ProductCategory parameter, the first parameter always
                            // becomes an insurer IN filter, and the extra columns are kept.
                            queryString.Append("SELECT 0 as [Select], A.ProdID as [LookUpID],A.ProdName AS LookupDescription ,A.ProdShorName, B.InsuName, A.ProdTypeCode ,UnitLink");
                            queryString.Append(" FROM " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXProdMast AS A ");
                            queryString.Append(" INNER JOIN " + DBSettings.SysDBName + "." + DBSettings.DBObjectOwner + ".UXInsuMast AS B ON A.InsuID=B.InsuID");
                            queryString.Append(" WHERE A.InsuID IN (" + ParameterList(queryParameters, "InsuID", insuId) + ")");
                            queryString.Append(" ORDER BY A.ProdName ASC ,A.ProdShorName ASC ");
                        }
					}
					break;
				case MILookUpType.LookupProdsOfInsurer:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName ="spLookUpProductOfInsurer";
					break;
				case MILookUpType.LookupProdsOfTermInsurer:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName ="spLookUpProductOfTermInsurer";
					break;
				case MILookUpType.LookupPolicyNumbers:
                    // No parameters, or a first parameter named ShowLic, selects
                    // spLookUpPolicyNew; any other first parameter selects spLookUpPolicy. The
                    // parameters themselves are passed on unchanged either way.
                    if (parameters == null)
                    {
                        storedProcedureName = "spLookUpPolicyNew";
                        dBCommandType = DBCommandType.StoredProcedure;
                    }
                    else
                    {
                        if (parameters.Item(0).Name == "ShowLic")
                        {
                            storedProcedureName = "spLookUpPolicyNew";
                            dBCommandType = DBCommandType.StoredProcedure;
                        }
                        else
                        {
                            dBCommandType = DBCommandType.StoredProcedure;
                            storedProcedureName = "spLookUpPolicy";
                        }
                    }										
					break;
				case MILookUpType.LookupPolicyDetail:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName ="spLookUpPolicyDetails";
					break;

				case MILookUpType.LookUpUlipPolicy:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName ="spLookUpUlipPolicy";
					break;

                case MILookUpType.LookUpUlip:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpUlip";
                    break;

				case MILookUpType.LookupProdFundMapp:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName ="spLookUpProdFundMapping";
					break;
				
				case MILookUpType.LookUpInsuProdFund:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName ="spLookUpInsuProdFund";	
					break;
				
				case MILookUpType.StringPaymMode:
					// These cases run SpLookUpSXCombData as a text batch with a fixed label as its
					// only argument; the label picks which list comes back, and the caller's
					// parameters are not used.
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner
						+ ".SpLookUpSXCombData 'Payment Modes'");
					break;
				case MILookUpType.PremiumTransactionType:
					queryString.Append(" Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'Premium Transaction Types'");
					break;
				
				case MILookUpType.StringPremMode:
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						       + ".SpLookUpSXCombData 'Premium Modes'");	
					break;
				case MILookUpType.ProdPremPayMode :
					dBCommandType = DBCommandType.StoredProcedure;							
					storedProcedureName = "spLookUpProdPremPayMode";
					break;
				case MILookUpType.PolicyStatus:				
					queryString.Append("Execute "  + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'Policy Status'");
					break;
				
				case MILookUpType.NavLookUp:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpNAV";	
					break;
				case MILookUpType.NavForLatestTranDate:
					// The procedure is chosen only when parameters are supplied; with null, the
					// type stays Text and queryString stays empty.
					if(parameters!=null)
					{
						dBCommandType=DBCommandType.StoredProcedure;
						storedProcedureName="spNAVForLatestTranDateGet";
					}
					break;
				case MILookUpType.NomineeTypes:
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'Nominee Types'");
					break;

				case MILookUpType.CashFlowTypes:
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'CashFlow Types'");
					break;

				case MILookUpType.PeriodUnits :
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'Period Units'");
					break;
				case MILookUpType.ProductRider :		 
					//Rider Look Up for Setup		
					if(parameters.Count>1)
					{
						dBCommandType = DBCommandType.StoredProcedure;
						storedProcedureName = "spPolicyRiderDataGet";
					}
					else 
					if(parameters.Item(0).Name=="ProdID")
					{
						// A single parameter named ProdID reads riders from vwInsuProdRide; any
						// other single parameter adds no SQL.
						queryString.Append("SELECT ProdID,RideID, RideName, RideShorName,RideDeta");
						queryString.Append(" FROM " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner+".vwInsuProdRide ");
						// The value goes through Convert.ToInt32 before it is placed in the text,
						// so only an integer ends up in the query; a value that cannot convert
						// throws before anything runs.
						queryString.Append(" Where ProdID = " + Convert.ToInt32(parameters.Item(0).Value).ToString());
					}

					break;
				case MILookUpType.InsuranceBranch:
					storedProcedureName = "spLookUpInsuBranch";
					dBCommandType = DBCommandType.StoredProcedure;
					break;
				case MILookUpType.LookUpFundWiseCBOfLatestDate:
					storedProcedureName = "spLookUpFundWiseCBofLatestDate"; 
					dBCommandType = DBCommandType.StoredProcedure;
					break;
				case MILookUpType.PolicyType :
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'Policy Types'");
					break;
				case MILookUpType.InsurerRider :
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpInsurerRider";
					break;
				case MILookUpType.InsurerFund :
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpInsurerFund";
					break;
				
				case MILookUpType.CashFlowPeriods :
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'Cashflow Periods'");
					break;

				case MILookUpType.DataTypes :
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'DataType'");
					break;

				case MILookUpType.FundCategory :
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'Fund Category'");
					break;

				case MILookUpType.UlipRemarks :
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".SpLookUpSXCombData 'Ulip Transaction Remarks'");
					break;
				case MILookUpType.InsurerPolicy :	
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpProductDetails";
					break;
				case MILookUpType.IntRetureComparativePeriod :	
					storedProcedureName = "spLookUpComparePeriod";
					dBCommandType = DBCommandType.StoredProcedure;
					break;
				case MILookUpType.MASTER_FundNames :	
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpProductsOfFund";
					break;
				
				//To get Additional Information from SX and 351
				case MILookUpType.LookUpAdditionalInfoFromSXandInsu:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spProductAdditionalInfoGrid";
					break;
				//For Policy Fact Sheet: Policy Search Look Up
				case MILookUpType.LookUpPolicyFacteSheet:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpPolicyFactSheet";
					break;
				case MILookUpType.LookUpSalesChannelBranch:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpSalesChannelBranch";
					break;
				case MILookUpType.LookUpSalesChannel:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpSalesChannel";
					break;
				case MILookUpType.RELookUpSalesChannel:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpRESalesChannel";
					break;
				//lookup insurer forms
				case MILookUpType.LookUpInsurerForm:
					storedProcedureName =  "spLookUpInsurerForm";
					dBCommandType = DBCommandType.StoredProcedure;
					break;
                //lookup application forms
                case MILookUpType.LookUpApplicationForm:
                    storedProcedureName = "spLookUpApplicationForm";
                    dBCommandType = DBCommandType.StoredProcedure;
                    break;
				//lookup Premium Schedule
				case MILookUpType.LookUpPolicyPremiumSchedule:
					storedProcedureName = "spLookUpPolicyPremiumSchedule";
					dBCommandType = DBCommandType.StoredProcedure;
					break;
                //ECS details
                case MILookUpType.LookUpPolicyECSDeta:
                    storedProcedureName = "spLookUpPolicyECSDeta";
                    dBCommandType = DBCommandType.StoredProcedure;
                    break;
				//lookup fund status
				case MILookUpType.LookUpFundStatus:
					// PoliKey goes as the named parameter @PoliKey, so parameters must contain it;
					// every column of the view is returned.
					queryString.Append("SELECT * FROM " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
						+ ".vwULIPFundStatusGet WHERE PoliKey = @PoliKey");
					queryParameters.Add("PoliKey", parameters.Item("PoliKey").Value);
					break;
                //Rating & Agency Drop Down
                case MILookUpType.LookUpRating:
                    storedProcedureName = "spLookUpRating";
                    dBCommandType = DBCommandType.StoredProcedure;
                    break;
                case MILookUpType.LookUpAgency:
                    storedProcedureName = "spLookUpAgency";
                    dBCommandType = DBCommandType.StoredProcedure;
                    break;
                
                case MILookUpType.RELookUpAgency:
                    // UserID and ShowLic are both read before the branch, so both must be present
                    // even though only the ShowLic branch uses the user id.
                    int userId = Convert.ToInt32(parameters.Item("UserID").Value);
                    bool showLic = Convert.ToBoolean(parameters.Item("ShowLic").Value.ToString());
                    if (!showLic)
                    {
                        storedProcedureName = "spLookUpREAgency";
                        dBCommandType = DBCommandType.StoredProcedure;
                    }
                    else
                    {
                        // When ShowLic is true, the procedure is called by name as a text batch
                        // with the integer user id as its only argument. Its result still gets the
                        // Boolean [Select] conversion below.
                        queryString.Append("spLookUpREAgencyWithVMPro " + userId.ToString());
                    }
                    break;
                case MILookUpType.RELookUpUlip:
                    storedProcedureName = "spLookUpREUlip";
                    dBCommandType = DBCommandType.StoredProcedure;
                    break;
                case MILookUpType.CommBillCode:
                    storedProcedureName = "spLookUpCommBillCode";
                    dBCommandType = DBCommandType.StoredProcedure;
                    break;
                //Get all the receivables
                case MILookUpType.LookupReceivableByPolicy:
                    // Without parameters, every receivable joined to its premium deposit is
                    // returned. With parameters, the rows are limited to one policy and one due
                    // date.
                    if (parameters == null)
                    {
                        queryString.Append(" SELECT R.ReceivableID ,D.PremDepoKey , R.DueDate , R.Premium , R.PoliYear ,R.CommReceivable , R.IsReco  ,R.Remarks ,D.DateOfPaym");
                        queryString.Append(" FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommReceivable R ");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXPremDepo D ON R.PremDepoKey= D.PremDepoKey ");
                    }
                    else
                    {
                        queryString.Append(" SELECT R.ReceivableID ,D.PremDepoKey , R.DueDate , R.Premium , R.PoliYear ,R.CommReceivable , R.IsReco ,R.Remarks , D.DateOfPaym");
                        queryString.Append(" FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommReceivable R ");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXPremDepo D ON R.PremDepoKey= D.PremDepoKey ");
                        // DueDate is written into the SQL as a dd/MMM/yyyy literal, for example
                        // 05/Mar/2020 for a March fifth, while PoliKey goes as a named parameter.
                        queryString.Append(" Where D.PoliKey = @PoliKey and R.DueDate = '" + Convert.ToDateTime(parameters.Item("DueDate").Value).ToString("dd/MMM/yyyy") + "'");
                        queryParameters.Add("PoliKey", parameters.Item("PoliKey").Value.ToString());
                    }
                    break;
                case MILookUpType.LookupUnReconcReceivableByPolicy:
                    // Builds the same SQL as the LookupReceivableByPolicy case for both the null
                    // and the non-null parameters.
                    if (parameters == null)
                    {
                        queryString.Append(" SELECT R.ReceivableID ,D.PremDepoKey , R.DueDate , R.Premium , R.PoliYear ,R.CommReceivable , R.IsReco  ,R.Remarks ,D.DateOfPaym");
                        queryString.Append(" FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommReceivable R ");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXPremDepo D ON R.PremDepoKey= D.PremDepoKey ");
                    }
                    else
                    {
                        queryString.Append(" SELECT R.ReceivableID ,D.PremDepoKey , R.DueDate , R.Premium , R.PoliYear ,R.CommReceivable , R.IsReco ,R.Remarks , D.DateOfPaym");
                        queryString.Append(" FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommReceivable R ");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXPremDepo D ON R.PremDepoKey= D.PremDepoKey ");
                        queryString.Append(" Where D.PoliKey = @PoliKey and R.DueDate = '" + Convert.ToDateTime(parameters.Item("DueDate").Value).ToString("dd/MMM/yyyy") + "'");
                        queryParameters.Add("PoliKey", parameters.Item("PoliKey").Value.ToString());
                    }
                    break;    
                //Get all the brochure
                case MILookUpType.LookupProductBrochure:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpProductBrochure";
                    break;

                //Get all the Product Group
                case MILookUpType.GetProductGroup:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpProductGroup";
                    break;

                case MILookUpType.ProdComparCriteria:                    
                    storedProcedureName = "spLookUpProdComparCriteria";
                    dBCommandType = DBCommandType.StoredProcedure;
                    break;

                //Import Transaction Types
                case MILookUpType.ImportTransactionType:
                    queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner
                           + ".SpLookUpSXCombData 'Import Transaction Types'");
                    break;

                case MILookUpType.ImportFileStructure:
                    storedProcedureName = "spLookUpImpoFileStructure";
                    dBCommandType = DBCommandType.StoredProcedure;
                    break;

                //:For Fund Management(Search) In Product Setup
                case MILookUpType.LookUpProdFundManagement:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpProdFundManagement";
                    break;

                //:For premiumAllocationCharges(Search) In Product Setup
                case MILookUpType.LookUpProdPremAlloCharges:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpProdPremAlloCharges";
                    break;

                //:For adminCharges(Search) In Product Setup
                case MILookUpType.LookUpProdAdminCharges:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpProdAdminCharges";
                    break;

                //For Feature Look Up
                case MILookUpType.LookUpProdFeatures:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpProdFeatures";
                    break;
                
                case MILookUpType.LookUpPolicyOfInsurer:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpPolicyOfInsurer";
                    break;
                case MILookUpType.CashFlowRule:
					//Only insurer based Products
					queryString.Append("SELECT 0 AS [Select], CashFlowRuleId AS [LookUpID], CashFlowRuleName AS [LookupDescription] ");
					queryString.Append("FROM " + DBSettings.SysDBName+"."+DBSettings.DBObjectOwner
						+ ".SXProdCashFlowMast WHERE ProdId = @ProdId");
					queryParameters.Add("ProdId", parameters.Item(0).Value);
					break;
				case MILookUpType.LookupRecoveryCause:
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner
						+ ".SpLookUpSXCombData 'Recovery Causes'");
					break;
				//To Create Dynamic Grid In ReConcilliation
				case MILookUpType.LookupReconCommBillDetail:
					// All four values are read before the mode check, so callers supply Mode,
					// ReceivedID, CommBillID and PoliKey whatever the mode.
					string strMode=parameters.Item("Mode").Value.ToString();
					string strReceivedID=parameters.Item("ReceivedID").Value.ToString();
					string strCommBillID=parameters.Item("CommBillID").Value.ToString();
					string strPoliKey=parameters.Item("PoliKey").Value.ToString();
					// Only the exact text "Add" takes this branch, and any other mode takes the
					// else branch. Add lists the receipts of one bill and policy with [Select] 0,
					// and RecoAmou starts as CommReceived.
					if(strMode == "Add")
					{
						queryString.Append("SELECT 0 AS [Select],R.ReceivedID, R.ReceivableID,D.PremDepoKey, P.PoliKey, D.TranType, CR.DueDate, CR.Premium,");
						queryString.Append("CR.CommReceivable,R.CommReceived, cast(R.RecoCaus as varchar(2)) as RecoCaus, R.CommReceived AS RecoAmou,");
						queryString.Append(" IsNull(T.CommToleAmou,0) AS CommToleAmou,");
						// When the insurer has no tolerance amount (null or 0), the two tolerance
						// columns come from IsPlusTole and IsMinuTole; otherwise both carry
						// CommToleAmou. The LEFT JOIN keeps receipts whose insurer has no
						// tolerance row.
						queryString.Append(" CASE WHEN ISNULL(T.CommToleAmou,0) = 0 THEN T.IsPlusTole ELSE T.CommToleAmou  END  AS IsPlusTole,");
						queryString.Append(" CASE WHEN ISNULL(T.CommToleAmou,0) = 0 THEN T.IsMinuTole ELSE T.CommToleAmou  END  AS IsMinuTole");

                        queryString.Append(" FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommReceived R ");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommReceivable CR ON R.ReceivableID=CR.ReceivableID");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommBillMast B ON B.CommBillID=R.CommBillID");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXPremDepo D ON D.PremDepoKey=CR.PremDepoKey");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXPolicy P ON P.PoliKey=D.PoliKey");
                        queryString.Append(" LEFT JOIN  " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommTolerance T ON T.InsuId=P.InsuId");

                        queryString.Append(" WHERE R.CommBillID=@CommBillID AND P.PoliKey=@PoliKey");
                        queryParameters.Add("CommBillID", strCommBillID);
                        queryParameters.Add("PoliKey", strPoliKey);
                        // Receipts that already carry a CommRecoID are left out, so Add lists only
                        // receipts not yet tied to a reconciliation.
                        queryString.Append(" AND R.CommRecoID IS NULL");
					}
						
					else
					{

						// Any other mode loads the one receipt named by ReceivedID, with [Select]
						// -1 and its stored RecoCaus and RecoAmou.
						queryString.Append("SELECT -1 AS [Select],R.ReceivedID, R.ReceivableID,D.PremDepoKey, P.PoliKey, D.TranType, CR.DueDate, CR.Premium,");
						queryString.Append("CR.CommReceivable,R.CommReceived, R.RecoCaus, R.RecoAmou,");
						queryString.Append("ISNULL(T.CommToleAmou,0) AS CommToleAmou,");
						queryString.Append("CASE WHEN ISNULL(T.CommToleAmou,0)= 0 THEN T.IsPlusTole ELSE T.CommToleAmou END AS IsPlusTole,");
						queryString.Append("CASE WHEN ISNULL(T.CommToleAmou,0)= 0 THEN T.IsMinuTole ELSE T.CommToleAmou END AS IsMinuTole");
                        queryString.Append(" FROM " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommReceived R INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommReceivable CR ON R.ReceivableID=CR.ReceivableID");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXPremDepo D ON D.PremDepoKey=CR.PremDepoKey");
                        queryString.Append(" INNER JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXPolicy P ON P.PoliKey=D.PoliKey");
                        queryString.Append(" LEFT JOIN " + DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".UXCommTolerance T ON T.InsuId=P.InsuId");
                        queryString.Append(" WHERE R.ReceivedID =@ReceivedID");
                        queryParameters.Add("ReceivedID", strReceivedID);
					}
					break;

                //for Benchmark Fund
                case MILookUpType.LookUpMasterFundBenchmarkMI:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spFundBenchmarkGetMI";
                    break;

				case MILookUpType.CashFlowDescription:
					queryString.Append("Execute " + DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner
				+ ".SpLookUpSXCombData 'Cash Flow Description'");
					break;
				case MILookUpType.LookUpMasterPremiumModeMI:
					dBCommandType = DBCommandType.StoredProcedure;
					storedProcedureName = "spLookUpPremiumMode";
					break;

                case MILookUpType.LookUpCustomerRating:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpCustomerRating";
                    break;
                //To get the commission structure
                case MILookUpType.LookUpMasterCommition:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spGetInsurer";
                    break;

                //Product List
                case MILookUpType.LookUpMasterProduct:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpProductList";
                    break;
                //For Agency Details by Agency Code
                case MILookUpType.LookUpAgencyCode:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spGetLifeInsuAgency";
                    break;
                //fetching policy based on policy number
                case MILookUpType.LookupPolicyOfMemb:
                    dBCommandType = DBCommandType.StoredProcedure;
                    storedProcedureName = "spLookUpPolicyOfMemb";
                    break;  
            }
			
			// Exactly one of the two helpers runs. A text query gets the collected named
			// parameters, while a procedure gets the caller's original parameters.
			if(dBCommandType == DBCommandType.Text)
			{
				dataTable = GetLookUpQueryBased(queryString.ToString(), queryParameters);
			}
			else if( dBCommandType == DBCommandType.StoredProcedure)
			{
				dataTable = GetLookUpSPBased(storedProcedureName,parameters);
				
			}
			//For Sales Channel Search in RE
			if(lookUpType == MILookUpType.RELookUpSalesChannel)
			{
				// These branches copy the result into a table whose [Select] column is Boolean.
				// The type is changed on the empty clone because DataColumn.DataType cannot be
				// changed once a table holds rows; ImportRow then converts each value to fit the
				// new type. Each branch needs a [Select] column in the result.
				DataTable dtTemp = dataTable.Clone() ;
				dtTemp.Columns["Select"].DataType = typeof(System.Boolean);
				for(int i=0; i< dataTable.Rows.Count; i++)
				{
					dtTemp.ImportRow(dataTable.Rows[i]);
				}
				return dtTemp;
			}
				
			//For Insurer Search in RE
			else if(lookUpType == MILookUpType.LookUpREInsurer)
			{
				DataTable dtTemp = dataTable.Clone() ;
				dtTemp.Columns["Select"].DataType = typeof(System.Boolean);
				for(int i=0; i< dataTable.Rows.Count; i++)
				{
					dtTemp.ImportRow(dataTable.Rows[i]);
				}
				return dtTemp;
			}
            //For user search in RE
            else if (lookUpType == MILookUpType.RELookUpAgency)
            {
                DataTable dtTemp = dataTable.Clone();
                dtTemp.Columns["Select"].DataType = typeof(System.Boolean);
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    dtTemp.ImportRow(dataTable.Rows[i]);
                }
                return dtTemp;
            }
			else if(lookUpType == MILookUpType.ProductComparison)
			{
				DataTable dtTemp = dataTable.Clone() ;
				dtTemp.Columns["Select"].DataType = typeof(System.Boolean);
				for(int i=0; i< dataTable.Rows.Count; i++)
				{
					dtTemp.ImportRow(dataTable.Rows[i]);
				}
				return dtTemp;
			}
            else if (lookUpType == MILookUpType.LookupReconCommBillDetail)
            {
                DataTable dtTemp = dataTable.Clone();
                dtTemp.Columns["Select"].DataType = typeof(System.Boolean);
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    dtTemp.ImportRow(dataTable.Rows[i]);
                }
                return dtTemp;
            }
			// Every other type returns the table exactly as the helper loaded it.
			return dataTable;
		}
		/// <summary>
		/// This method retrieves result set for StoreProcedure based Look Up types
		/// </summary>
		/// <param name="storedProcedureName">string</param>
		/// <param name="parameters">DBParameters</param>
		/// <returns>DataTable</returns>
		private DataTable GetLookUpSPBased(string storedProcedureName , DBParameters parameters)
		{
			// Builds "EXECUTE db.owner.procedure" followed by the parameter values as literals, in
			// collection order. Parameter names are never used, so the order in the collection
			// must match the procedure's argument order.
			DataTable dTable = null;
			string paraValues="";
			try
			{
				if(parameters!=null)
				{
					if(parameters.Count>0)
					{
						foreach(DBParameter dbParam in parameters)
						{
							// The value's runtime type decides the quoting. A null Value throws
							// here, and the second catch block wraps that error.
							Type type = dbParam.Value.GetType();
							if(type == typeof(DateTime) || type == typeof(string))
							{
								// Strings and DateTimes are put in single quotes with embedded
								// quotes doubled, so O'Neil becomes 'O''Neil'. A DateTime is
								// written with ToString, so its text depends on the current
								// culture.
								paraValues += " '" + dbParam.Value.ToString().Replace("'", "''") + "' ";
							}
							else
							{
								paraValues += dbParam.Value.ToString();
							}

							paraValues += ",";
						}
						// Drops the trailing comma. For example, values 5 and "A" give "5, 'A' ,",
						// which becomes "5, 'A' ". A null or empty collection leaves paraValues
						// empty, so the procedure runs with no arguments.
						paraValues = paraValues.Substring(0,paraValues.Length - 1);
					}
				}
				dTable = dataLibrary.GetDataTable("EXECUTE " 
					+ DBSettings.AppDBName(dataLibrary.DBInUse)+"."+DBSettings.DBObjectOwner 
					+ "." + storedProcedureName + " " 
					+ paraValues);
				return dTable;
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// SqlException is caught first because it also derives from System.Exception. Both
				// paths rethrow the application exception with the method name in the message and
				// the original exception as the inner exception.
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in " 
				+ "Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.LookUp.GetLookUpSpBased() " + sqlException.Message,sqlException);
			}
			catch(System.Exception exception)
			{
				throw new Bralerio.AppServices.Exception.Exception("SYSTEM EXCEPTION occured in " 
				+ "Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.LookUp.GetLookUpSpBased() " + exception.Message,exception);
			}
			finally
			{
				paraValues = "";
			}
		}
		/// <summary>
		/// This method adds a query parameter for each value of a comma separated list
		/// and returns their names for an IN list
		/// </summary>
		private string ParameterList(DBParameters queryParameters, string name, string values)
		{
			StringBuilder names = new StringBuilder();
			// The list is split on commas only. An empty string still gives one empty item, so ""
			// produces "@InsuID0" bound to an empty string.
			string[] items = values.Split(',');
			for(int i=0;i<items.Length;i++)
			{
				if(i>0)
				{
					names.Append(",");
				}
				// Names are the prefix plus the item's position. For example, name InsuID with "4,
				// 12" adds InsuID0="4" and InsuID1="12" and returns "@InsuID0,@InsuID1". Two calls
				// with the same prefix in one query would repeat names, so the product query uses
				// different prefixes.
				names.Append("@" + name + i);
				queryParameters.Add(name + i, items[i].Trim());
			}
			return names.ToString();
		}
		/// <summary>
		/// This method retrieves result set for Query based Look Up types
		/// </summary>
		private DataTable GetLookUpQueryBased(string queryString, DBParameters queryParameters)
		{
			DataTable dTable =  null;
			try
			{
				// The query text and its named parameters go to the data library together; errors
				// are wrapped the same way as in GetLookUpSPBased, with this method's name in the
				// message.
				dTable = dataLibrary.GetDataTable(queryString, queryParameters);
				return dTable;
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				throw new Bralerio.AppServices.Exception.Exception("SQL EXCEPTION occured in " 
				+ "Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.LookUp.GetLookUpQueryBased() " + sqlException.Message,sqlException);
			}
			catch(System.Exception exception)
			{
				throw new Bralerio.AppServices.Exception.Exception("SYSTEM EXCEPTION occured in " 
				+ "Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI.LookUp.GetLookUpQueryBased() " + exception.Message,exception);
			}
		}	}
}
