/*
 * Saves two designations, reads each new key straight from the row SaveMaster was given, and
 * checks those keys against the listing by name. It then deletes one and seeds an explicit large
 * key to see which key the next save receives.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bralerio.Shared.DataAccess;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.Tests
{
    public class DesignationMasterTests : IClassFixture<StandInFixture>
    {
        private readonly DataLib dataLib = null;
        private readonly DesignationMaster master = null;

        public DesignationMasterTests(StandInFixture fixture)
        {
            this.dataLib = fixture.DataLib;
            this.master = new DesignationMaster(fixture.DataLib);
        }

        [Fact]
        public void SaveWritesTheNewKeyBackIntoTheRow()
        {
            DataRow manager = this.Save("Manager", "Admin");
            DataRow clerk = this.Save("Clerk", "User");

            DataTable keyRows = this.master.GetMasterKeyData("DesiName");
            Assert.Equal(new object[] { "Clerk", "Manager" }, StandInFixture.Column(keyRows, "DesiName"));
            // Clerk sorts first, so its key must lead even though Manager was saved first.
            Assert.Equal(new[] { clerk["DesiID"], manager["DesiID"] }, StandInFixture.Column(keyRows, "DesiID"));
            Assert.Equal("Admin", this.master.GetMasterRow(manager["DesiID"])["DesiPriv"]);

            Assert.True(this.master.DeleteMaster(manager["DesiID"]));
            Assert.Equal(DBNull.Value, this.master.GetMasterRow(manager["DesiID"])["DesiID"]);

            // A key past a 16-bit integer's range: the stand-in takes an explicit identity value as it is.
            SqlParameter key = new SqlParameter("@DesiID", SqlDbType.Int) { Value = 40000 };
            this.dataLib.ExecuteNonQuery(CommandType.Text, "INSERT INTO dbo.EmployeeDesignation (DesiID, DesiName) VALUES (@DesiID, 'Director')", new IDbDataParameter[] { key });
            // After the explicit 40000 the next save gets 40001. Assert.Equal compares as object
            // here, so the key must come back as a boxed int and not as any other numeric type.
            Assert.Equal(40001, this.Save("Officer", "User")["DesiID"]);
        }

        /// <summary>
        /// Returns the same row that was passed to SaveMaster, so callers can read the key the save
        /// wrote back into it.
        /// </summary>
        private DataRow Save(string name, string privilege)
        {
            DataRow row = this.master.GetMasterRow(0);
            row["DesiName"] = name;
            row["DesiPriv"] = privilege;
            row["ModiBy"] = 3;
            Assert.True(this.master.SaveMaster(row));
            return row;
        }
    }
}
