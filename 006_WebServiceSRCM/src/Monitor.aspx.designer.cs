namespace WebServiceSRCM
{
    public partial class Monitor
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::C1.Web.Wijmo.Controls.C1GridView.C1GridView C1GridView1;
    }
}
