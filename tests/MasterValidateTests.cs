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
        [InlineData("Department", "DeptName")]
        [InlineData("Designation", "DesiName")]
        [InlineData("Goal", "Description")]
        public void ATakenNameIsRefusedForAnotherRowButNotForItsOwn(string masterName, string nameColumn)
        {
            IDEMasterDAL master = masterName == "Department" ? new DepartmentMaster(this.fixture.DataLib)
                : masterName == "Designation" ? new DesignationMaster(this.fixture.DataLib) : (IDEMasterDAL)new GoalMaster(this.fixture.DataLib);
            DataRow row = master.GetMasterRow(0);
            row[nameColumn] = "Taken";
            if (row.Table.Columns.Contains("UserId"))
            {
                row["UserId"] = 1;
            }
            master.SaveMaster(row);

            Assert.True(master.ValidateMaster(master.GetMasterRow(1)));
            DataRow other = master.GetMasterRow(0);
            other[nameColumn] = "Taken";
            Assert.False(master.ValidateMaster(other));
        }
    }
}
