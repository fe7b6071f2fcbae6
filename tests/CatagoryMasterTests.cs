/*
 * Builds two categories, then checks their listing order, a rename, name validation and deletion,
 * each against what the master lists afterwards.
 */
using System.Data;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.Tests
{
    public class CatagoryMasterTests : IClassFixture<StandInFixture>
    {
        private readonly CatagoryMaster master = null;

        public CatagoryMasterTests(StandInFixture fixture)
        {
            this.master = new CatagoryMaster(fixture.DataLib);
        }

        [Fact]
        public void SavesListsRenamesValidatesAndDeletesCategories()
        {
            foreach (string description in new[] { "Shoes", "Men's" })
            {
                DataRow row = this.master.GetMasterRow(0);
                row["Description"] = description;
                Assert.True(this.master.SaveMaster(row));
            }
            // The rows come back ordered by Description, so Men's precedes Shoes and Rows[1] is
            // the Shoes row used for the rename below.
            DataTable keyRows = this.master.GetMasterKeyData("Description");
            Assert.Equal(new object[] { "Men's", "Shoes" }, StandInFixture.Column(keyRows, "Description"));

            DataRow shoes = this.master.GetMasterRow(keyRows.Rows[1]["CateID"]);
            shoes["Description"] = "Boots";
            this.master.SaveMaster(shoes);
            Assert.Equal("Boots", this.master.GetMasterRow(shoes["CateID"])["Description"]);

            DataRow other = this.master.GetMasterRow(0);
            other["Description"] = "Men's";
            Assert.False(this.master.ValidateMaster(other));
            // Shoes is free again once renamed to Boots, so a new row may take it while Men's is
            // still refused.
            other["Description"] = "Shoes";
            Assert.True(this.master.ValidateMaster(other));

            // Deleting Boots leaves only Men's, whose apostrophe has come through every save and
            // listing intact.
            Assert.True(this.master.DeleteMaster(shoes["CateID"]));
            Assert.Equal(new object[] { "Men's" }, StandInFixture.Column(this.master.GetMasterKeyData("Description"), "Description"));
        }
    }
}
