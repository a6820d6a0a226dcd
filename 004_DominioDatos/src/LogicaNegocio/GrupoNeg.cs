/*
 * Lists menu groups with raw SQL and saves them through NHibernate. Only groups that own at least
 * one product whose detail row has bloqueado = 0 are listed, optionally narrowed by group id and
 * by a text filter. After the query, a group that has bytes in imagenmenuelectronico but no
 * imagen_menu gets imagen_menu filled from those bytes, so callers read a single image field.
 */
using System.Linq;
using Entidades;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using CadConexion;
using NHibernate.Criterion;
using NHibernate.Transform;
using System.Text;

namespace DominioDatos.LogicaNegocio
{
    public class GrupoNeg
    {
        public static List<Grupo> Obtener(Grupo grupo, string filtro = null)
        {
            List<Grupo> grupos;

            using (ISession s = NHBD.OpenSession())
            {
                // The column aliases must match Grupo property names, because AliasToBean maps by
                // name. clave_descripcion joins id and description, so 'B01' and 'Bebidas' give
                // 'B01 - Bebidas'. The WHERE on pd.bloqueado leaves out products that have no
                // detail row.
                string query = @"SELECT idgrupo, descripcion, (idgrupo +' - '+ descripcion) as clave_descripcion,imagen_menu,imagenmenuelectronico FROM grupos 
                            WHERE idgrupo in (SELECT DISTINCT idgrupo FROM productos p left join productosdetalle 
                            pd on p.idproducto = pd.idproducto  WHERE   pd.bloqueado = 0) ";
                // grupo must not be null; an empty id skips this condition.
                if (!string.IsNullOrEmpty(grupo.idgrupo))
                {
                    query += " AND idgrupo = :idgrupo";
                }
                if (!string.IsNullOrEmpty(filtro))
                {
                    query += " AND (idgrupo like :filtro OR descripcion like :filtro)";
                }
                ISQLQuery consulta = s.CreateSQLQuery(query);
                if (!string.IsNullOrEmpty(grupo.idgrupo))
                {
                    consulta.SetString("idgrupo", grupo.idgrupo);
                }
                if (!string.IsNullOrEmpty(filtro))
                {
                    // The one :filtro parameter serves both LIKE tests, wrapped in % so it matches
                    // anywhere in the id or the description.
                    consulta.SetString("filtro", "%" + filtro + "%");
                }
                grupos = consulta.SetResultTransformer(Transformers.AliasToBean<Grupo>()).List<Grupo>().ToList();
                if(grupos != null && grupos.Any()) {
                	grupos = grupos.OrderBy(x=>x.descripcion).ToList();
                	
                	foreach(var g in grupos) {
                		if(g.imagenmenuelectronico != null && g.imagenmenuelectronico.Length>0) {
                			if(g.imagen_menu == null || g.imagen_menu.Equals("")) {
                				g.imagen_menu = getImage(g.imagenmenuelectronico);
                			}
                		}
                	}
                }
                
                return grupos;
            }
        }
        public static bool Guardar(Grupo grupo)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        s.SaveOrUpdate(grupo);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar grupo : " + ex.Message);
            }
        }
        private static string getImage(byte[] imagenMenuElectronico) {
            // The bytes are read as text in the system's default code page. Text that starts with
            // one of the prefixes (Base64 of a JPEG, PNG, BMP or GIF) is returned as is; otherwise
            // the raw bytes are Base64-encoded, so bytes 1, 2, 3 become AQID.
            string strImageBase64 = System.Text.Encoding.Default.GetString(imagenMenuElectronico);
            string rutaJpg = "/9j/";
            string rutaPng = "iVBOR";
            string rutaBmp = "Qk";
            string rutaGIF = "R0l";
            if(strImageBase64.StartsWith(rutaJpg) || strImageBase64.StartsWith(rutaPng) || strImageBase64.StartsWith(rutaBmp) || strImageBase64.StartsWith(rutaGIF)) {
                return strImageBase64;
            } else {
            	return Convert.ToBase64String(imagenMenuElectronico);
            }
        }
    }
}
