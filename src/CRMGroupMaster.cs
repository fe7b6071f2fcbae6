/*
 * Exposes CRM group records through the IDEMasterDAL contract. Every call creates a new CRMGroup
 * over the same DataLib and passes the request straight to it. Exceptions pass through unchanged,
 * and the local reference is cleared in finally. Key-list retrieval and validation are not
 * provided for this master.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Bralerio.AppServices.Exception;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.Common;
using Bralerio.Shared.VMGold.DataEntities;
using BaseCollection = VMGoldCommon;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold
{
    public class CRMGroupMaster : IDEMasterDAL
    {
        private DataLib dataLibrary = null;

        public CRMGroupMaster(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        #region IDEMasterDAL Members

        /// <summary>
        /// The primary key is forwarded as an object; numeric conversion happens in
        /// CRMGroup.GetMasterRow.
        /// </summary>
        public DataRow GetMasterRow(object primaryKey)
        {
            CRMGroup master = null;
            try
            {
                master = new CRMGroup(this.dataLibrary);
                return master.GetMasterRow(primaryKey);

            }
            catch
            {

                throw;
            }
            finally
            {
                master = null;
            }
        }

        public bool DeleteMaster(object primaryKey)
        {
            CRMGroup crmGroup = null;
            try
            {
                crmGroup = new CRMGroup(this.dataLibrary);
                return crmGroup.DeleteMaster(primaryKey);

            }
            catch
            {

                throw;
            }
            finally
            {
                crmGroup = null;
            }
        }

        /// <summary>
        /// Returns true once the save command has run; any failure arrives as an exception instead
        /// of false.
        /// </summary>
        public bool SaveMaster(DataRow masterRow)
        {
            CRMGroup crmGroup = null;
            try
            {
                crmGroup = new CRMGroup(this.dataLibrary);
                return crmGroup.SaveMaster(masterRow);

            }
            catch
            {

                throw;
            }
            finally
            {
                crmGroup = null;
            }
        }

        /// <summary>
        /// Always throws NotSupportedException, so callers must not request a sorted key list for
        /// CRM groups.
        /// </summary>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException; no uniqueness check exists for CRM group rows.
        /// </summary>
        public bool ValidateMaster(DataRow masterRow)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
