/*
 * Menu group record whose text fields MVC renders as hidden inputs, alongside raw image bytes.
 */
using System.Web;
using System.Web.Mvc;


namespace Entidades
{
    public class Grupo
    {
        [HiddenInput]
        public virtual string idgrupo { get; set; }

        [HiddenInput]
        public virtual string descripcion { get; set; }

        [HiddenInput]
        public virtual string clave_descripcion { get; set; }

        [HiddenInput]
        public virtual string imagen_menu { get; set; }

        public virtual byte[] imagenmenuelectronico { get; set; }
    }
}
