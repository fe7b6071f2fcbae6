/*
 * Runs the same name-uniqueness check over three masters through their shared interface. Each case
 * saves a name, then validates both its own row and a new one.
 */
using System;
using System.Data;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.Tests
{
    public class MasterValidateTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture fixture = null;

        public MasterValidateTests(StandInFixture fixture)
        {
            this.fixture = fixture;
        }

        [Theory]
        [InlineData(typeof(DepartmentMaster), "DeptName")]
        [InlineData(typeof(DesignationMaster), "DesiName")]
        [InlineData(typeof(GoalMaster), "Description")]
        public void ATakenNameIsRefusedForAnotherRowButNotForItsOwn(Type masterType, string nameColumn)
        {
            // Each listed type needs a public constructor taking a DataLib and must implement
            // IDEMasterDAL, or this line throws.
            IDEMasterDAL master = (IDEMasterDAL)Activator.CreateInstance(masterType, this.fixture.DataLib);
            DataRow row = master.GetMasterRow(0);
            row[nameColumn] = "Taken";
            if (row.Table.Columns.Contains("UserId"))
            {
                row["UserId"] = 1;
            }
            master.SaveMaster(row);

            // Key 1 is the row just saved, since each case writes to a different table.
            Assert.True(master.ValidateMaster(master.GetMasterRow(1)));
            DataRow other = master.GetMasterRow(0);
            other[nameColumn] = "Taken";
            Assert.False(master.ValidateMaster(other));
        }
    }
}
