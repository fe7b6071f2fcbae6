/*
 * Implements IDEMasterDAL for designations. It creates a new Designation over the shared DataLib
 * for every get, delete, save and key-list call and returns its result. Validation goes to
 * MasterValidate with the DEMasters.Designation kind. No other state is held, so members can be
 * called in any order, and exceptions are rethrown unchanged.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Bralerio.AppServices.Exception;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.Common;
using Bralerio.Shared.VMGold.DataEntities;
using BaseCollection = VMGoldCommon;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold
{
    public class DesignationMaster : IDEMasterDAL
    {
        private DataLib dataLibrary = null;

        public DesignationMaster(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        #region IDEMasterDAL Members

        public bool ValidateMaster(DataRow masterRow)
        {
            MasterValidate validator = null;
            try
            {
                validator = new MasterValidate(this.dataLibrary);
                // The boolean from CheckUniqueValidation is returned as is; this class adds no
                // rule of its own.
                return validator.CheckUniqueValidation(masterRow, DEMasters.Designation);
            }
            catch
            {

                throw;
            }
            finally
            {
                validator = null;
            }
        }

        /// <summary>
        /// A key with no match returns a blank detached row from Designation rather than null.
        /// </summary>
        public DataRow GetMasterRow(object primaryKey)
        {
            Designation designation = null;
            try
            {
                designation = new Designation(dataLibrary);
                return designation.GetDesignationRow(primaryKey);
            }
            catch
            {

                throw;
            }
            finally
            {
                designation = null;
            }
        }

        /// <summary>
        /// Returns true once the delete command runs; failures arrive as exceptions.
        /// </summary>
        public bool DeleteMaster(object primaryKey)
        {
            Designation designation = null;
            try
            {
                designation = new Designation(dataLibrary);
                return designation.DeleteDesignation(primaryKey);
            }
            catch
            {

                throw;
            }
            finally
            {
                designation = null;
            }
        }

        /// <summary>
        /// After a successful save, masterRow's DesiID holds the ID the save procedure handed back,
        /// so the caller can keep using the same row.
        /// </summary>
        public bool SaveMaster(DataRow masterRow)
        {
            Designation designation = null;
            try
            {
                designation = new Designation(dataLibrary);
                return designation.SaveDesignation(masterRow);
            }
            catch
            {

                throw;
            }
            finally
            {
                designation = null;
            }
        }

        /// <summary>
        /// A blank sortColumn is sent as an empty string literal; a null one throws
        /// NullReferenceException inside Designation.
        /// </summary>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            Designation designation = null;
            try
            {
                designation = new Designation(dataLibrary);
                return designation.GetDesignationKeyData(sortColumn);
            }
            catch
            {

                throw;
            }
            finally
            {
                designation = null;
            }
        }

        #endregion
    }
}
