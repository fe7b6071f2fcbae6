/*
 * Checks that GoalMaster reports a duplicate description and a missing key by throwing the
 * application's exception with a fixed message. It also checks that a normal save and delete still
 * work around those refusals.
 */
using System.Data;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.Tests
{
    public class GoalMasterTests : IClassFixture<StandInFixture>
    {
        private readonly GoalMaster master = null;

        public GoalMasterTests(StandInFixture fixture)
        {
            this.master = new GoalMaster(fixture.DataLib);
        }

        [Fact]
        public void RefusesATakenDescriptionAndAMissingGoalWithTheProceduresMessage()
        {
            Assert.True(this.master.SaveMaster(this.NewGoal("Grow sales")));
            DataTable keyRows = this.master.GetMasterKeyData("Description");
            Assert.Equal(new object[] { "Grow sales" }, StandInFixture.Column(keyRows, "Description"));

            // The type is written in full because, inside this namespace, a bare Exception would
            // bind to the Bralerio.AppServices.Exception namespace.
            Bralerio.AppServices.Exception.Exception taken = Assert.Throws<Bralerio.AppServices.Exception.Exception>(() => this.master.SaveMaster(this.NewGoal("Grow sales")));
            Assert.Equal("Goal already exists.", taken.Message);
            // No goal with key 99 was saved, so the delete has nothing to remove.
            Bralerio.AppServices.Exception.Exception missing = Assert.Throws<Bralerio.AppServices.Exception.Exception>(() => this.master.DeleteMaster(99));
            Assert.Equal("Goal does not exist.", missing.Message);

            Assert.True(this.master.DeleteMaster(keyRows.Rows[0]["GoalID"]));
            Assert.Equal(0, this.master.GetMasterKeyData("Description").Rows.Count);
        }

        private DataRow NewGoal(string description)
        {
            DataRow row = this.master.GetMasterRow(0);
            row["Description"] = description;
            return row;
        }
    }
}
