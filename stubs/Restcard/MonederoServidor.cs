// Stand-in for the Restcard loyalty-card server, an outside Windows COM program (CLSID 126F48B1-…)
// that can't be had here. It carries the server's CLSID so that 006's RestcardManager finds it among
// the loaded assemblies where COM is absent. Plain working form: it connects to the loyalty database
// named by 006's call (server, database, user, password) and keeps the cards in its table
// restcard_tarjetas (database/schema.sql); existetarjeta writes the card as a VFPData/curinformacion
// XML file (Windows-1252) and returns its path, or "0" for an unknown card; pagapuntos charges the
// amount to the card's balance inside the caller's transaction.
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace clasemonederonational
{
    [ComVisible(true), Guid("126F48B1-9EC1-441B-B137-9C9AF8C8BBD9"), ClassInterface(ClassInterfaceType.None)]
    public class monederonationalClass : monederonational
    {
        SqlConnection conexion;
        SqlTransaction transaccion;

        public bool conectaraservidor(string ip, string bd, string username, string password)
        {
            var cadena = new SqlConnectionStringBuilder { DataSource = ip, InitialCatalog = bd, UserID = username, Password = password, ConnectTimeout = 5 };
            try
            {
                conexion = new SqlConnection(cadena.ConnectionString);
                conexion.Open();
                return true;
            }
            catch (SqlException)
            {
                conexion = null;
                return false;
            }
        }

        public void desconectaservidor()
        {
            conexion?.Close();
            conexion = null;
        }

        public string existetarjeta(string numerotarjeta, string clavclimone)
        {
            var cmd = Comando("SELECT * FROM restcard_tarjetas WHERE numerotarjeta = @tarjeta AND clavecliente = @clave");
            cmd.Parameters.AddWithValue("@tarjeta", numerotarjeta);
            cmd.Parameters.AddWithValue("@clave", clavclimone);
            using (var lector = cmd.ExecuteReader())
            {
                if (!lector.Read()) return "0";
                string ruta = Path.Combine(Path.GetTempPath(), "restcard_" + Guid.NewGuid().ToString("N") + ".xml");
                using (var xml = XmlWriter.Create(ruta, new XmlWriterSettings { Encoding = Encoding.GetEncoding(1252), Indent = true }))
                {
                    xml.WriteStartDocument(true);
                    xml.WriteStartElement("VFPData");
                    xml.WriteStartElement("curinformacion");
                    for (int i = 0; i < lector.FieldCount; i++)
                    {
                        if (lector.IsDBNull(i)) continue;
                        object valor = lector.GetValue(i);
                        xml.WriteElementString(lector.GetName(i).ToLowerInvariant(), valor is DateTime fecha
                            ? fecha.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
                            : Convert.ToString(valor, CultureInfo.InvariantCulture).Trim());
                    }
                    xml.WriteEndDocument();
                }
                return ruta;
            }
        }

        public bool begintrans()
        {
            transaccion = conexion.BeginTransaction();
            return true;
        }

        public void committrans()
        {
            transaccion.Commit();
            transaccion = null;
        }

        public void rollbacktrans()
        {
            transaccion?.Rollback();
            transaccion = null;
        }

        public bool pagapuntos(string clavclimone, string numerotarjeta, string sucursal, string caja, string fecha, string hora,
            string total, string descuentousado, string folio, string vencimiento, string vencesaldo, string fechavence,
            string puntosvencidos, string tipopuntos, string concepto, string referencia, string observaciones)
        {
            var cmd = Comando("UPDATE restcard_tarjetas SET monedero = monedero - @total WHERE numerotarjeta = @tarjeta AND clavecliente = @clave AND estado = 1 AND monedero >= @total");
            cmd.Parameters.AddWithValue("@total", decimal.Parse(total, CultureInfo.InvariantCulture));
            cmd.Parameters.AddWithValue("@tarjeta", numerotarjeta);
            cmd.Parameters.AddWithValue("@clave", clavclimone);
            return cmd.ExecuteNonQuery() == 1;
        }

        SqlCommand Comando(string sql)
        {
            if (conexion == null) throw new InvalidOperationException("conectaraservidor first");
            return new SqlCommand(sql, conexion, transaccion);
        }
    }
}
