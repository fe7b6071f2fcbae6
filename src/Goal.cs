/*
 * Manages goal records. Reading a row and listing key rows use EXECUTE text against the common
 * database, while saving and deleting use typed stored-procedure calls in the database named by
 * AppDBName. Save and delete follow the same pattern: the procedure may fill an @message output,
 * and a non-empty message is added to a fresh ErrorCollection. Business-type errors in that
 * collection become a thrown application exception.
 */
using System;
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

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold
{
  public  class Goal
    {
        private DataLib dataLibrary = null;
        public Goal(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }
        /// <summary>
        /// goalID is converted with Convert.ToInt32, so null is sent as 0. An empty result produces
        /// a detached blank row with the result's columns.
        /// </summary>
        internal DataRow GetGoalRow(object goalID)
        {
            DataTable goalDataTable=null;
            DataRow goalRow = null;

            try
            {
                string sqlQuery = " EXECUTE  " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spGoalGetRow " + Convert.ToInt32(goalID);
                goalDataTable = this.dataLibrary.GetDataTable(sqlQuery);

                if (goalDataTable.Rows.Count >= 1)
                {
                    goalRow = goalDataTable.Rows[0];
                }
                else
                {
                    goalRow = goalDataTable.NewRow();
                }
            }
            catch (SqlException)
            {

                throw;
            }

            return goalRow;
        }
        /// <summary>
        /// Returns true only when the procedure ran and the message check raised nothing; otherwise
        /// it throws.
        /// </summary>
        internal bool DeleteGoal(object goalID)
        {
            bool deleted = false;
            IDbDataParameter[] dataParameter = null;
            ErrorCollection errorCollection = null;
            string sMessage = "";
            string sqlCommand = "";
            
            try
            {
                dataParameter = new SqlParameter[2];
                errorCollection = new ErrorCollection();
                sqlCommand = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spGoalDelete ";


                dataParameter[0] = new SqlParameter("@goalID", SqlDbType.Int);
                dataParameter[0].Value = Convert.ToInt32(goalID);

                // @message starts as NULL and is InputOutput, so the procedure can hand back a
                // message.
                dataParameter[1] = new SqlParameter("@message", SqlDbType.VarChar, 500);
                dataParameter[1].Direction = ParameterDirection.InputOutput;
                dataParameter[1].Value = DBNull.Value;


                dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, sqlCommand, dataParameter);

                // Convert.ToString turns a NULL output into an empty string, so a procedure that
                // sets no message adds nothing to the collection.
                sMessage = Convert.ToString(dataParameter[1].Value);

                if (sMessage != "")
                {
                    errorCollection.Add(sMessage);
                }

                // The exception is thrown only when the collection holds entries of the Business
                // type; ErrorCollection.Add decides whether an added message counts as Business.
                if (errorCollection.Filter(ErrorTypes.Business).Count > 0)
                {
                    throw new Bralerio.AppServices.Exception.Exception(errorCollection);
                }
                deleted = true;

            }
            catch (Bralerio.AppServices.Exception.Exception)
            {

                throw;
            }
            catch (SqlException)
            {

                throw;
            }
            catch (OleDbException)
            {

                throw;
            }
            catch
            {

                throw;
            }
            return deleted;
        }
        internal bool SaveGoal(DataRow goal)
        {
            bool saved = false;
            int goalID = 0;
            IDbDataParameter[] dataParameter = null;

            ErrorCollection errorCollection = null;
            string sMessage = "";
            string sqlCommand = "";
            
            try
            {
                // A DBNull GoalID means an unsaved row, and it is sent as 0.
                goalID = goal["GoalID"] != System.DBNull.Value ? Convert.ToInt32(goal["GoalID"]) : 0;
                dataParameter = new SqlParameter[3];
                errorCollection = new ErrorCollection();
                sqlCommand = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spGoalSave ";


                // No size is given, so the parameter length follows the description value. A
                // DBNull description is sent as an empty string because of Convert.ToString.
                dataParameter[0] = new SqlParameter("@Description", SqlDbType.VarChar);
                dataParameter[0].Value = Convert.ToString(goal["Description"]);

                 // @goalID is input only, so unlike the designation save, the row's GoalID is not
                 // updated after saving.
                 dataParameter[1] = new SqlParameter("@goalID", SqlDbType.Int);
                dataParameter[1].Value = goalID;

                dataParameter[2] = new SqlParameter("@message", SqlDbType.VarChar, 500);
                dataParameter[2].Direction = ParameterDirection.InputOutput;
                dataParameter[2].Value = DBNull.Value;

                dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, sqlCommand, dataParameter);

                // Message handling matches DeleteGoal: NULL gives "", nothing is added, and the
                // save returns true.
                sMessage = Convert.ToString(dataParameter[2].Value);

                if (sMessage != "")
                {
                    errorCollection.Add(sMessage);
                }

                if (errorCollection.Filter(ErrorTypes.Business).Count > 0)
                {
                    throw new Bralerio.AppServices.Exception.Exception(errorCollection);
                }
                saved = true;

            }
            catch (AppServices.Exception.Exception)
            {

                throw;
            }
            catch (SqlException)
            {

                throw;
            }
            catch (OleDbException)
            {

                throw;
            }
            catch
            {

                throw;
            }

            return saved;
        }
        internal DataTable GetGoalKeyData(string orderByColumn)
        {
            DataTable dataTable = null;

            try
            {
                // Blank input becomes ''. Other values are single-quoted with quotes doubled; for
                // example, a'b gives 'a''b'. Null input throws NullReferenceException at Trim.
                string sortColumn = orderByColumn.Trim() != "" ? "'" + orderByColumn.Replace("'", "''") + "'" : "''";
                string sqlQuery = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spGoalGetKeyRows " + sortColumn;
                dataTable = dataLibrary.GetDataTable(sqlQuery);
            }
            catch (SqlException)
            {

                throw;
            }


            return dataTable;
        }
        
    }
}
