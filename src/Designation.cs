/*
 * Handles employee designation records: fetching one row, deleting, saving and listing key rows
 * through stored procedures. Reads, deletes and key lists send EXECUTE text to the common
 * database. Saving calls the save procedure as a stored-procedure command with typed
 * SqlParameters, in the database named by AppDBName. Saving also writes the ID the procedure
 * reports back into the row. Every method uses the DataLib passed to the internal constructor.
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
    internal class Designation
    {
        private DataLib dataLibrary = null;

        internal Designation(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// designationID goes through Convert.ToInt32, so null gives 0. When there is no result
        /// row, a detached blank row with the result's schema is returned.
        /// </summary>
        internal DataRow GetDesignationRow(object designationID)
        {

            DataTable dataTable = null;
            DataRow designationRow = null;

            try
            {
                dataTable = this.dataLibrary.GetDataTable("EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spEmployeeDesignationGetRow " + Convert.ToInt32(designationID));
                if (dataTable.Rows.Count >= 1)
                {
                    designationRow = dataTable.Rows[0];
                }
                else
                {
                    designationRow = dataTable.NewRow();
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

            return designationRow;
        }

        internal bool DeleteDesignation(object designationID)
        {
            bool deleted = false;
            int Id = 0;
            string sqlQuery = "";
            try
            {
                Id = Convert.ToInt32(designationID);

                sqlQuery = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spEmployeeDesignationDelete " + Id;
                dataLibrary.ExecuteNonQuery(CommandType.Text, sqlQuery);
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

        internal bool SaveDesignation(DataRow designationDataRow)
        {
            
            bool saved = false;
            int designationID = 0;

            IDbDataParameter[] dataParameter = null;

            string sqlCommand = "";
            try
            {

                dataParameter = new SqlParameter[4];
                // DesiID is DBNull for an unsaved row, so 0 is sent as the input value of
                // @designationID.
                designationID = designationDataRow["DesiID"] != System.DBNull.Value ? Convert.ToInt32(designationDataRow["DesiID"]) : 0;
                sqlCommand = DBSettings.AppDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spEmployeeDesignationSave ";

                // The declared sizes limit what is sent: if longer, SqlClient cuts DesiName to 25
                // characters and DesiPriv to 15.
                dataParameter[0] = new SqlParameter("@designationName", SqlDbType.VarChar, 25);
                dataParameter[0].Value = designationDataRow["DesiName"];

                dataParameter[1] = new SqlParameter("@privilege", SqlDbType.VarChar, 15);
                dataParameter[1].Value = designationDataRow["DesiPriv"];

                dataParameter[2] = new SqlParameter("@ModifiedBy", SqlDbType.Int);
                // ModiBy is passed as stored in the row, so a DBNull value is sent as SQL NULL.
                dataParameter[2].Value = designationDataRow["ModiBy"];

                dataParameter[3] = new SqlParameter("@designationID", SqlDbType.Int);
                // InputOutput lets the procedure both read the current ID and hand back a value,
                // which is read after execution.
                dataParameter[3].Direction = ParameterDirection.InputOutput;
                dataParameter[3].Value = designationID;

                dataLibrary.ExecuteNonQuery(CommandType.StoredProcedure, sqlCommand, dataParameter);

                // Copies the returned ID into the caller's row. For example, a row sent with 0
                // that comes back as 12 now holds DesiID 12. A DBNull return would throw
                // InvalidCastException here.
                designationDataRow["DesiID"] = Convert.ToInt32(dataParameter[3].Value);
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

            return saved;
          
        }

        internal DataTable GetDesignationKeyData(string orderByColumn)
        {
           
            DataTable dataTable = null;
            string sortColumn = "";

            try
            {
                // Blank input becomes ''. Otherwise the column is single-quoted with embedded
                // quotes doubled; for example, Name gives 'Name'.
                sortColumn = orderByColumn.Trim() != "" ? "'" + orderByColumn.Replace("'", "''") + "'" : "''";
                dataTable = dataLibrary.GetDataTable("EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spEmployeeDesignationGetKeyRows " + sortColumn);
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
