/*
 * Builds a COUNT query from the table, key and name columns that the DEMasters value selects. It
 * binds the row's name and key as parameters and runs the query through DataLib against the
 * catalog of its connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.Common;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold
{
    internal class MasterValidate
    {
        private DataLib dataLibrary = null;

        internal MasterValidate(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        // True when no other record of the master has the row's name.
        internal bool CheckUniqueValidation(DataRow masterRow, DEMasters master)
        {
            IDbDataParameter[] dataParameter = null;
            string tableName = "";
            string keyColumn = "";
            string nameColumn = "";

            try
            {
                switch (master)
                {
                    case DEMasters.Catagory:
                        tableName = "Catagory";
                        keyColumn = "CateID";
                        nameColumn = "Description";
                        break;
                    case DEMasters.Department:
                        tableName = "Department";
                        keyColumn = "DeptID";
                        nameColumn = "DeptName";
                        break;
                    case DEMasters.Designation:
                        tableName = "EmployeeDesignation";
                        keyColumn = "DesiID";
                        nameColumn = "DesiName";
                        break;
                    case DEMasters.Goal:
                        tableName = "Goal";
                        keyColumn = "GoalID";
                        nameColumn = "Description";
                        break;
                }

                dataParameter = new SqlParameter[2];

                // The name is sent as varchar(50), and SqlClient cuts a longer value to that size,
                // so only its first 50 characters are compared.
                dataParameter[0] = new SqlParameter("@name", SqlDbType.VarChar, 50);
                dataParameter[0].Value = masterRow[nameColumn];

                dataParameter[1] = new SqlParameter("@id", SqlDbType.Int);
                // A DBNull key becomes 0, which excludes no record unless one has key 0; a key of
                // 7 excludes record 7 itself, so an edited row may keep its own name.
                dataParameter[1].Value = masterRow[keyColumn] != System.DBNull.Value ? Convert.ToInt32(masterRow[keyColumn]) : 0;

                // Only the name and key are parameters; the database, owner, table and column
                // names are joined into the text.
                string sqlQuery = "SELECT COUNT(*) FROM " + DBSettings.CommonDBName(dataLibrary.DBInUse) + "." + DBSettings.DBObjectOwner + "." + tableName
                    + " WHERE " + nameColumn + " = @name AND " + keyColumn + " <> @id";

                // COUNT(*) returns exactly one row, so Rows[0][0] always exists, and a count of
                // zero passes.
                return Convert.ToInt32(this.dataLibrary.GetDataTable(sqlQuery, dataParameter).Rows[0][0]) == 0;
            }
            catch (SqlException)
            {

                throw;
            }
        }
    }
}
