/*
 * The operations each master exposes: get a row by key, validate and save it, delete by key, and
 * list key data.
 */
using System.Data;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold
{
    public interface IDEMasterDAL
    {
        DataRow GetMasterRow(object primaryKey);

        bool SaveMaster(DataRow masterRow);

        bool DeleteMaster(object primaryKey);

        DataTable GetMasterKeyData(string sortColumn);

        bool ValidateMaster(DataRow masterRow);
    }
}
