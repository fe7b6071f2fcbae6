using System;
using System.Data;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.Tests
{
    public class DesignationMasterTests : IClassFixture<StandInFixture>
    {
        private readonly DesignationMaster master = null;

        public DesignationMasterTests(StandInFixture fixture)
        {
            this.master = new DesignationMaster(fixture.DataLib);
        }

        [Fact]
        public void SaveWritesTheNewKeyBackIntoTheRow()
        {
            DataRow manager = this.Save("Manager", "Admin");
            DataRow clerk = this.Save("Clerk", "User");

            DataTable keyRows = this.master.GetMasterKeyData("DesiName");
            Assert.Equal(new object[] { "Clerk", "Manager" }, StandInFixture.Column(keyRows, "DesiName"));
            Assert.Equal(new[] { clerk["DesiID"], manager["DesiID"] }, StandInFixture.Column(keyRows, "DesiID"));
            Assert.Equal("Admin", this.master.GetMasterRow(manager["DesiID"])["DesiPriv"]);

            Assert.True(this.master.DeleteMaster(manager["DesiID"]));
            Assert.Equal(DBNull.Value, this.master.GetMasterRow(manager["DesiID"])["DesiID"]);
        }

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
