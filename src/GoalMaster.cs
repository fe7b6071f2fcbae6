/*
 * Routes IDEMasterDAL calls for goals to a new Goal instance over the shared DataLib, and sends
 * validation to MasterValidate with the DEMasters.Goal kind. Nothing but the DataLib is kept
 * between calls. Exceptions pass back to the caller unchanged, including the application exception
 * Goal raises for business messages from the database.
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
  public  class GoalMaster:IDEMasterDAL
    {
        private DataLib dataLibrary = null;

        public GoalMaster(DataLib dataLib)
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
                return validator.CheckUniqueValidation(masterRow, DEMasters.Goal);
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
        /// Returns the stored goal row, or a blank detached row when none matches.
        /// </summary>
        public DataRow GetMasterRow(object primaryKey)
        {
            Goal goal = null;
            try
            {
                goal = new Goal(dataLibrary);
                return goal.GetGoalRow(primaryKey);

            }
            catch
            {

                throw;
            }
            finally
            {
                goal = null;
            }
        }

        /// <summary>
        /// When the procedure rejects a delete with a business message, it surfaces here as
        /// Bralerio.AppServices.Exception.Exception, not as false.
        /// </summary>
        public bool DeleteMaster(object primaryKey)
        {
            Goal goal = null;
            try
            {
                goal = new Goal(dataLibrary);
                return goal.DeleteGoal(primaryKey);

            }
            catch
            {

                throw;
            }
            finally
            {
                goal = null;
            }
        }

        /// <summary>
        /// The same rule as delete applies: business messages from spGoalSave arrive as an
        /// exception. masterRow's GoalID is left as it was.
        /// </summary>
        public bool SaveMaster(DataRow masterRow)
        {
            Goal goal = null;
            try
            {
                goal = new Goal(dataLibrary);
                return goal.SaveGoal(masterRow);

            }
            catch
            {

                throw;
            }
            finally
            {
                goal = null;
            }
        }

        /// <summary>
        /// Goal quotes the sort column before passing it on; a blank value is sent as an empty
        /// literal.
        /// </summary>
        public DataTable GetMasterKeyData(string sortColumn)
        {
            Goal goal = null;
            try
            {
                goal = new Goal(dataLibrary);
                return goal.GetGoalKeyData(sortColumn);

            }
            catch
            {

                throw;
            }
            finally
            {
                goal = null;
            }
        }

        #endregion
    }
}
