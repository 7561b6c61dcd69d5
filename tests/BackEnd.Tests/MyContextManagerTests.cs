/*
 * Checks the mapping metadata that MyContextManager reports once a Company exists: four tables in
 * mapping order, and no views or stored procedures.
 */
using System.Linq;
using MyLogic;
using MyModel;
using Xunit;

namespace BackEnd.Tests
{
    public class MyContextManagerTests
    {
        [Fact]
        public void MetadataListsTheTablesViewsAndProceduresOfTheMapping()
        {
            new Company();

            Assert.Equal(new[] { "OrgType", "Org", "Loc", "Person" }, MyContextManager.Tables().Select(t => t.Name));
            Assert.Empty(MyContextManager.Views());
            Assert.Empty(MyContextManager.StoredProcedures());
        }
    }
}
