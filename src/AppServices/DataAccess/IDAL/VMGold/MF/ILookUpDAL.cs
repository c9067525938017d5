/*
 * Contract for MF lookups chosen by MFLookUpType: DataTable results with or without DBParameters,
 * a DataSet from LookUpPageData, and GetMagicPlan taking one string.
 */
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MF;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.MF
{
    public interface ILookUpDAL
    {
        DataTable LookUpData(MFLookUpType lookUpType);

        DataTable LookUpData(MFLookUpType lookUpType, DBParameters parameters);

        DataSet LookUpPageData(MFLookUpType lookUpType, DBParameters parameters);

        DataTable GetMagicPlan(string parameters);
    }
}
