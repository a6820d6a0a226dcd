// Stand-in for AjaxControlToolkit.CalendarExtender (a client-side date picker that can't be had here):
// it keeps the selected date and writes it into its target TextBox, so the page reads the date back from it.
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string Format { get; set; } = "d";

        public DateTime? SelectedDate
        {
            get { return (DateTime?)ViewState["SelectedDate"]; }
            set { ViewState["SelectedDate"] = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            var target = NamingContainer.FindControl(TargetControlID) as TextBox;
            if (target != null && SelectedDate.HasValue)
                target.Text = SelectedDate.Value.ToString(Format, CultureInfo.CurrentCulture);
        }
    }
}
