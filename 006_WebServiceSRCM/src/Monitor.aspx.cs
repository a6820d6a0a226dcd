/*
 * Lists monitored tablets in a grid and sends a clicked row to the detail page. Every request
 * builds a fresh TabletsManager in Page_Load. The list is reloaded with getData only when
 * validaExisteConfiguracion reports a configuration, so it is rebuilt before any postback event
 * handler runs. C1GridView1_RowCommand depends on that list, mapping the clicked row index to
 * id_tablet and redirecting with it. The remaining grid and button handlers have empty bodies.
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
    public partial class Monitor : System.Web.UI.Page
    {
        /// <summary>
        /// Page fields do not survive between requests, so this is recreated in every Page_Load.
        /// </summary>
        private TabletsManager manager;
        /// <summary>
        /// Filled only by inicializaDatosGrid; it stays null on requests where no configuration
        /// exists.
        /// </summary>
        private List<Areas.ApiMonitor.Models.Tablet> listaDispositivos;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.manager = new TabletsManager();

            // Without a configuration the grid is left unbound and listaDispositivos stays null.
            if(this.manager.validaExisteConfiguracion())
            {
                inicializaDatosGrid();
            }
        }

        public void inicializaDatosGrid()
        {
            this.listaDispositivos = manager.getData();
            this.C1GridView1.DataSource = listaDispositivos;
            this.C1GridView1.DataBind();
        }


        protected void Button1_Click(object sender, EventArgs e)
        {

           
        }
       
        protected void Click_GridView2(object sender, C1.Web.Wijmo.Controls.C1GridView.C1GridViewCommandEventHandler e)
        {
           
        }

        protected void C1GridView1_ColumnMoving(object sender, C1.Web.Wijmo.Controls.C1GridView.C1GridViewColumnMoveEventArgs e)
        {

        }

        protected void C1GridView1_RowCommand(object sender, C1.Web.Wijmo.Controls.C1GridView.C1GridViewCommandEventArgs e)
        {
            // CommandArgument carries the row index, used directly as a position in
            // listaDispositivos; argument "2" picks the third tablet of the list loaded in this
            // request.
            int index = Convert.ToInt32(e.CommandArgument);
            int iddispositivo = this.listaDispositivos[index].id_tablet;

            // The id travels as the iddispositivo query parameter, which MonitorDetalles reads in
            // its Page_Load.
            Response.Redirect("~/MonitorDetalles.aspx?iddispositivo=" + iddispositivo);

        }

        protected void C1GridView1_PageIndexChanged(object sender, EventArgs e)
        {
        }

        protected void C1GridView1_PageIndexChanging(object sender, C1.Web.Wijmo.Controls.C1GridView.C1GridViewPageEventArgs e)
        {
         
        }

        protected void C1GridView1_RowUpdated(object sender, C1.Web.Wijmo.Controls.C1GridView.C1GridViewUpdatedEventArgs e)
        {
        
        }

        protected void C1GridView1_RowEditing(object sender, C1.Web.Wijmo.Controls.C1GridView.C1GridViewEditEventArgs e)
        {

        }

        protected void C1GridView1_Filtering(object sender, C1.Web.Wijmo.Controls.C1GridView.C1GridViewFilterEventArgs e)
        {
          
        }

        protected void C1GridView1_Filtered(object sender, EventArgs e)
        {
          
        }

        protected void C1GridView1_Sorting(object sender, C1.Web.Wijmo.Controls.C1GridView.C1GridViewSortEventArgs e)
        {
         
        }

        protected void C1GridView1_Sorted(object sender, EventArgs e)
        {
          
        }

        protected void Image1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

        }
    }
}
