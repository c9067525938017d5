/*
 * Serves the MF lookup data-access calls for SQL Server. Each public method creates a new
 * LookUpItem or LookUpPageItem around the DataLib given to the constructor, forwards its
 * arguments, and returns that object's DataTable or DataSet. The DataLib is the only state kept
 * between calls.
 */
#region Using Directives
using System.Data;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.MF;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MF;
#endregion

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MF
{
    public class LookUp : ILookUpDAL
    {
        /// <summary>
        /// Every helper object created by the methods below receives this same DataLib.
        /// </summary>
        private DataLib dataLibrary = null;

        public LookUp(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        public DataTable LookUpData(MFLookUpType lookUpType)
        {
            LookUpItem item = null;
            try
            {
                item = new LookUpItem(dataLibrary);

                // This overload forwards null as the parameter set to the two-argument LookUpItem
                // call.
                return item.LookUpData(lookUpType, null);
            }
            catch { throw; }
            finally
            {
                // Exceptions reach the caller unchanged through the rethrow, and this line only
                // clears the local reference.
                item = null;
            }
        }

        public DataTable LookUpData(MFLookUpType lookUpType, DBParameters parameters)
        {
            LookUpItem item = null;
            try
            {
                item = new LookUpItem(dataLibrary);

                return item.LookUpData(lookUpType, parameters);
            }
            catch { throw; }
            finally
            {
                item = null;
            }
        }

        public DataSet LookUpPageData(MFLookUpType lookUpType, DBParameters parameters)
        {
            LookUpPageItem item = null;
            try
            {
                // Paged lookups use LookUpPageItem, which returns a DataSet rather than a single
                // DataTable.
                item = new LookUpPageItem(dataLibrary);

                return item.LookUpPageData(lookUpType, parameters);
            }
            catch { throw; }
            finally
            {
                item = null;
            }
        }

	    public DataTable GetMagicPlan(string parameters)
	    {
		    LookUpItem item = null;
		    try
		    {
			    item = new LookUpItem(dataLibrary);

			    // The parameters string is passed through without parsing.
			    return item.GetMagicPlan(parameters);
		    }
		    catch { throw; }
		    finally
		    {
			    item = null;
		    }
	    }
    }
}
