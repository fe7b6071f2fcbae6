/*
 * Implements IDEMasterDAL for categories. Every call is delegated to a freshly created Catagory
 * worker, or to MasterValidate for validation, and all of them share the DataLib given at
 * construction. No state is kept between calls besides that DataLib, so calls may come in any
 * order. Exceptions from the workers propagate unchanged; the finally blocks only clear the local
 * reference.
 */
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
    public class CatagoryMaster : IDEMasterDAL
    {
        private DataLib dataLibrary = null;

        public CatagoryMaster(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        #region IDEMasterDAL Members

        /// <summary>
        /// Delegates the uniqueness check to MasterValidate, passing DEMasters.Catagory as the
        /// master kind, and returns its result as is.
        /// </summary>
        public bool ValidateMaster(DataRow masterRow)
        {
            MasterValidate validator = null;
            try
            {
                validator = new MasterValidate(this.dataLibrary);
                return validator.CheckUniqueValidation(masterRow, DEMasters.Catagory);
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
        /// Returns the existing row or, when none matches, a blank detached row from Catagory.
        /// </summary>
        public DataRow GetMasterRow(object primaryKey)
        {
            Catagory catagory = null;
            try
            {
                catagory = new Catagory(this.dataLibrary);
                return catagory.GetCatagoryRow(primaryKey);
                
            }
            catch
            {

                throw;
            }
            finally
            {
                catagory = null;
            }
        }

        /// <summary>
        /// Returns true when the delete command completes; a failing delete surfaces as an
        /// exception rather than false.
        /// </summary>
        public bool DeleteMaster(object primaryKey)
        {
            Catagory catagory = null;
            try
            {
                catagory = new Catagory(this.dataLibrary);
                return catagory.DeleteCatagory(primaryKey);

            }
            catch
            {

                throw;
            }
            finally
            {
                catagory = null;
            }
        }

        public bool SaveMaster(DataRow masterRow)
        {
            Catagory catagory = null;
            try
            {
                catagory = new Catagory(this.dataLibrary);
                return catagory.SaveCatagory(masterRow);

            }
            catch
            {

                throw;
            }
            finally
            {
                catagory = null;
            }
        }

        /// <summary>
        /// sortColumn reaches Catagory.GetCatagoryKeyData unchanged; there it is quoted, or
        /// replaced by an empty literal when blank.
        /// </summary>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            Catagory catagory = null;
            try
            {
                catagory = new Catagory(this.dataLibrary);
                return catagory.GetCatagoryKeyData(sortColumn);

            }
            catch
            {

                throw;
            }
            finally
            {
                catagory = null;
            }
        }

        #endregion
    }
}
