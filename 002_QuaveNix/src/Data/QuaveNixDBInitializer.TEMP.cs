using System.Data;
namespace QuaveNix.Data
{
    public partial class QuaveNixDBInitializer
    {
        public void InitializeDatabase(QuaveNixContext context) { throw new System.NotImplementedException(); }
        DataRow FindTableSchemaRow(DataTable t, string table) => null;
        DataRow FindColumnSchemaRow(DataTable t, string table, string col) => null;
        DataRow FindIndexSchemaRow(DataTable t, string table, string idx) => null;
    }
}
