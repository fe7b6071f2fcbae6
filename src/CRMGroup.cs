/*
 * Reads, deletes and saves a single CRM group record by building EXECUTE statements as text for
 * stored procedures in the common database that the DataLib's DBInUse selects. Each method builds
 * its own command and runs it through the shared DataLib given to the constructor. SQL errors are
 * rethrown unchanged. The delete and save methods return true whenever they return at all, because
 * every failure leaves as an exception.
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
    internal class CRMGroup
    {
        private DataLib dataLibrary = null;

        public CRMGroup(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }
        
        /// <summary>
        /// ID goes through Convert.ToInt32, so a null key is sent as 0 and a non-numeric string
        /// throws FormatException before any query runs.
        /// </summary>
        internal DataRow GetMasterRow(object ID)
        {
            DataTable masterDataTable = null;
            DataRow masterRow = null;

            try
            {
                string sqlQuery = " EXECUTE  " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spCRMGroupGetRow " + Convert.ToInt32(ID);
                masterDataTable = this.dataLibrary.GetDataTable(sqlQuery);

                if (masterDataTable.Rows.Count >= 1)
                {
                    masterRow = masterDataTable.Rows[0];
                }
                else
                {
                    // When nothing matches, a new detached row built from the result's schema is
                    // returned instead of null, so callers can fill a blank record; it is not
                    // added to the table.
                    masterRow = masterDataTable.NewRow();
                }
            }
            catch (SqlException)
            {

                throw;
            }

            return masterRow;
        }

        internal bool DeleteMaster(object ID)
        {
            bool deleted = false;
            int Id = 0;
            try
            {
                Id = Convert.ToInt32(ID);

                string sqlQuery = "EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spCRMGroupDelete " + Id;
                dataLibrary.ExecuteNonQuery(CommandType.Text, sqlQuery);
                deleted = true;


            }
            catch (SqlException)
            {

                throw;
            }

            return deleted;
        }

        internal bool SaveMaster(DataRow masterRow)
        {
            StringBuilder sqlQuery = null;
            bool saved = false;
            int Id = 0;

            try
            {
                sqlQuery = new StringBuilder();
                // A DBNull key is sent as 0. For example, a fresh row with no CRMGrouID produces
                // the arguments <escaped Description>,0, with the description first and the ID
                // second.
                Id = masterRow["CRMGrouID"] != System.DBNull.Value ? Convert.ToInt32(masterRow["CRMGrouID"]) : 0;

                sqlQuery.Append("EXECUTE " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + ".spCRMGroupSave ");
                sqlQuery.Append(StringLibrary.ConvertToEscapeQuote(Convert.ToString(masterRow["Description"]), "'", "'") + ",");
                sqlQuery.Append(Id);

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
        
    }
}
