/*
 * Holds a menu product's description, detail text, calories, group id, image and visibility flags,
 * with MVC validation on the detail text and the calories.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace Entidades
{
    public class Producto
    {
        public virtual string idproducto { get; set; }
        public virtual string descripcion { get; set; }

        [Display(Name = "Reseña del producto")]
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        [StringLength(300, ErrorMessage = " El campo {0} admite hasta 300 caracteres")]
        public virtual string descripcion_detalle { get; set; }

        /// <summary>
        /// The long literal binds to the Range(double, double) overload, so calorias is checked
        /// against both bounds as double values.
        /// </summary>
        [Display(Name = "Calorías")]
        [Range(0, 999999999999999999)]
        public virtual decimal calorias { get; set; }

        public virtual string idgrupo { get; set; }
        public virtual string imagen_menu { get; set; }
        public virtual bool visible_menu { get; set; }

        public virtual bool capturar_pendientes { get; set; }

        public virtual byte[] imagenmenuelectronico { get; set; }
    }
}
