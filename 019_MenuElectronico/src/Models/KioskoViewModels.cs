/*
 * View models of the kiosk pages, written from their callers in KioskoController and
 * AppViewModels: each copies its entity's fields, and has a parameterless constructor for the
 * model binder and for Json.NET (the pages post them as JSON strings).
 */
using Entidades;
using System;
using System.IO;
using System.Web;

namespace MenuElectronico.Models
{
    /// <summary>Screen background of the kiosk: a plain colour or an image (ConfiguracionKiosco.TipoFondoPantalla).</summary>
    public enum ETipoFondoPantalla
    {
        COLOR = 1,
        IMAGEN = 2
    }

    public class ImagenesViewModel
    {
        public Guid? IdImagen { get; set; }
        public string IdEmpresa { get; set; }
        public ETipoImagen TipoImagen { get; set; }
        public EAccionImagen AccionImagen { get; set; }
        public string Imagen { get; set; }
        public int Order { get; set; }
        public string AccionIdRelacionado { get; set; }
        public ETipoVisibilidad TipoVisibilidad { get; set; }
        public bool? AplicaLunes { get; set; }
        public bool? AplicaMartes { get; set; }
        public bool? AplicaMiercoles { get; set; }
        public bool? AplicaJueves { get; set; }
        public bool? AplicaViernes { get; set; }
        public bool? AplicaSabado { get; set; }
        public bool? AplicaDomingo { get; set; }
        public string LunesInicio { get; set; }
        public string LunesFin { get; set; }
        public string MartesInicio { get; set; }
        public string MartesFin { get; set; }
        public string MiercolesInicio { get; set; }
        public string MiercolesFin { get; set; }
        public string JuevesInicio { get; set; }
        public string JuevesFin { get; set; }
        public string ViernesInicio { get; set; }
        public string ViernesFin { get; set; }
        public string SabadoInicio { get; set; }
        public string SabadoFin { get; set; }
        public string DomingoInicio { get; set; }
        public string DomingoFin { get; set; }

        public ImagenesViewModel()
        {
        }

        public ImagenesViewModel(ImagenKiosco imagen)
        {
            IdImagen = imagen.IdImagen;
            IdEmpresa = imagen.IdEmpresa;
            TipoImagen = imagen.TipoImagen;
            AccionImagen = imagen.AccionImagen;
            Imagen = imagen.Imagen;
            Order = imagen.Order;
            AccionIdRelacionado = imagen.AccionIdRelacionado;
            TipoVisibilidad = imagen.TipoVisibilidad;
            AplicaLunes = imagen.AplicaLunes;
            AplicaMartes = imagen.AplicaMartes;
            AplicaMiercoles = imagen.AplicaMiercoles;
            AplicaJueves = imagen.AplicaJueves;
            AplicaViernes = imagen.AplicaViernes;
            AplicaSabado = imagen.AplicaSabado;
            AplicaDomingo = imagen.AplicaDomingo;
            LunesInicio = imagen.LunesInicio;
            LunesFin = imagen.LunesFin;
            MartesInicio = imagen.MartesInicio;
            MartesFin = imagen.MartesFin;
            MiercolesInicio = imagen.MiercolesInicio;
            MiercolesFin = imagen.MiercolesFin;
            JuevesInicio = imagen.JuevesInicio;
            JuevesFin = imagen.JuevesFin;
            ViernesInicio = imagen.ViernesInicio;
            ViernesFin = imagen.ViernesFin;
            SabadoInicio = imagen.SabadoInicio;
            SabadoFin = imagen.SabadoFin;
            DomingoInicio = imagen.DomingoInicio;
            DomingoFin = imagen.DomingoFin;
        }
    }

    /// <summary>Action of a promotional image: Id is the related group or product id.</summary>
    public class AccionImagenViewModel
    {
        public string Id { get; set; }
        public EAccionImagen Action { get; set; }
    }

    public class FormaDePagoViewModel
    {
        public string idformadepago { get; set; }
        public string descripcion { get; set; }
        public int tipo { get; set; }
        public bool visible_kiosco { get; set; }

        public FormaDePagoViewModel()
        {
        }

        public FormaDePagoViewModel(FormaDePago forma)
        {
            idformadepago = forma.idformadepago;
            descripcion = forma.descripcion;
            tipo = forma.tipo;
            visible_kiosco = forma.visible_kiosco;
        }

        public FormaDePago ToEntity()
        {
            return new FormaDePago() { idformadepago = idformadepago, descripcion = descripcion, tipo = tipo, visible_kiosco = visible_kiosco };
        }
    }

    public class ConexionKioskoViewModel
    {
        public Guid? Id { get; set; }
        public int Orden { get; set; }
        public string Nombre { get; set; }
        public string Servidor { get; set; }
        public int Puerto { get; set; }
        public string Imagen { get; set; }
        public bool AplicaLunes { get; set; }
        public bool AplicaMartes { get; set; }
        public bool AplicaMiercoles { get; set; }
        public bool AplicaJueves { get; set; }
        public bool AplicaViernes { get; set; }
        public bool AplicaSabado { get; set; }
        public bool AplicaDomingo { get; set; }
        public string LunesInicio { get; set; }
        public string LunesFin { get; set; }
        public string MartesInicio { get; set; }
        public string MartesFin { get; set; }
        public string MiercolesInicio { get; set; }
        public string MiercolesFin { get; set; }
        public string JuevesInicio { get; set; }
        public string JuevesFin { get; set; }
        public string ViernesInicio { get; set; }
        public string ViernesFin { get; set; }
        public string SabadoInicio { get; set; }
        public string SabadoFin { get; set; }
        public string DomingoInicio { get; set; }
        public string DomingoFin { get; set; }

        public ConexionKioskoViewModel()
        {
        }

        public ConexionKioskoViewModel(ConexionKiosko con)
        {
            int puerto;
            Id = con.IdConexion;
            Orden = con.Orden;
            Nombre = con.Nombre;
            Servidor = con.Servidor;
            Puerto = int.TryParse(con.Puerto, out puerto) ? puerto : 0;
            Imagen = con.Imagen;
            AplicaLunes = con.AplicaLunes;
            AplicaMartes = con.AplicaMartes;
            AplicaMiercoles = con.AplicaMiercoles;
            AplicaJueves = con.AplicaJueves;
            AplicaViernes = con.AplicaViernes;
            AplicaSabado = con.AplicaSabado;
            AplicaDomingo = con.AplicaDomingo;
            LunesInicio = con.LunesInicio;
            LunesFin = con.LunesFin;
            MartesInicio = con.MartesInicio;
            MartesFin = con.MartesFin;
            MiercolesInicio = con.MiercolesInicio;
            MiercolesFin = con.MiercolesFin;
            JuevesInicio = con.JuevesInicio;
            JuevesFin = con.JuevesFin;
            ViernesInicio = con.ViernesInicio;
            ViernesFin = con.ViernesFin;
            SabadoInicio = con.SabadoInicio;
            SabadoFin = con.SabadoFin;
            DomingoInicio = con.DomingoInicio;
            DomingoFin = con.DomingoFin;
        }
    }

    /// <summary>An uploaded file made from bytes held in memory.</summary>
    public class HttpPostedFileBaseCustom : HttpPostedFileBase
    {
        private readonly Stream stream;
        private readonly string contentType;
        private readonly string fileName;

        public HttpPostedFileBaseCustom(Stream stream, string contentType, string fileName)
        {
            this.stream = stream;
            this.contentType = contentType;
            this.fileName = fileName;
        }

        public override int ContentLength { get { return (int)stream.Length; } }
        public override string ContentType { get { return contentType; } }
        public override string FileName { get { return fileName; } }
        public override Stream InputStream { get { return stream; } }
    }
}
