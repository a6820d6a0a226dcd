/*
 * Reads and saves menu products and sets their visibility per group. Obtener has two modes. The
 * light mode returns only id and visibility for one group. The full mode filters, projects
 * selected columns and then normalizes each product's image into imagen_menu text. How the image
 * is normalized depends on the BO_DESKTOP setting of application 1, read through AppSettingsNeg,
 * and two private getImage overloads turn bytes or stored strings into the form callers receive.
 */
using Entidades;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DominioDatos.LogicaNegocio
{
    public class ProductoNeg
    {
        /// <summary>
        /// producto must not be null in either mode. When ConsultaVisible is true, filtro and
        /// idproducto are ignored.
        /// </summary>
        public static List<Producto> Obtener(Producto producto, bool ConsultaVisible = false, string filtro = null)
        {
            IQueryable<Producto> query;

            using (ISession s = NHBD.OpenSession())
            {
                query = s.Query<Producto>();
                if (ConsultaVisible)
                {
                    // Only idproducto and visible_menu are filled; every other property of the
                    // returned products keeps its default value.
                    return (from p in s.Query<Producto>()
                            where p.idgrupo == producto.idgrupo
                            select new Producto
                            {
                                idproducto = p.idproducto,
                                visible_menu = p.visible_menu
                            }).ToList();
                }
                else
                {
                    // Starting from an always-true predicate lets each optional condition be ANDed
                    // on. With no group and no filter, every product matches.
                    var predicate = PredicateBuilder.True<Producto>();

                    if (!string.IsNullOrEmpty(producto.idgrupo))
                        predicate = predicate.And(x => x.idgrupo == producto.idgrupo);

                    // The columns and filtro are both upper-cased before Contains.
                    if (!string.IsNullOrEmpty(filtro))
                        predicate = predicate.And(x => x.idproducto.ToUpper().Contains(filtro.ToUpper()) || x.descripcion.ToUpper().Contains(filtro.ToUpper()));

                    query = query.Where(predicate);

                    // Projecting into new Producto objects fetches only these columns. Properties
                    // left out of this list stay at their defaults in the results.
                    query = query.Select(x => new Producto
                    {
                        calorias = x.calorias,
                        capturar_pendientes = x.capturar_pendientes,
                        descripcion = x.descripcion,
                        descripcion_detalle = x.descripcion_detalle,
                        idgrupo = x.idgrupo,
                        idproducto = x.idproducto,
                        imagen_menu = x.imagen_menu,
                        visible_menu = x.visible_menu,
                        imagenmenuelectronico = x.imagenmenuelectronico
                    });
                    List<Producto> productos = null;
                    // A non-empty idproducto narrows the result to products with that id.
                    if (!string.IsNullOrEmpty(producto.idproducto))
                    {
                        productos = query.Where(x => x.idproducto == producto.idproducto).ToList();
                    }
                    else
                    {
                        productos = query.ToList();
                    }
                    // Read once per call. If the setting is absent, the bytes branch below always
                    // goes through getImage.
                    var toAppKiosko = AppSettingsNeg.Obtener(1).FirstOrDefault(x => x.Field.ToUpper().Equals("BO_DESKTOP"));
                    foreach (var p in productos)
                    {
                        // Stored bytes are used only when imagen_menu is null or empty. An
                        // existing non-blank imagen_menu takes the else branch and passes through
                        // the string getImage, which may unwrap one Base64 layer.
                        if (p.imagenmenuelectronico != null && (p.imagen_menu == null || p.imagen_menu == ""))
                        {
                            // With BO_DESKTOP set to TRUE in any case, the bytes are only read as
                            // text in the default code page. Otherwise getImage may Base64-encode
                            // them, and an empty array gives an empty string either way.
                            p.imagen_menu = toAppKiosko != null && toAppKiosko.Value.ToUpper().Equals("TRUE") ?
                            System.Text.Encoding.Default.GetString(p.imagenmenuelectronico) :
                            getImage(p.imagenmenuelectronico);
                        }
                        else if (!string.IsNullOrWhiteSpace(p.imagen_menu))
                            p.imagen_menu = getImage(p.imagen_menu);
                    }

                    // The products are sorted by descripcion in memory after their images are set.
                    return productos.OrderBy(x => x.descripcion).ToList();
                }
            }
        }
        public static List<string> ObtenerIdGrupos()
        {
            using (ISession s = NHBD.OpenSession())
            {
                // Distinct group ids across all products, with no blocked or visibility filter;
                // the order is whatever the database returns.
                return s.Query<Producto>()
                    .Select(x => x.idgrupo)
                    .Distinct()
                    .ToList();
            }
        }

        public static bool Guardar(Producto producto)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        s.SaveOrUpdate(producto);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar producto : " + ex.Message);
            }
        }
        public static bool Actualizar(bool visible, string idgrupo)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        // HQL bulk update: the text of visible is placed into the statement. A
                        // null idgrupo is sent as an empty string, so it matches only products
                        // whose idgrupo is empty.
                        s.CreateQuery("UPDATE Producto SET visible_menu = " + visible + " WHERE idgrupo= :idgrupo")
                            .SetString("idgrupo", idgrupo ?? "")
                            .ExecuteUpdate();
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar producto : " + ex.Message);
            }
        }

        private static string getImage(byte[] imagenMenuElectronico)
        {
            // The same test as in GrupoNeg, with four prefixes. Text starting with any of them
            // is returned as is; anything else is Base64-encoded, so bytes 1, 2, 3 give AQID.
            string strImageBase64 = System.Text.Encoding.Default.GetString(imagenMenuElectronico);
            string rutaJpg = "/9j/";
            string rutaPng = "iVBOR";
            string rutaBmp = "Qk";
            string rutaGIF = "R0l";
            if (strImageBase64.StartsWith(rutaJpg) || strImageBase64.StartsWith(rutaPng) || strImageBase64.StartsWith(rutaBmp) || strImageBase64.StartsWith(rutaGIF))
            {
                return strImageBase64;
            }
            else
            {
                return Convert.ToBase64String(imagenMenuElectronico);
            }

        }
        private static string getImage(string strimagen)
        {
            string rutaJpg = "/9j/";
            string rutaPng = "iVBOR";
            string rutaBmp = "Qk";
            string rutaGIF = "R0l";

            // Text without one of the prefixes is treated as Base64, decoded and read back as text
            // in the default code page, so SGVsbG8= becomes Hello. Text that is not valid Base64
            // throws a FormatException, which Obtener does not catch.
            if (strimagen.StartsWith(rutaJpg) || strimagen.StartsWith(rutaPng) || strimagen.StartsWith(rutaBmp) || strimagen.StartsWith(rutaGIF))
            {
                return strimagen;
            }
            else
            {
                return System.Text.Encoding.Default.GetString(Convert.FromBase64String(strimagen));
            }
        }
    }
}
