/*
 * Reads, saves and deletes kiosk images. Images are listed for one company or for all, ordered in
 * memory by TipoImagen and then Order. Saving maps an empty Guid id to null first. Deleting
 * removes either one image or, with the parameterless overload, every row of ImagenesKiosco.
 */
using CadConexion;
using Entidades;
using NHibernate;
using System;
using System.Linq;

namespace DominioDatos.LogicaNegocio
{
    public class ImagenKioscoNeg
    {
        public static System.Collections.Generic.IList<Entidades.ImagenKiosco> Obtener(Entidades.ImagenKiosco imagen)
        {
            using (ISession s = NHBD.OpenSession())
            {
                IQueryOver<ImagenKiosco, ImagenKiosco> query = s.QueryOver<ImagenKiosco>();
                if (!string.IsNullOrEmpty(imagen?.IdEmpresa))
                {
                    query = query.Where(x => x.IdEmpresa == imagen.IdEmpresa);
                }
                // For example, images with TipoImagen/Order 1/2, 0/5 and 1/1 come back as 0/5,
                // 1/1, 1/2.
                return query.List()
                    .OrderBy(x => x.TipoImagen)
                    .ThenBy(x => x.Order)
                    .ToList();
            }
        }

        public static bool Guardar(Entidades.ImagenKiosco imagen)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    // With a null id SaveOrUpdate normally inserts a new row; any other id updates
                    // the existing one.
                    if (imagen.IdImagen == Guid.Empty)
                    {
                        imagen.IdImagen = null;
                    };
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        s.SaveOrUpdate(imagen);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar la imagen : " + ex.Message);
            }
        }

        public static bool Eliminar(ImagenKiosco imagen)
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        s.Delete(imagen);
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al guardar la imagen : " + ex.Message);
            }
        }

        public static bool Eliminar()
        {
            try
            {
                using (ISession s = NHBD.OpenSession())
                {
                    using (ITransaction tx = s.BeginTransaction())
                    {
                        // Plain SQL with no WHERE clause deletes the images of every company, not
                        // only those of one IdEmpresa, and bypasses the session cache.
                        s.CreateSQLQuery("delete from ImagenesKiosco").ExecuteUpdate();
                        tx.Commit();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al eliminar la imagen : " + ex.Message);
            }
        }
    }
}
