/*
 * Carries a company's name, its menu logo and cover image references, and the slogan and trade
 * name, with MVC labels and length checks on those two texts.
 */
using System.ComponentModel.DataAnnotations;

namespace Entidades
{
    public class Empresa
    {
        public virtual string idempresa { get; set; }
        public virtual string nombre { get; set; }
        public virtual string imagen_logo_menu { get; set; }
        public virtual string imagen_portada_menu { get; set; }
        public virtual string reportes_grafica_kpi { get; set; }
        /// <summary>
        /// An empty entry stays an empty string on binding rather than null, and {0} becomes the
        /// display name, so more than 300 characters yields " El campo Eslogan admite hasta 300
        /// caracteres".
        /// </summary>
        [Display(Name = "Eslogan")]
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        [StringLength(300, ErrorMessage = " El campo {0} admite hasta 300 caracteres")]
        public virtual string eslogan { get; set; }
        [Display(Name = "Nombre comercial")]
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        [StringLength(300, ErrorMessage = " El campo {0} admite hasta 300 caracteres")]
        public virtual string nombre_menu { get; set; }
        public virtual string a86ed5f9d02ec5b3 { get; set; }
    }
}
