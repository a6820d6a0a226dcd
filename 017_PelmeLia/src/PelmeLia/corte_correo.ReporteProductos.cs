/*
 * The products-sold sheet that SendEmailNotificationCloseShift attaches to the shift-closing
 * mail: every product sold on the shift's uncancelled checks with its quantity and amount, most
 * sold first, written as an Excel 97 (.xls) workbook through NPOI. The checks come from
 * tempcheques/tempcheqdet while the shift is open (no cierre) and from cheques/cheqdet once it
 * is closed, as in GenerarPDF.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace PelmeLia
{
    public partial class corte_correo : InterFaceCorteSend
    {
        /// <summary>
        /// Writes the sheet for shift idturno of company idempresa to rutaarchivo, reading the
        /// database named in section encabezado of the INI file rutaini. Returns 1 once the file
        /// is written, 0 when the shift does not exist or on an error (then in getError).
        /// </summary>
        public int GenerarReporteProductos(int idturno, string rutaini, string encabezado, string idempresa, string rutaarchivo)
        {
            try
            {
                DataTable productos = new DataTable();
                using (SqlConnection cn = new SqlConnection(new StringConnectionHandler(encabezado, rutaini).getConnectionString()))
                {
                    cn.Open();
                    SqlCommand cmd = new SqlCommand("SELECT cierre FROM turnos WHERE idempresa=@idempresa AND idturno=@idturno", cn);
                    cmd.Parameters.AddWithValue("@idempresa", idempresa ?? "");
                    cmd.Parameters.AddWithValue("@idturno", idturno);
                    object cierre = cmd.ExecuteScalar();
                    if (cierre == null)
                        return 0;
                    string cheques = cierre == DBNull.Value ? "tempcheques" : "cheques";
                    string cheqdet = cierre == DBNull.Value ? "tempcheqdet" : "cheqdet";
                    cmd.CommandText = "select productos.idproducto,productos.descripcion,sum(" + cheqdet + ".cantidad) as [cantidad],sum(" + cheqdet + ".cantidad*" + cheqdet + ".precio) as [importe] from " + cheqdet
                        + " inner join " + cheques + " on " + cheques + ".folio=" + cheqdet + ".foliodet inner join productos on productos.idproducto=" + cheqdet + ".idproducto"
                        + " where " + cheques + ".idempresa=@idempresa and " + cheques + ".idturno=@idturno and " + cheques + ".cancelado=0"
                        + " group by productos.idproducto,productos.descripcion order by [cantidad] DESC";
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                        da.Fill(productos);
                }

                HSSFWorkbook libro = new HSSFWorkbook();
                ISheet hoja = libro.CreateSheet("Productos vendidos");
                IRow encabezados = hoja.CreateRow(0);
                string[] titulos = { "Clave", "Producto", "Cantidad", "Importe" };
                for (int c = 0; c < titulos.Length; c++)
                    encabezados.CreateCell(c).SetCellValue(titulos[c]);
                for (int r = 0; r < productos.Rows.Count; r++)
                {
                    DataRow dr = productos.Rows[r];
                    IRow fila = hoja.CreateRow(r + 1);
                    fila.CreateCell(0).SetCellValue(dr["idproducto"].ToString());
                    fila.CreateCell(1).SetCellValue(dr["descripcion"].ToString());
                    fila.CreateCell(2).SetCellValue(Convert.ToDouble(dr["cantidad"]));
                    fila.CreateCell(3).SetCellValue(Convert.ToDouble(dr["importe"]));
                }
                using (FileStream fs = new FileStream(rutaarchivo, FileMode.Create))
                    libro.Write(fs);
                return 1;
            }
            catch (Exception ex)
            {
                this.Err = ex.Message;
                if (ex.InnerException != null)
                    this.InnerErr = ex.InnerException.Message;
                return 0;
            }
        }
    }
}
