/*
 * MI counterpart of the MF lookup contract, keyed by MILookUpType and without GetMagicPlan:
 * DataTables with or without DBParameters, plus a DataSet from LookUpPageData.
 */
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MF;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.MF
{
    public interface ILookUpDALMI
    {
        DataTable LookUpData(MILookUpType lookUpType);

        DataTable LookUpData(MILookUpType lookUpType, DBParameters parameters);

        DataSet LookUpPageData(MILookUpType lookUpType, DBParameters parameters);
    }
}
