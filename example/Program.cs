// Saves a category, a department and a goal through their masters and prints the key rows it gets back.
// dotnet run --project example -- "<connection string>"
using System;
using System.Data;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold;
using Bralerio.Shared.DataAccess;

namespace Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // With no command-line argument, args[0] throws IndexOutOfRangeException before any
            // database work.
            DataLib dataLib = new DataLib(args[0]);

            Save(new CatagoryMaster(dataLib), "Description", "Men's wear");
            Save(new DepartmentMaster(dataLib), "DeptName", "Sales");
            Save(new GoalMaster(dataLib), "Description", "Grow sales by a tenth");
        }

        private static void Save(IDEMasterDAL master, string nameColumn, string name)
        {
            // nameColumn must be a column of the returned row, because the DataRow indexer throws
            // ArgumentException for an unknown column.
            DataRow row = master.GetMasterRow(0);
            row[nameColumn] = name;
            // Only tables that have a UserId column get one set.
            if (row.Table.Columns.Contains("UserId"))
            {
                row["UserId"] = 1;
            }
            // A row that fails ValidateMaster is not saved, but its master's key data is still
            // listed below.
            if (master.ValidateMaster(row))
            {
                master.SaveMaster(row);
            }

            Console.WriteLine(master.GetType().Name + ":");
            foreach (DataRow keyRow in master.GetMasterKeyData(nameColumn).Rows)
            {
                // Prints only the first two columns of each key row.
                Console.WriteLine("  " + keyRow[0] + "  " + keyRow[1]);
            }
        }
    }
}
