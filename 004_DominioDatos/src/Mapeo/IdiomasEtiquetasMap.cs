/*
 * Maps translated labels to idiomas_etiquetas; each row pairs a label id and a language id with
 * its translation.
 */
using Entidades;
using FluentNHibernate.Mapping;

namespace DominioDatos.Mapeo
{
    public class IdiomasEtiquetasMap : ClassMap<IdiomasEtiquetas>
    {
        public IdiomasEtiquetasMap()
        {
            Table("idiomas_etiquetas");

            // Identity means SQL Server assigns the id on insert.
            Id(x => x.id).GeneratedBy.Identity();
            Map(x => x.id_etiqueta);
            Map(x => x.id_idioma);
            Map(x => x.tipo);
            Map(x => x.traduccion);
            Map(x => x.num_idioma);
        }
    }
}
