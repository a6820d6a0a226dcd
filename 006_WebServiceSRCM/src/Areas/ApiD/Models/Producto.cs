/*
 * Holds product records as plain data: identity and grouping, a base price and tax, flags, and for
 * each weekday a start text, an end text, a price, an apply flag and an int day value, plus
 * price-list fields. The class has no behaviour beyond its two constructors. The parameterless
 * constructor gives most members an empty or zero value, while the long constructor copies its
 * arguments by position into a subset of the members. ProductoSimple carries only a product id.
 */
using System.Web;
using System.Data.SqlClient;
using WebServiceSRCM.Areas.ApiD.Models;
using CadConexion;

namespace WebServiceSRCM.Areas.ApiD.Models
{
    /// <summary>
    /// Every property is public get and set, so a serializer sees all of them, including the ones
    /// neither constructor assigns.
    /// </summary>
    public class Productos
    {
        public string Idproducto { get; set; }
        public string Descripcion { get; set; }
        public string Idgrupo { get; set; }
        public string Nombrecorto { get; set; }
        public decimal precio { get; set; }
        public bool favorito { get; set; }
        public decimal impuesto { get; set; }
        public bool bloqueado { get; set; }
        /// <summary>
        /// Each weekday repeats the same triple: inicio and fin kept as strings with no format
        /// checked here, and a decimal price; lunes through domingo follow this layout down to
        /// preciodomingo.
        /// </summary>
        public string lunesinicio { get; set; }
        public string lunesfin { get; set; }
        public decimal preciolunes { get; set; }
        public string martesinicio { get; set; }
        public string martesfin { get; set; }
        public decimal preciomartes { get; set; }
        public string miercolesinicio { get; set; }
        public string miercolesfin { get; set; }
        public decimal preciomiercoles { get; set; }
        public string juevesinicio { get; set; }
        public string juevesfin { get; set; }
        public decimal preciojueves { get; set; }
        public string viernesinicio { get; set; }
        public string viernesfin { get; set; }
        public decimal precioviernes { get; set; }
        public string sabadoinicio { get; set; }
        public string sabadofin { get; set; }
        public decimal preciosabado { get; set; }
        public string domingoinicio { get; set; }
        public string domingofin { get; set; }
        public decimal preciodomingo { get; set; }
        public string extension { get; set; }
        public bool permitirprodcompenmodif { get; set; }
        public bool secuenciacompuesto { get; set; }
        public bool finalizarsecuenciacompuesto { get; set; }
        /// <summary>
        /// One bool per weekday, in the same lunes-to-domingo order as the triples above; nothing
        /// here ties a flag to its day's price.
        /// </summary>
        public bool aplicalunes { get; set; }
        public bool aplicamartes { get; set; }
        public bool aplicamiercoles { get; set; }
        public bool aplicajueves { get; set; }
        public bool aplicaviernes { get; set; }
        public bool aplicasabado { get; set; }
        public bool aplicadomingo { get; set; }
        /// <summary>
        /// Neither constructor sets these per-day ints, so they stay 0 unless assigned afterwards.
        /// </summary>
        public int lunesdiasalida { get; set; }
        public int martesdiasalida { get; set; }
        public int miercolesdiasalida { get; set; }
        public int juevesdiasalida { get; set; }
        public int viernesdiasalida { get; set; }
        public int sabadodiasalida { get; set; }
        public int domingodiasalida { get; set; }
        /// <summary>
        /// Declared as int rather than bool; the parameterless constructor gives it 2, while the
        /// long constructor leaves it at 0.
        /// </summary>
        public int precioabierto { get; set; }
        public string idsubgrupo { get; set; }
        /// <summary>
        /// descripcion_detalle and calorias are skipped by both constructors, so
        /// descripcion_detalle stays null, unlike the other strings, which start as "".
        /// </summary>
        public string descripcion_detalle { get; set; }
        public decimal calorias { get; set; }
        public string id_etiqueta { get; set; }
        public string id_etiqueta_descripcion { get; set; }
        public bool usarmultiplicadorprodcomp { get; set; }
        public bool ocultarmitades { get; set; }


 
        /// <summary>
        /// Price-list fields kept beside the weekday prices; price, isopenprice and newprice are
        /// separate from precio and precioabierto, and nothing here keeps them in step.
        /// </summary>
        public string productpricelistid { get; set; }
        public decimal price { get; set; }
        public bool isopenprice { get; set; }
        public bool isuse { get; set; }
        public string fkpricelist { get; set; }
        public decimal newprice { get; set; }


        /// <summary>
        /// Starts every assigned string as "" rather than null and every number and flag as 0 or
        /// false, except precioabierto and isuse, so null checks on these strings see no null on a
        /// fresh instance.
        /// </summary>
        public Productos()
        {
            Idproducto = "";
            Descripcion = "";
            Idgrupo = "";
            Nombrecorto= "";
            precio = 0;
            favorito = false;
            impuesto = 0;
            bloqueado = false;
            lunesinicio = "";
            lunesfin = "";
            preciolunes = 0;
            martesinicio = "";
            martesfin = "";
            preciomartes = 0;
            miercolesinicio = "";
            miercolesfin = "";
            preciomiercoles = 0;
            juevesinicio = "";
            juevesfin = "";
            preciojueves = 0;
            viernesinicio = "";
            viernesfin = "";
            precioviernes = 0;
            sabadoinicio = "";
            sabadofin = "";
            preciosabado = 0;
            domingoinicio = "";
            domingofin = "";
            preciodomingo = 0;
            extension = "";
            permitirprodcompenmodif = false;
            secuenciacompuesto = false;
            finalizarsecuenciacompuesto = false;
            aplicalunes = false;
            aplicamartes = false;
            aplicamiercoles = false;
            aplicajueves = false;
            aplicaviernes = false;
            aplicasabado = false;
            aplicadomingo = false;
            // The one non-zero numeric default in the class; a record built this way reports 2
            // until overwritten.
            precioabierto = 2;
 
            idsubgrupo = "";
            id_etiqueta = "";
            id_etiqueta_descripcion = "";
            usarmultiplicadorprodcomp = false;
            ocultarmitades = false;
            productpricelistid = "";
            price = 0;
            isopenprice = false;
            // isuse is the only bool that defaults to true.
            isuse = true;
            fkpricelist = "";
            newprice = 0;
        }

        /// <summary>
        /// Arguments map by position and long runs share a type (LI, LF, MI, MF are all strings;
        /// PL, PM are decimals), so swapping two compiles and silently stores a value under the
        /// wrong day. Values are copied as given, with no null or range check, and precioabierto,
        /// descripcion_detalle, calorias and the day ints are not parameters.
        /// </summary>
        public Productos(string idprod, string descrip, string idgrup, string nombrec,decimal prec, bool favorito,decimal impuesto, bool Bloq, string LI, string LF, decimal PL, string MI, string MF, decimal PM, string MierI, string MierF, decimal PMier, string JI, string JF, decimal PJ, string VI, string VF, decimal PV, string SI, string SF, decimal PS, string DI, string DF, decimal PD, string extension, bool permitirprod, bool sec, bool finalizar, bool aplicalunes, bool aplicamartes, bool aplicamiercoles, bool aplicajueves, bool aplicaviernes, bool aplicasabado, bool aplicadomingo, string idsubgrupo, string id_etiqueta, string id_etiqueta_descripcion, bool usarmultiplicadorprodcomp, bool ocultarmitades, string productpricelistid, decimal price, bool isopenprice, bool isuse, string fkpricelist, decimal newprice)
        {
            Idproducto = idprod;
            Descripcion = descrip;
            Idgrupo = idgrup;
            Nombrecorto = nombrec;
            precio = prec;
            this.favorito = favorito;
            this.impuesto = impuesto;
            bloqueado = Bloq;

            // LI, LF and PL fill the lunes triple, and each following group of three fills the
            // next day in order, ending with DI, DF and PD for domingo.
            lunesinicio = LI;
            lunesfin = LF;
            preciolunes = PL;
            martesinicio = MI;
            martesfin = MF;
            preciomartes = PM;
            miercolesinicio = MierI;
            miercolesfin = MierF;
            preciomiercoles = PMier;
            juevesinicio = JI;
            juevesfin = JF;
            preciojueves = PJ;
            viernesinicio = VI;
            viernesfin = VF;
            precioviernes = PV;
            sabadoinicio = SI;
            sabadofin = SF;
            preciosabado = PS;
            domingoinicio = DI;
            domingofin = DF;
            preciodomingo = PD;
            this.extension = extension;
            permitirprodcompenmodif = permitirprod;
            secuenciacompuesto = sec;
            finalizarsecuenciacompuesto = finalizar;
            
            this.aplicalunes = aplicalunes;
            this.aplicamartes = aplicamartes;
            this.aplicamiercoles = aplicamiercoles;
            this.aplicajueves = aplicajueves;
            this.aplicaviernes = aplicaviernes;
            this.aplicasabado = aplicasabado;
            this.aplicadomingo = aplicadomingo;
 
            this.idsubgrupo = idsubgrupo;
            this.id_etiqueta = id_etiqueta;
            this.id_etiqueta_descripcion = id_etiqueta_descripcion;
            this.usarmultiplicadorprodcomp = usarmultiplicadorprodcomp;
            this.ocultarmitades = ocultarmitades;


            this.productpricelistid = productpricelistid;
            this.price = price;
            this.isopenprice = isopenprice;
            this.isuse = isuse;
            this.fkpricelist = fkpricelist;
            this.newprice = newprice;

        }
    }

    /// <summary>
    /// Has no constructor, so Idproducto starts null.
    /// </summary>
    public class ProductoSimple
    {
        public string Idproducto { get; set; }
    }
}
