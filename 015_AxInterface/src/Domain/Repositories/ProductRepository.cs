/*
 * Writes batches of downloaded products into the two databases through a shared SqlDbContext, the
 * way CustomerRepository writes clients. SaveNSHoteles keeps each product as a hotel service
 * (servicios) and SaveSoftRestaurant as a restaurant product (productos, productosdetalle). Both
 * keep the AxClaves row of Tipo 2 that links the AX item code to the local id, with the product's
 * tax group, which the sale queries join on. Each save runs in one transaction for the whole batch
 * and returns how many products it processed.
 */
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Models;
using AxInterface.Utilities;
using System.Collections.Generic;
using System.Data.Common;

namespace AxInterface.Domain.Repositories
{
    public class ProductRepository : IProductRepository
    {
        private readonly SqlDbContext _dbContext;

        public ProductRepository(SqlDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public int SaveNSHoteles(IEnumerable<ProductModel> products)
        {
            return Save(products,
                "SELECT idservicio FROM servicios WHERE idservicio=@Codigo",
                new[] { "INSERT INTO servicios(idservicio, descripcion, unidad, clavearticulo) VALUES(@Codigo, @Nombre, @Unidad, @Codigo)" },
                new[] { "UPDATE servicios SET descripcion=@Nombre, unidad=@Unidad WHERE idservicio=@Codigo" });
        }

        public int SaveSoftRestaurant(IEnumerable<ProductModel> products)
        {
            return Save(products,
                "SELECT idproducto FROM productos WHERE idproducto=@Codigo",
                new[] { "INSERT INTO productos(idproducto, descripcion) VALUES(@Codigo, @Nombre)",
                    "INSERT INTO productosdetalle(idproducto, idunidad) VALUES(@Codigo, @Unidad)" },
                new[] { "UPDATE productos SET descripcion=@Nombre WHERE idproducto=@Codigo",
                    "UPDATE productosdetalle SET idunidad=@Unidad WHERE idproducto=@Codigo" });
        }

        /// <summary>
        /// The AX item code serves as the local id, as the client account does for customers. A
        /// product already present is updated, otherwise inserted; its AxClaves row likewise.
        /// </summary>
        private int Save(IEnumerable<ProductModel> products, string exists, string[] inserts, string[] updates)
        {
            int savedRows = 0;
            using (DbTransaction transaction = _dbContext.CreateTransaction())
            {
                foreach (var product in products)
                {
                    Parameter[] parameters = {
                        Parameter.Set("Codigo", product.codigo),
                        Parameter.Set("Nombre", product.nombre.ToUpper().Truncate(100)),
                        Parameter.Set("Unidad", product.unidad),
                        Parameter.Set("GrupoImpuestos", product.grupoImpuesto)
                    };

                    string id = _dbContext.GetScalar<string>(exists, parameters);
                    foreach (string sql in string.IsNullOrEmpty(id) ? inserts : updates)
                        _dbContext.ExcecuteQuery(sql, parameters);

                    if (_dbContext.GetScalar<int>("SELECT COUNT(*) FROM AxClaves WHERE NsId=@Codigo AND Tipo=2", parameters) > 0)
                        _dbContext.ExcecuteQuery("UPDATE AxClaves SET AxId=@Codigo, GrupoImpuestos=@GrupoImpuestos WHERE NsId=@Codigo AND Tipo=2", parameters);
                    else
                        _dbContext.ExcecuteQuery("INSERT INTO AxClaves(AxId, NsId, Tipo, GrupoImpuestos) VALUES(@Codigo, @Codigo, 2, @GrupoImpuestos)", parameters);

                    savedRows++;
                }
                transaction.Commit();
            }
            return savedRows;
        }
    }
}
