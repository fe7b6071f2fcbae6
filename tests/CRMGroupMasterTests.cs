/*
 * Runs one group record through save, read by key, update and delete against this class's own
 * database, checking each step by reading the row back.
 */
using System;
using System.Data;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.Tests
{
    public class CRMGroupMasterTests : IClassFixture<StandInFixture>
    {
        private readonly CRMGroupMaster master = null;

        public CRMGroupMasterTests(StandInFixture fixture)
        {
            this.master = new CRMGroupMaster(fixture.DataLib);
        }

        [Fact]
        public void SavesReadsUpdatesAndDeletesAGroup()
        {
            // A key of 0 gives the blank row that SaveMaster inserts as a new group.
            DataRow row = this.master.GetMasterRow(0);
            row["Description"] = "Retail";
            Assert.True(this.master.SaveMaster(row));

            // the first group of a new database has key 1
            DataRow saved = this.master.GetMasterRow(1);
            Assert.Equal("Retail", saved["Description"]);
            saved["Description"] = "Wholesale";
            this.master.SaveMaster(saved);
            Assert.Equal("Wholesale", this.master.GetMasterRow(1)["Description"]);

            Assert.True(this.master.DeleteMaster(1));
            // A deleted key still yields a row, but its key column is DBNull, and that is the
            // check for absence.
            Assert.Equal(DBNull.Value, this.master.GetMasterRow(1)["CRMGrouID"]);
        }
    }
}
