namespace WebServiceSRCM
{
    public partial class MonitorDetalles
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

        protected global::System.Web.UI.WebControls.TextBox TextBox1;

        protected global::AjaxControlToolkit.CalendarExtender TextBox1_CalendarExtender;

        protected global::System.Web.UI.WebControls.Button btnFiltrar;

        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList1;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;

        protected global::C1.Web.Wijmo.Controls.C1GridView.C1GridView C1GridView1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;
    }
}
