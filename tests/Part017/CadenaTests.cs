using System.Data.SqlClient;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    public class CadenaTests
    {
        /// <summary>An INI file as the point of sale writes it, with the same keys in another section first.</summary>
        internal static string WriteIni(string dataSource, string catalog)
        {
            string path = Path.Combine(Path.GetTempPath(), "t017_" + System.Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(path,
                "[General]\r\nDataSource=otro\r\nCatalog=otra\r\nLogocorte=logo.png\r\n\r\n" +
                "[dbsoftrestaurant]\r\n; servidor de la base\r\nDataSource = " + dataSource + "\r\nCatalog=" + catalog +
                "\r\nUser=sa\r\nPwd=" + System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("sa")) + "\r\nautenticacion=0\r\n");
            return path;
        }

        [Fact]
        public void Cadena_builds_the_connection_string_from_the_DBSOFTRESTAURANT_section()
        {
            string ini = WriteIni("127.0.0.1,14330", "t017_cadena");
            var b = new SqlConnectionStringBuilder(new CadConexion.Cadena("DBSOFTRESTAURANT", ini).getConnectionString());
            Assert.Equal("127.0.0.1,14330", b.DataSource);
            Assert.Equal("t017_cadena", b.InitialCatalog);
            Assert.Equal("sa", b.UserID);
            Assert.Equal("sa", b.Password);
            Assert.False(b.IntegratedSecurity);
        }
    }

    [Collection("SqlServer")]
    public class CadenaServerTests
    {
        readonly SqlServerFixture db;

        public CadenaServerTests(SqlServerFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void Cadena_connection_string_opens_the_database_on_the_SQL_Server_stand_in()
        {
            string ini = CadenaTests.WriteIni("127.0.0.1," + db.Port, "t017_cadena");
            using (var cn = new SqlConnection(new CadConexion.Cadena("DBSOFTRESTAURANT", ini).getConnectionString()))
            {
                cn.Open();
                Assert.Equal("t017_cadena", cn.Database);
                Assert.Equal(1, System.Convert.ToInt32(new SqlCommand("select 1", cn).ExecuteScalar()));
            }
        }
    }
}
