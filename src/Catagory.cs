/*
 * Loads, deletes, saves and lists category records by composing EXECUTE text for stored procedures
 * in the common database that DataLib.DBInUse selects. The single DataLib passed in is used for
 * every query, and each method stands alone, so they can be called in any order. Lookups return
 * the first matching row, or a blank row shaped like the result. The key-list method returns the
 * whole result table.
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
    public class Catagory
    {
        private DataLib dataLibrary = null;

        public Catagory(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// A null catagoryID converts to 0 and is sent as 0; a non-numeric value throws before the
        /// database is touched.
        /// </summary>
        internal DataRow GetCatagoryRow(object catagoryID)
        {
            DataTable catagoryDataTable = null;
            DataRow catagoryRow = null;

            try
            {
                string sqlQuery = " EXECUTE  " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spCatagoryGetRow " + Convert.ToInt32(catagoryID);
                catagoryDataTable = dataLibrary.GetDataTable(sqlQuery);

                if (catagoryDataTable.Rows.Count >= 1)
                {
                    catagoryRow = catagoryDataTable.Rows[0];
                }
                else
                {
                    // An empty result gives a detached NewRow with every column at its column
                    // default, not a null.
                    catagoryRow = catagoryDataTable.NewRow();
                }
            }
            catch (SqlException)
            {

                throw;
            }
           
            return catagoryRow;
        }

        internal bool DeleteCatagory(object catagoryID)
        {
            bool deleted = false;
            int Id = 0;
            try
            {
                Id = Convert.ToInt32(catagoryID);
                
                string sqlQuery = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spCatagoryDelete " + Id;
                dataLibrary.ExecuteNonQuery(CommandType.Text, sqlQuery);
                deleted = true;

                
            }
            catch (SqlException)
            {

                throw;
            }

            return deleted;
        }

        internal bool SaveCatagory(DataRow catagory)
        {
            StringBuilder sqlQuery = null;
            bool saved = false;
            int catagoryID = 0;
            
            try
            {
                sqlQuery = new StringBuilder();
                // CateID is DBNull for a row that was never stored, so 0 is sent as the ID; the
                // description argument comes before the ID in the procedure call.
                catagoryID = catagory["CateID"] != System.DBNull.Value ? Convert.ToInt32(catagory["CateID"]) : 0;

                sqlQuery.Append("EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spCatagorySave ");
                sqlQuery.Append(StringLibrary.ConvertToEscapeQuote(Convert.ToString(catagory["Description"]), "'", "'") + ",");
                sqlQuery.Append(catagoryID);

                dataLibrary.ExecuteNonQuery(CommandType.Text, sqlQuery.ToString());
                
                saved = true;

            }
            catch (SqlException)
            {

                throw;
            }
            finally
            {
                sqlQuery = null;
            }

            return saved;
        }

        internal DataTable GetCatagoryKeyData(string orderByColumn)
        {
            DataTable dataTable = null;

            try
            {

                // Builds a quoted string literal for the procedure. "Name" becomes 'Name',
                // embedded quotes are doubled (a'b gives 'a''b'), and a blank or whitespace-only
                // value becomes ''. A null orderByColumn throws NullReferenceException at Trim.
                string sortColumn = orderByColumn.Trim() != "" ? "'" + orderByColumn.Replace("'", "''") + "'" : "''";
                string sqlQuery = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spCategoryGetKeyRows " + sortColumn;

                dataTable = dataLibrary.GetDataTable(sqlQuery);
                

            }
            catch (SqlException)
            {

                throw;
            }
           

            // The table is returned exactly as DataLib.GetDataTable produced it; no filtering or
            // sorting is done here.
            return dataTable;
        }


    }
}
