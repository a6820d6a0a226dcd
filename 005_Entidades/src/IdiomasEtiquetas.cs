/*
 * Stores one translated text for a label id_etiqueta in the language id_idioma, with a numeric
 * tipo and num_idioma.
 */
namespace Entidades
{
    public class IdiomasEtiquetas
    {
        public virtual int id { get; set; }
        public virtual string id_etiqueta { get; set; }
        public virtual int id_idioma { get; set; }
        public virtual int tipo { get; set; }
        public virtual string traduccion { get; set; }
        public virtual int num_idioma { get; set; }
    }
}
