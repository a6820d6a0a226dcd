/*
 * Describes an image the kiosk shows, whose kind is screensaver, promotional, background or food
 * court art. It also holds its sort order, an action with a related id, and its visibility with a
 * weekly day and time schedule. Three enums give these kinds fixed numeric codes.
 */
using System;

namespace Entidades
{
    public class ImagenKiosco
    {
        public virtual Guid? IdImagen { get; set; }
        public virtual string IdEmpresa { get; set; }
        public virtual ETipoImagen TipoImagen { get; set; }
        public virtual EAccionImagen AccionImagen { get; set; }
        public virtual string Imagen { get; set; }
        public virtual int Order { get; set; }
        public virtual string AccionIdRelacionado { get; set; }
        public virtual ETipoVisibilidad TipoVisibilidad { get; set; }
        /// <summary>
        /// These day flags are bool? rather than the bool used in ConexionKiosko, so each day can
        /// also be null, a third state besides true and false.
        /// </summary>
        public virtual bool? AplicaLunes { get; set; }
        public virtual bool? AplicaMartes { get; set; }
        public virtual bool? AplicaMiercoles { get; set; }
        public virtual bool? AplicaJueves { get; set; }
        public virtual bool? AplicaViernes { get; set; }
        public virtual bool? AplicaSabado { get; set; }
        public virtual bool? AplicaDomingo { get; set; }
        public virtual string LunesInicio { get; set; }
        public virtual string LunesFin { get; set; }
        public virtual string MartesInicio { get; set; }
        public virtual string MartesFin { get; set; }
        public virtual string MiercolesInicio { get; set; }
        public virtual string MiercolesFin { get; set; }
        public virtual string JuevesInicio { get; set; }
        public virtual string JuevesFin { get; set; }
        public virtual string ViernesInicio { get; set; }
        public virtual string ViernesFin { get; set; }
        public virtual string SabadoInicio { get; set; }
        public virtual string SabadoFin { get; set; }
        public virtual string DomingoInicio { get; set; }
        public virtual string DomingoFin { get; set; }
    }

    /// <summary>
    /// Members start at 1, so the default value 0 matches no member, and a new ImagenKiosco holds
    /// that unnamed value until TipoImagen is set.
    /// </summary>
    public enum ETipoImagen
    {
        Salvapantallas = 1,
        Promocional = 2,
        Fondo = 3,
        InicioFoodCourt = 4,
        FondoFoodCourt = 5,
    }

    /// <summary>
    /// This enum also starts at 1, so an AccionImagen that was never set reads as 0.
    /// </summary>
    public enum EAccionImagen
    {
        Ninguna = 1,
        MostrarGrupo = 2,
        MostrarProducto = 3,
    }

    /// <summary>
    /// Because SiempreVisible is 0, a new ImagenKiosco starts out as SiempreVisible.
    /// </summary>
    public enum ETipoVisibilidad
    {
        SiempreVisible = 0,
        NoVisible = 1,
        Personalizado = 2,
    }
}
