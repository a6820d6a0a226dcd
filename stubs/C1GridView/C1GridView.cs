// Stand-in for the ComponentOne grid C1GridView (a WebForms control that can't be had here):
// an ASP.NET GridView that raises its events with the C1 event-args types the pages' handlers take.
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace C1.Web.Wijmo.Controls.C1GridView
{
    public delegate void C1GridViewCommandEventHandler(object sender, C1GridViewCommandEventArgs e);

    public class C1GridViewCommandEventArgs : CommandEventArgs
    {
        public C1GridViewCommandEventArgs(CommandEventArgs e) : base(e) { }
    }

    public class C1GridViewColumnMoveEventArgs : CancelEventArgs { }

    public class C1GridViewPageEventArgs : CancelEventArgs
    {
        public C1GridViewPageEventArgs(int newPageIndex) { NewPageIndex = newPageIndex; }
        public int NewPageIndex { get; set; }
    }

    public class C1GridViewUpdatedEventArgs : EventArgs { }

    public class C1GridViewEditEventArgs : CancelEventArgs
    {
        public C1GridViewEditEventArgs(int newEditIndex) { NewEditIndex = newEditIndex; }
        public int NewEditIndex { get; set; }
    }

    public class C1GridViewFilterEventArgs : CancelEventArgs { }

    public class C1GridViewSortEventArgs : CancelEventArgs
    {
        public C1GridViewSortEventArgs(string sortExpression) { SortExpression = sortExpression; }
        public string SortExpression { get; set; }
    }

    public class C1GridView : GridView
    {
        public new event C1GridViewCommandEventHandler RowCommand;
        public event EventHandler<C1GridViewColumnMoveEventArgs> ColumnMoving;
        public new event EventHandler<C1GridViewPageEventArgs> PageIndexChanging;
        public new event EventHandler<C1GridViewUpdatedEventArgs> RowUpdated;
        public new event EventHandler<C1GridViewEditEventArgs> RowEditing;
        public event EventHandler<C1GridViewFilterEventArgs> Filtering;
        public event EventHandler Filtered;
        public new event EventHandler<C1GridViewSortEventArgs> Sorting;

        protected override void OnRowCommand(GridViewCommandEventArgs e)
        {
            base.OnRowCommand(e);
            RowCommand?.Invoke(this, new C1GridViewCommandEventArgs(e));
        }

        protected override void OnPageIndexChanging(GridViewPageEventArgs e)
        {
            var args = new C1GridViewPageEventArgs(e.NewPageIndex);
            PageIndexChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
            if (!e.Cancel) PageIndex = args.NewPageIndex;
        }

        protected override void OnRowEditing(GridViewEditEventArgs e)
        {
            var args = new C1GridViewEditEventArgs(e.NewEditIndex);
            RowEditing?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnRowUpdated(GridViewUpdatedEventArgs e)
        {
            RowUpdated?.Invoke(this, new C1GridViewUpdatedEventArgs());
        }

        protected override void OnSorting(GridViewSortEventArgs e)
        {
            var args = new C1GridViewSortEventArgs(e.SortExpression);
            Sorting?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }
    }
}
