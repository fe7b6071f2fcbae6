/*
 * Saves two departments, attaches contact persons to both through raw SQL, then deletes one
 * department. The checks show that the deletion also removes that department's contact persons and
 * leaves the other department and its contact in place.
 */
using System.Data;
using System.Data.SqlClient;
using Bralerio.Shared.DataAccess;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.Tests
{
    public class DepartmentMasterTests : IClassFixture<StandInFixture>
    {
        private readonly DataLib dataLib = null;
        private readonly DepartmentMaster master = null;

        public DepartmentMasterTests(StandInFixture fixture)
        {
            this.dataLib = fixture.DataLib;
            this.master = new DepartmentMaster(fixture.DataLib);
        }

        [Fact]
        public void ListsDepartmentsByNameAndDeletesOneWithItsContactPersons()
        {
            foreach (string name in new[] { "Sales", "Accounts" })
            {
                DataRow row = this.master.GetMasterRow(0);
                row["DeptName"] = name;
                row["UserId"] = 7;
                Assert.True(this.master.SaveMaster(row));
            }
            // The rows are ordered by DeptName, so Rows[0] is Accounts and Rows[1] is Sales. Their
            // keys are kept as objects and go straight into SQL parameters.
            DataTable keyRows = this.master.GetMasterKeyData("DeptName");
            Assert.Equal(new object[] { "Accounts", "Sales" }, StandInFixture.Column(keyRows, "DeptName"));
            object accounts = keyRows.Rows[0]["DeptID"];
            object sales = keyRows.Rows[1]["DeptID"];

            // Two contacts go to Sales and one to Accounts, so after the delete exactly one row,
            // for Accounts, should remain.
            this.dataLib.ExecuteNonQuery(CommandType.Text, "INSERT INTO BackEnd.dbo.ContactPerson (DeptID) VALUES (@sales), (@sales), (@accounts)", this.Departments(sales, accounts));
            Assert.True(this.master.DeleteMaster(sales));

            Assert.Equal(new object[] { "Accounts" }, StandInFixture.Column(this.master.GetMasterKeyData("DeptName"), "DeptName"));
            DataTable contacts = this.dataLib.GetDataTable("SELECT DeptID FROM BackEnd.dbo.ContactPerson WHERE DeptID IN (@sales, @accounts)", this.Departments(sales, accounts));
            Assert.Equal(new object[] { accounts }, StandInFixture.Column(contacts, "DeptID"));
        }

        /// <summary>
        /// Builds new parameter objects on every call, so the insert and the later select never
        /// share a SqlParameter instance.
        /// </summary>
        private IDbDataParameter[] Departments(object sales, object accounts)
        {
            return new IDbDataParameter[] { new SqlParameter("@sales", sales), new SqlParameter("@accounts", accounts) };
        }
    }
}
