/*
 * Supplies the tablet monitor with data from the restaurant database. Each method builds its own
 * connection string through Cadena, opens a connection inside using, runs its queries and maps
 * rows to Tablet, TabletDetalle, strings or a DataView. validaExisteConfiguracion reads the
 * monitoring flag from parametros3. getData lists each device's latest line with a readable
 * elapsed time and an active flag, getDataDetalles lists a device's lines for one day, and
 * getDispositivos lists registered device folios. Errors are logged through Logs.GuardaLog and an
 * empty or partial result is returned.
 */
using PelmeLia;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Configuration;
using CadConexion;

namespace WebServiceSRCM.Areas.ApiMonitor.Models
{
    public class TabletsManager
    {
        /// <summary>
        /// Returns dev_monitor_tabletas from the first row. A missing row or a null value makes the
        /// cast throw, which is logged and gives false.
        /// </summary>
        public Boolean validaExisteConfiguracion()
        {
            var cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
            var CadenaConex = ConfigurationManager.AppSettings["softrestaurant"];
            using (SqlConnection sqlcon = new SqlConnection(cc.getConnectionString()))
            {
                try
                {
                    sqlcon.Open();
                    string consulta = "SELECT dev_monitor_tabletas from parametros3";
                    SqlCommand cmdFeurzaV = sqlcon.CreateCommand();
                    cmdFeurzaV.CommandText = consulta;
                    return (Boolean)cmdFeurzaV.ExecuteScalar();
                }
                catch (Exception a)
                {
                    Logs logs = new Logs();
                    logs.GuardaLog("Error al consutar parametros3", a.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the activity threshold first, then builds one Tablet per device from the latest
        /// line in tempcheqdet.
        /// </summary>
        public List<Tablet> getData()
        {
            List<Tablet> Tablets = new List<Tablet>();

            var cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
            using (SqlConnection sqlcon = new SqlConnection(cc.getConnectionString()))
            {
                try
                {
                    sqlcon.Open();
                    SqlCommand sqlcmd = sqlcon.CreateCommand();
                    sqlcmd.CommandText = "SELECT dev_monitor_tabletas_tiempo FROM parametros3";
                    // Threshold in minutes: a tablet counts as active when its elapsed minutes are
                    // below this value. A null result makes the cast throw, and the call ends with
                    // an empty list.
                    Int32 estatusActivo = (Int32)sqlcmd.ExecuteScalar();

                    // The subquery finds each device's latest hora, and the outer query keeps only
                    // rows at that time, normally one row per device; DISTINCT removes exact
                    // duplicates. The inner join to meseros drops devices whose latest line has no
                    // matching waiter, and negative device ids are excluded.
                    string consulta = "select DISTINCT d.iddispositivo, d.hora, DATEDIFF(MINUTE,d.hora, GETDATE()) as diferencia_minutos,  CONCAT(d.idmeseroproducto,'-',meseros.nombre) AS idmesero  from tempcheqdet d  " +
                                        " inner  join (     select iddispositivo, max(hora) as MaxDate     from tempcheqdet     group by iddispositivo " +
                                        " ) tm on d.iddispositivo = tm.iddispositivo and d.hora = tm.MaxDate " +
                                        " inner join meseros on d.idmeseroproducto = meseros.idmesero " +
                                        " where d.iddispositivo >=0  order by iddispositivo ";
                    sqlcmd.CommandText = consulta;
                    SqlDataReader informacion = sqlcmd.ExecuteReader();
                    if (informacion.HasRows)
                    {
                        while (informacion.Read())
                        {
                            Tablet t = new Tablet();
                            t.id_tablet = informacion.GetInt32(0);
                            string fecha = informacion.GetDateTime(1).ToString();
                            Int32 diff = informacion.GetInt32(2);
                            t.ultimaconsulta = fecha;

                            string desFecha = "";

                            //Si diff es cero
                            if (diff <= 0)
                            {
                                diff = 1;
                            }

                            //Si no es acutalizado en unos minutos
                            if (diff > 60 && diff < 1440)
                            {
                                int Hrs = diff / 60;
                                int Min = diff % 60;

                                desFecha = Hrs.ToString() + " hora";

                                if (Hrs > 1)
                                {
                                    desFecha += "s";
                                }

                                if (Min > 0)
                                {
                                    desFecha += " y " + Min.ToString() + " minuto";
                                    if (Min > 1)
                                    {
                                        desFecha += "s";
                                    }
                                }

                            }
                            else if (diff >= 1440)
                            {
                                // Covers a day or more. 1500 gives Dias 1 with a remainder of 60,
                                // shown as "1 día y 1 hora". Remainders under 60 minutes are
                                // dropped, so 1450 shows just "1 día".
                                int Dias = diff / 1440;
                                int Horas = diff % 1440;

                                desFecha = Dias.ToString() + " día";

                                if (Dias > 1)
                                {
                                    desFecha += "s";
                                }

                                if (Horas >= 60)
                                {
                                    // Integer division drops leftover minutes, so a remainder of
                                    // 150 becomes 2 horas.
                                    Horas = Horas / 60;
                                    desFecha += " y " + Horas.ToString() + " hora";
                                    if (Horas > 1)
                                    {
                                        desFecha += "s";
                                    }
                                }

                            }
                            else
                            {
                                // Covers one to sixty minutes; the singular form is used only for
                                // 1.
                                desFecha = diff.ToString() + " minuto";
                                if (diff > 1)
                                {
                                    desFecha += "s";
                                }
                            }

                            t.tiempo_transcurrido = desFecha;
                            // Active when the threshold exceeds the clamped minutes. For example,
                            // with threshold 10, diff 5 gives true and diff 10 gives false.
                            t.estatus = estatusActivo > diff ? true : false;
                            // The query's CONCAT yields the waiter id, a hyphen and the waiter's
                            // name; id 3 gives "3-" followed by the name.
                            t.idmesero = informacion.GetString(3);
                            Tablets.Add(t);
                        }

                    }
                    informacion.Close();

                }
                catch (Exception a)
                {
                    // Any failure, including the threshold cast, is logged with the exception
                    // source, and the list built so far is returned.
                    Logs logs = new Logs();
                    logs.GuardaLog("Datos tablets", a.Message + " : " + a.Source);
                }
            }
            return Tablets;
        }

        /// <summary>
        /// tipoTurno picks the tables to read: 1 reads tempcheqdet with tempcheques, 2 reads
        /// cheqdet with cheques, and 3 unions both.
        /// </summary>
        public List<TabletDetalle> getDataDetalles(int iddispositivo, DateTime diaAplicacion, int tipoTurno)
        {
            List<TabletDetalle> DetallesTablet = new List<TabletDetalle>();

            var cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
            using (SqlConnection sqlcon = new SqlConnection(cc.getConnectionString()))
            {
                try
                {
                    sqlcon.Open();

                    // Joins each line to its account by folio to get mesa as idcuenta, and to its
                    // waiter. productos is left-joined, so lines with an unknown product still
                    // appear with a null description.
                    string consultaTemporales = "select CONCAT(td.idmeseroproducto,'-',m.nombre) as idmesero, mesa as idcuenta, hora, td.idproducto, p.descripcion " +
                                                " from tempcheqdet as td " +
                                                " inner join tempcheques as tc on foliodet = folio " +
                                                " inner join meseros as m on td.idmeseroproducto = m.idmesero " +
                                                " left join productos as p on td.idproducto = p.idproducto " +
                                                " where td.iddispositivo = @iddispositivo " +
                                                " AND CONVERT(DATE, hora) = CONVERT(DATE, @fecha)";

                    string consultaNormales = " select CONCAT(td.idmeseroproducto,'-',m.nombre) as idmesero, mesa as idcuenta, hora, td.idproducto, p.descripcion " +
                                              " from cheqdet as td " +
                                              " inner join cheques as tc on foliodet = folio " +
                                              " inner join meseros as m on td.idmeseroproducto = m.idmesero " +
                                              " left join productos as p on td.idproducto = p.idproducto " +
                                              "where td.iddispositivo = @iddispositivo " +
                                              " AND CONVERT(DATE, hora) = CONVERT(DATE, @fecha)";

                    // Stays empty for tipoTurno values other than 1, 2 or 3. The command text is
                    // then only the ORDER BY clause, which SQL Server rejects; the error is logged
                    // and an empty list is returned.
                    string consulta = "";

                    //Si es tipo turno abierto
                    switch (tipoTurno)
                    {
                        case 1:
                            consulta = consultaTemporales;
                            break;
                        case 2:
                            consulta = consultaNormales;
                            break;
                        case 3:
                            // UNION removes duplicate rows between the two sets, and the ORDER BY
                            // appended next sorts the combined result.
                            consulta = (consultaTemporales + " UNION " + consultaNormales);
                            break;
                        default:
                            break;
                    }

                    // Newest lines come first.
                    consulta += " order by hora desc";
                    SqlCommand sqlcmd = sqlcon.CreateCommand();
                    sqlcmd.CommandText = consulta;
                    sqlcmd.Parameters.Add("@iddispositivo", System.Data.SqlDbType.Int).Value = iddispositivo;
                    // Both queries compare only the calendar date, so any time of day in
                    // diaAplicacion selects the same day.
                    sqlcmd.Parameters.Add("@fecha", System.Data.SqlDbType.DateTime).Value = diaAplicacion;

                    SqlDataReader informacion = sqlcmd.ExecuteReader();


                    if (informacion.HasRows)
                    {
                        while (informacion.Read())
                        {
                            TabletDetalle td = new TabletDetalle();
                            td.idmesero = informacion.GetString(0);
                            td.idcuenta = informacion.GetString(1);
                            td.hora = informacion.GetDateTime(2).ToString();
                            td.idproducto = informacion.GetString(3);
                            // The left join can leave the description null, which becomes an empty
                            // string. The other columns are read without a null check.
                            td.descripcion = informacion.IsDBNull(4) ? "" : informacion.GetString(4);
                            DetallesTablet.Add(td);
                        }

                    }
                    informacion.Close();

                }
                catch (Exception a)
                {
                    Logs logs = new Logs();
                    logs.GuardaLog("Datos tablets", a.Message + " : " + a.Source);
                }
            }
            return DetallesTablet;
        }

        /// <summary>
        /// Returns the latest row per device as a DataView with columns id_tablet, ultimaconsulta,
        /// tiempo_transcurrido in raw minutes and a constant estatus of 1. Unlike getData, it does
        /// not join meseros or exclude negative ids.
        /// </summary>
        public DataView getData2()
        {
            DataView TabletsView = new DataView();

            var cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
            using (SqlConnection sqlcon = new SqlConnection(cc.getConnectionString()))
            {
                try
                {
                    sqlcon.Open();
                    string consulta = "select DISTINCT d.iddispositivo as id_tablet, d.hora as ultimaconsulta, DATEDIFF(MINUTE,d.hora, GETDATE()) as tiempo_transcurrido, 1 as estatus  from tempcheqdet d  inner  join (     select iddispositivo, max(hora) as MaxDate     from tempcheqdet     group by iddispositivo ) tm on d.iddispositivo = tm.iddispositivo and d.hora = tm.MaxDate order by d.iddispositivo ";
                    SqlCommand sqlcmd = sqlcon.CreateCommand();
                    sqlcmd.CommandText = consulta;
                    // The adapter runs the query on the already open connection, and Fill loads
                    // every row into dTable.
                    SqlDataAdapter adapter = new SqlDataAdapter(consulta, sqlcon);
                    DataTable dTable = new DataTable();
                    adapter.Fill(dTable);
                    TabletsView = dTable.DefaultView;



                }
                catch (Exception a)
                {
                    // On failure, the empty DataView created at the start is returned.
                    Logs logs = new Logs();
                    logs.GuardaLog("Datos tablets", a.Message + " : " + a.Source);
                }
            }
            return TabletsView;
        }

        //Obtiene el id de los dispositivos
        public List<string> getDispositivos()
        {
            List<string> Tablets = new List<string>();

            var cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
            using (SqlConnection sqlcon = new SqlConnection(cc.getConnectionString()))
            {
                try
                {
                    sqlcon.Open();
                    string consulta = "select folio from registro_dispositivos order by folio";
                    SqlCommand sqlcmd = sqlcon.CreateCommand();
                    sqlcmd.CommandText = consulta;
                    SqlDataReader informacion = sqlcmd.ExecuteReader();
                    if (informacion.HasRows)
                    {
                        while (informacion.Read())
                        {
                            // folio is read as an int and turned into text. An empty list means no
                            // registered devices or a failed query.
                            var id = informacion.GetInt32(0);
                            Tablets.Add(id.ToString());
                        }
                    }
                    informacion.Close();
                }
                catch (Exception a)
                {
                    Logs logs = new Logs();
                    logs.GuardaLog("getDispositivos()", a.Message + " : " + a.Source);
                }
            }
            return Tablets;
        }
    }
}
