/*
 * Loads the end-of-day closing settings and exposes version and error text to callers of the email
 * closing component. LeeConfiguracionCorte has to run before any setting it reads, such as
 * decimalespdv or the tax values, can be relied on, because until then those fields keep their
 * defaults. getError and getInnerError just hand back the stored error strings.
 */
using Restaurante;
using System;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PelmeLia
{
    /// <summary>
    /// Implementacion de los metodos de corte con el correo para la impresion
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public partial class corte_correo : InterFaceCorteSend
    {
        /// <summary>
        /// Number of decimal places for the point of sale; stays 0 until LeeConfiguracionCorte
        /// reads a row.
        /// </summary>
        int decimalespdv;		
		public string getError()
        {
            return Err;
        }
        public string getInnerError()
        {
            return InnerErr;
        }
        /// <summary>
        /// Obtiene la version del ensamblado de la clase
        /// </summary>
        /// <returns></returns>
        public string getVersion()
        {
            // GetExecutingAssembly gives the assembly that contains this code, not the calling
            // program, so the version reported is this library's own.
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            AssemblyName myAssemblyName = myAssembly.GetName();
            Version myVersion = myAssemblyName.Version;

            return myVersion.ToString(); //"2.0.3.0"
        }
        
		
		/// <summary>
		/// Tip commission flag; false by default and set only when the configuration query returns
		/// a row.
		/// </summary>
		bool descontarcomisionpropinas;
        bool vercambiomonex;
        /// <summary>Label of the tax id in the report header, from the configuration.</summary>
        string registrocontribuyente = "RFC";
        /// <summary>
        /// Tax settings read as integers from the configuration, alongside impuesto1.
        /// </summary>
        int impuesto2, impuesto3;
        decimal ventasacumuladasmesanterior, ventasacumuladasmesactual,totalgastos,totalentradas,totalpropinaspagadas;        
        int totalcancelados;
        decimal ivaimporte;
        decimal ventacomedor,ventadomicilio,ventarapido,sumaventatiposervicio;
        decimal descuentobebidas,cortesiabebidas,descuentoalimentos, cortesiaalimentos, descuentootros,cortesiaotros,totaldescuentoycortesiasinimpuesto;
        decimal alimentos,bebidas,otros,sumabebalimotros;
        decimal ventasindescuento,totalsinimpuestos,subtotalcondescuento;

        //Cantidad
        decimal cantidadbebidas, cantidadalimentos, cantidadotros;

        decimal efectivocxc,tarjetacxc,valescxc,otroscxc,totalcxc,totalcargos;
        decimal propinatotal, totalventa, nchequesdescuento,nchequescortesia;
        decimal facturado,propinafacturada,ventafacturada,totalnofacturado;
        decimal nchequesnormales,nchequepromedio,nconsumopromedio;
        //Monex
        decimal cantidadmonex;
        decimal efectivodeclarado,tarjetadeclarado,valesdeclarado,creditodeclarado,fondo,cajadeclarada,diferenciacaja,cajasistema;
        decimal totalpropinastarjeta,saldoini;

        /// <summary>
        /// Lee el archivo de configuracion del corte z
        /// </summary>
        public void LeeConfiguracionCorte(ref ConexionDB.conectiondb conexion)
        {
            DataSet pConfig;

            // Both tables are listed without a join condition, so the result holds every pairing
            // of their rows; if either table is empty, no row comes back at all.
            pConfig = conexion.seleccionasqlds("SELECT mostrarventafacturadacorte,descuentosinivaencorte,campoadicionalcortez,cortezinicio,cortezfin,decimalespdv,descontarcomisionpropinas,ccespecialidcliente,vercambiomonex,vercambioclavemonex,cortezfindiasiguiente,registrocontribuyente,impuesto1,impuesto2,impuesto3 FROM parametros,configuracion");
            // With no table or no row, every field keeps its earlier value and no error is raised.
            if (pConfig.Tables.Count > 0 && pConfig.Tables[0].Rows.Count > 0)
            {
                // Convert.ToBoolean throws on a DBNull column, so one null setting stops the load
                // partway with the earlier fields already assigned.
                mostrarventafacturadacorte = Convert.ToBoolean(pConfig.Tables[0].Rows[0]["mostrarventafacturadacorte"]);
                descuentosinivaencorte = Convert.ToBoolean(pConfig.Tables[0].Rows[0]["descuentosinivaencorte"]);

                // ToString turns a null column into text instead of throwing, unlike the Convert
                // calls.
                campoadicionalcortez = pConfig.Tables[0].Rows[0]["campoadicionalcortez"].ToString();

                decimalespdv = Convert.ToInt32(pConfig.Tables[0].Rows[0]["decimalespdv"].ToString());
                descontarcomisionpropinas = Convert.ToBoolean(pConfig.Tables[0].Rows[0]["descontarcomisionpropinas"]);
                ccespecialidcliente = pConfig.Tables[0].Rows[0]["ccespecialidcliente"].ToString();
                vercambiomonex = Convert.ToBoolean(pConfig.Tables[0].Rows[0]["vercambiomonex"]);
                vercambioclavemonex = pConfig.Tables[0].Rows[0]["vercambioclavemonex"].ToString();
                registrocontribuyente = pConfig.Tables[0].Rows[0]["registrocontribuyente"].ToString();
                // Convert.ToInt32 rounds non-integer values to the nearest even number, so 2.5
                // becomes 2.
                impuesto1 = Convert.ToInt32(pConfig.Tables[0].Rows[0]["impuesto1"]);
                impuesto2 = Convert.ToInt32(pConfig.Tables[0].Rows[0]["impuesto2"]);
                impuesto3 = Convert.ToInt32(pConfig.Tables[0].Rows[0]["impuesto3"]);
            }
        }
    }
}
