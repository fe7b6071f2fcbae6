/*
 * Reads, saves, lists and deletes department records through stored procedures in the common
 * database, sending each call as EXECUTE text through the DataLib passed to the constructor.
 * Deletion is a two-stage cascade. DeleteMaster first reads the department's contact persons and
 * removes each one through ContactPersonDelete, then removes the department itself through
 * DepartmentDelete. The two private helpers are reached only from DeleteMaster. All exceptions are
 * rethrown as caught.
 */
using System;
using System.Text;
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
    internal class Department
    {
        private DataLib dataLibrary = null;

        public Department(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// The ID goes through Convert.ToInt32, so null becomes 0. When no row comes back, a
        /// detached NewRow with the result's columns is returned instead of null.
        /// </summary>
        internal DataRow GetMasterRow(object departmentID)
        {
            DataTable dataTable = null;
            DataRow dataRow = null;

            try
            {

                dataTable = dataLibrary.GetDataTable("EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spDepartmentGetRow " + Convert.ToInt32(departmentID));
                if (dataTable.Rows.Count >= 1)
                {
                    dataRow = dataTable.Rows[0];
                }
                else
                {
                    dataRow = dataTable.NewRow();
                }
            }
            catch (SqlException)
            {

                throw;
            }
            catch
            {

                throw;
            }

            return dataRow;
        }

        internal bool DeleteMaster(object departmentID)
        {
            DataTable contactDataTable = null;
            bool deleted = false;
            // Only deptID is initialised; contactId is assigned on each loop pass before it is
            // used.
            int contactId, deptID = 0;
            try
            {
                // Lists the contacts attached to the department so they can be removed before the
                // department row.
                contactDataTable = dataLibrary.GetDataTable("EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spDepartmentContactGet " + Convert.ToInt32(departmentID));
                foreach (DataRow contactRow in contactDataTable.Rows)
                {
                    // ContPersID must hold a number; DBNull there throws InvalidCastException and
                    // stops the delete before the department is touched.
                    contactId = Convert.ToInt32(contactRow["ContPersID"]);
                    this.ContactPersonDelete(contactId);
                }

                deptID = Convert.ToInt32(departmentID);
                // Runs only after every listed contact has been deleted. If one contact delete
                // fails, the exception ends the method and the department stays; contacts already
                // removed are not restored by this method.
                this.DepartmentDelete(deptID);

                deleted = true;
            }
            catch (SqlException)
            {

                throw;
            }
            catch
            {

                throw;
            }
            return deleted;
        }
        /// <summary>
        /// Deletes one contact person by ID; it is called once per row returned by
        /// spDepartmentContactGet.
        /// </summary>
        private void ContactPersonDelete(int contactID)
        {
            string sqlQuery = "";
            try
            {
                sqlQuery = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spContactPersonDelete " + contactID;
                dataLibrary.ExecuteNonQuery(CommandType.Text, sqlQuery);

            }
            catch (SqlException)
            {

                throw;
            }
            catch
            {

                throw;
            }
        }

        private void DepartmentDelete(int deptID)
        {
            string sqlQuery = "";
            try
            {
                sqlQuery = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spDepartmentDelete " + deptID;
                dataLibrary.ExecuteNonQuery(CommandType.Text, sqlQuery);
            }
            catch (SqlException)
            {

                throw;
            }
            catch
            {

                throw;
            }
           
          
        }

        internal bool SaveMaster(DataRow departmentRow)
        {
            StringBuilder sqlQuery = null;
            bool saved = false;
            int departmentID = 0;

            try
            {
                sqlQuery = new StringBuilder();
               
                // A DBNull DeptID marks a row not yet stored, and it is sent as 0.
                if (departmentRow["DeptID"] == System.DBNull.Value)
                {
                    departmentID = 0;
                }
                else
                {
                    departmentID = Convert.ToInt32(departmentRow["DeptID"]);
                }
                // The argument order is ID, escaped DeptName, UserId. For example, a new row named
                // Sales saved by user 7 sends 0, then the escaped name, then 7.
                sqlQuery.Append("EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spDepartmentSave " + departmentID + ",");
                sqlQuery.Append(StringLibrary.ConvertToEscapeQuote(Convert.ToString(departmentRow["DeptName"]), "'", "'") + ",");
                // UserId must be filled in; Convert.ToInt32 throws InvalidCastException on DBNull.
                sqlQuery.Append(Convert.ToInt32(departmentRow["UserId"]));
                dataLibrary.ExecuteNonQuery(CommandType.Text, sqlQuery.ToString());

               
                saved = true;

            }
            catch (SqlException)
            {

                throw;
            }
            catch
            {

                throw;
            }
            finally
            {
                sqlQuery = null;
            }

            return saved;
           
        }

        internal DataTable GetMasterKeyData(string orderByColumn)
        {
            DataTable dataTable = null;
            string sortColumn = "";

            try
            {
                // Unlike the other key-list methods, this one wraps the column in square brackets
                // inside the quotes. Name becomes '[Name]', a'b becomes '[a''b]', and blank input
                // becomes ''.
                sortColumn = orderByColumn.Trim() != "" ? "'[" + orderByColumn.Replace("'", "''") + "]'" : "''";
                dataTable = dataLibrary.GetDataTable("EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spDepartmentGetKeyRow " + sortColumn);
            }
            catch (SqlException)
            {

                throw;
            }
            catch
            {

                throw;
            }

            return dataTable;
        }
    }
}
