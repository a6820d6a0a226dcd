/*
 * Shows the movements of one device for a chosen day and movement type. On first load it reads
 * iddispositivo from the query string, fills the device drop-down from getDispositivos, preselects
 * the matching entry and sets the calendar to today. If a configuration exists, it also loads the
 * grid. On postbacks only btnFiltrar_Click reloads the grid, through cargaDatosGrid, which takes
 * device, filter and date from the controls. The other handlers either return to Monitor.aspx or
 * do nothing.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using C1.Web.Wijmo.Controls.C1GridView;
using System.Web.UI.WebControls;

using WebServiceSRCM.Areas.ApiMonitor.Models; //importaciones para el monitor
using System.Net.Http; //importaciones para el monitor
using System.Net.Http.Formatting; //importaciones para el monitor


namespace WebServiceSRCM
{
    public partial class MonitorDetalles : System.Web.UI.Page
    {
        /// <summary>
        /// Overwritten in Page_Load and again in cargaDatosGrid, where -1 means the drop-down value
        /// was not a number.
        /// </summary>
        private int iddispositivo = -1;

        private bool existeConfiguracion;

        private DateTime fechaseleccionada;

        private TabletsManager manager;

        protected void Page_Load(object sender, EventArgs e)
        {
            string idrecibido = Request.QueryString["iddispositivo"];

            // A missing or empty parameter falls back to device 1.
            this.iddispositivo = String.IsNullOrEmpty(idrecibido) ? 1 : Convert.ToInt32(idrecibido);
            this.manager = new TabletsManager();

            if (!IsPostBack)
            {

                this.fechaseleccionada = DateTime.Today;
                TextBox1_CalendarExtender.SelectedDate = this.fechaseleccionada;

                List<String> listDispositivos = this.manager.getDispositivos();
                this.DropDownList1.DataSource = listDispositivos;

                // Compares against the raw query text, so a missing parameter (null) matches
                // nothing and selects position 0.
                int posicionseleccionada = getPosicionseleccionadaLis(listDispositivos, idrecibido);
                this.DropDownList1.SelectedIndex = posicionseleccionada;

                this.DropDownList1.DataBind();
                
                
            }
            

            // Checked on every request, but it only triggers a grid load on the first one.
            this.existeConfiguracion = manager.validaExisteConfiguracion();

            if (this.existeConfiguracion && !IsPostBack)
            {  
                cargaDatosGrid();
            }

        }

        /// <summary>
        /// Returns the index of the first item whose text equals idseleccionado, otherwise 0. For
        /// example, ["3","7","9"] with "7" gives 1 and with "8" gives 0, and "07" never matches
        /// "7".
        /// </summary>
        private int getPosicionseleccionadaLis(List<String> list, string idseleccionado)
        {
            int indice = 0;
            foreach (string item in list)
            {
                if (item.Equals(idseleccionado))
                {
                    return indice;
                }

                indice ++;
            }

            return 0;
        }

       

        private void cargaDatosGrid()
        {
            int idseleccionado;
            // A non-numeric SelectedValue yields -1, and the grid is then left unchanged.
            this.iddispositivo = int.TryParse(this.DropDownList1.SelectedValue, out idseleccionado) ? idseleccionado : -1;

            if (this.iddispositivo >= 0)
            {
                // The selected radio item's value must be an integer string; it is passed on as
                // the movement-type filter.
                int filtrotipomovimiento = Convert.ToInt32(this.RadioButtonList1.SelectedItem.Value);

                // The field does not persist between requests, so the date restarts at today. Only
                // parseable text box input on a postback replaces it.
                this.fechaseleccionada = DateTime.Today;

                if (IsPostBack)
                {
                    if (!string.IsNullOrEmpty(this.TextBox1.Text))
                    {
                        DateTime fechaescrita;
                        if (DateTime.TryParse(TextBox1.Text, out fechaescrita))
                        {
                            fechaseleccionada = fechaescrita;
                        }
                    }

                    // Writes back the date actually used, so unparsable input shows up as today.
                    this.TextBox1_CalendarExtender.SelectedDate = this.fechaseleccionada;
                }

                this.C1GridView1.DataSource = this.manager.getDataDetalles(iddispositivo, this.fechaseleccionada, filtrotipomovimiento);
                this.C1GridView1.DataBind();
            }
        }

        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {
        }

        protected void btnFiltrar_Click(object sender, EventArgs e)
        {
            cargaDatosGrid();
        }

        protected void btnRegresar_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Monitor.aspx");
        }

        protected void DropDownList1_TextChanged(object sender, EventArgs e)
        {
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Monitor.aspx");
        }

        protected void Image1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect("~/Monitor.aspx");
        }
    }
}
