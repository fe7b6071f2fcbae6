/*
 * Adapts Department to the IDEMasterDAL interface. Each member constructs a new Department over
 * the shared DataLib and returns its result, while ValidateMaster hands the row to MasterValidate
 * as a Department master. Apart from the DataLib reference, nothing persists between calls. Errors
 * flow back to the caller unchanged, and the finally blocks only drop the local reference.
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
    public class DepartmentMaster : IDEMasterDAL
    {
        private DataLib dataLibrary = null;

        public DepartmentMaster(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        #region IDEMasterDAL Members

        /// <summary>
        /// A missing department comes back as a blank detached row, not null.
        /// </summary>
        public DataRow GetMasterRow(object departmentID)
        {
            Department department = null;
            try
            {
                department = new Department(dataLibrary);
                return department.GetMasterRow(departmentID);
                
            }
            catch
            {

                throw;
            }
            finally
            {
                department = null;
            }

        }

        /// <summary>
        /// Deleting a department also deletes its contact persons first; see
        /// Department.DeleteMaster for the order and for what remains after a partial failure.
        /// </summary>
        public bool DeleteMaster(object departmentID)
        {
            Department department = null;
            try
            {
                department = new Department(dataLibrary);
                return department.DeleteMaster(departmentID);
                
            }
            catch
            {

                throw;
            }
            finally
            {
                department = null;
            }
        }

        /// <summary>
        /// departmentRow needs DeptID, DeptName and UserId columns; if UserId is DBNull, the save
        /// throws.
        /// </summary>
        public bool SaveMaster(DataRow departmentRow)
        {
            Department department = null;
            try
            {
                department = new Department(dataLibrary);
                return department.SaveMaster(departmentRow);
                
            }
            catch
            {

                throw;
            }
            finally
            {
                department = null;
            }
        }

        /// <summary>
        /// Department bracket-quotes the sort column before passing it to the procedure.
        /// </summary>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            Department department = null;
            try
            {
                department = new Department(dataLibrary);
                return department.GetMasterKeyData(sortColumn);
                
            }
            catch
            {

                throw;
            }
            finally
            {
                department = null;
            }
        }

        /// <summary>
        /// MasterValidate decides uniqueness using the DEMasters.Department kind, and its boolean
        /// result is returned directly.
        /// </summary>
        public bool ValidateMaster(DataRow departmentRow)
        {
            MasterValidate validator = null;
            try
            {
                validator = new MasterValidate(this.dataLibrary);
                return validator.CheckUniqueValidation(departmentRow, DEMasters.Department);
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

        #endregion
    }
}
