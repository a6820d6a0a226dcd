/*
 * Report items of the Telerik Reporting stand-in (see Report.cs): sections, text boxes, panels,
 * pictures, barcodes, tables and lists, with their bindings and conditional formatting. They only
 * hold the design; Layout.cs evaluates and places them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public abstract class ReportItemBase
    {
        private readonly ReportItemCollection items;

        protected ReportItemBase()
        {
            items = new ReportItemCollection(this);
            Style = new Style();
            Bindings = new List<Binding>();
            ConditionalFormatting = new List<FormattingRule>();
        }

        public string Name { get; set; }

        public ReportItemBase Parent { get; internal set; }

        public ReportItemCollection Items
        {
            get { return items; }
        }

        public Style Style { get; private set; }

        public string StyleName { get; set; }

        public List<Binding> Bindings { get; private set; }

        public List<FormattingRule> ConditionalFormatting { get; private set; }

        /// <summary>The same setting as Style.Visible.</summary>
        public bool Visible
        {
            get { return Style.Visible ?? true; }
            set { Style.Visible = value; }
        }
    }

    public class ReportItemCollection : Collection<ReportItemBase>
    {
        private readonly ReportItemBase owner;

        internal ReportItemCollection(ReportItemBase owner)
        {
            this.owner = owner;
        }

        public void AddRange(ReportItemBase[] items)
        {
            foreach (ReportItemBase item in items)
                Add(item);
        }

        protected override void InsertItem(int index, ReportItemBase item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    [Flags]
    public enum AnchoringStyles
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8
    }

    /// <summary>An item placed by Location and Size inside its section or panel.</summary>
    public class ReportItem : ReportItemBase
    {
        public PointU Location { get; set; }

        public SizeU Size { get; set; }

        public Unit Top
        {
            get { return Location.Y; }
            set { Location = new PointU(Location.X, value); }
        }

        public Unit Left
        {
            get { return Location.X; }
            set { Location = new PointU(value, Location.Y); }
        }

        public Unit Width
        {
            get { return Size.Width; }
            set { Size = new SizeU(value, Size.Height); }
        }

        public Unit Height
        {
            get { return Size.Height; }
            set { Size = new SizeU(Size.Width, value); }
        }

        public AnchoringStyles Anchoring { get; set; }

        public bool CanShrink { get; set; }

        public bool KeepTogether { get; set; }
    }

    public abstract class TextItemBase : ReportItem
    {
        protected TextItemBase()
        {
            CanGrow = true;
        }

        /// <summary>Literal text, an expression ("= ..."), or text with embedded {expressions}.</summary>
        public string Value { get; set; }

        /// <summary>A composite format such as "{0:C2}" applied to the value.</summary>
        public string Format { get; set; }

        public bool CanGrow { get; set; }

        public bool Multiline { get; set; }

        /// <summary>Rotation in degrees, counter-clockwise.</summary>
        public double Angle { get; set; }
    }

    public class TextBox : TextItemBase
    {
    }

    /// <summary>Text with simple HTML markup; the stand-in shows the text without the markup.</summary>
    public class HtmlTextBox : TextItemBase
    {
    }

    public class PictureBox : ReportItem
    {
        /// <summary>A System.Drawing.Image, image bytes, or a file path.</summary>
        public object Value { get; set; }

        public ImageSizeMode Sizing { get; set; }

        public string MimeType { get; set; }
    }

    public class Barcode : ReportItem
    {
        public string Value { get; set; }

        public Barcodes.Encoder Encoder { get; set; }

        public bool Stretch { get; set; }
    }

    public class Panel : ReportItem
    {
    }

    public abstract class ReportSectionBase : ReportItemBase
    {
        public Unit Height { get; set; }

        public bool CanShrink { get; set; }
    }

    public class DetailSection : ReportSectionBase
    {
    }

    public class PageHeaderSection : ReportSectionBase
    {
    }

    public class PageFooterSection : ReportSectionBase
    {
    }

    /// <summary>
    /// A table: the column groups' items are the header cells, and the body rows repeat once per
    /// item of the data source (the detail row group).
    /// </summary>
    public class Table : ReportItem
    {
        public Table()
        {
            Body = new TableBody();
            ColumnGroups = new List<TableGroup>();
            RowGroups = new List<TableGroup>();
        }

        public object DataSource { get; set; }

        public TableBody Body { get; private set; }

        public List<TableGroup> ColumnGroups { get; private set; }

        public List<TableGroup> RowGroups { get; private set; }

        public bool ColumnHeadersPrintOnEveryPage { get; set; }
    }

    /// <summary>A one-column table whose cell is usually a panel.</summary>
    public class List : Table
    {
    }

    public class TableBody
    {
        internal readonly Dictionary<long, TableCell> cells = new Dictionary<long, TableCell>();

        public TableBody()
        {
            Columns = new List<TableBodyColumn>();
            Rows = new List<TableBodyRow>();
        }

        public List<TableBodyColumn> Columns { get; private set; }

        public List<TableBodyRow> Rows { get; private set; }

        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item)
        {
            SetCellContent(rowIndex, columnIndex, item, 1, 1);
        }

        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item, int rowSpan, int columnSpan)
        {
            cells[((long)rowIndex << 32) | (uint)columnIndex] = new TableCell(rowIndex, columnIndex, item, rowSpan, columnSpan);
        }

        internal IEnumerable<TableCell> Cells
        {
            get { return cells.Values; }
        }
    }

    internal class TableCell
    {
        internal TableCell(int row, int column, ReportItem item, int rowSpan, int columnSpan)
        {
            Row = row;
            Column = column;
            Item = item;
            RowSpan = Math.Max(1, rowSpan);
            ColumnSpan = Math.Max(1, columnSpan);
        }

        internal int Row, Column, RowSpan, ColumnSpan;
        internal ReportItem Item;
    }

    public class TableBodyColumn
    {
        public TableBodyColumn(Unit width)
        {
            Width = width;
        }

        public Unit Width { get; set; }
    }

    public class TableBodyRow
    {
        public TableBodyRow(Unit height)
        {
            Height = height;
        }

        public Unit Height { get; set; }
    }

    public class TableGroup
    {
        public TableGroup()
        {
            ChildGroups = new List<TableGroup>();
            Groupings = new List<Grouping>();
        }

        public string Name { get; set; }

        /// <summary>For a column group, its header cell.</summary>
        public ReportItem ReportItem { get; set; }

        public List<TableGroup> ChildGroups { get; private set; }

        public List<Grouping> Groupings { get; private set; }
    }

    /// <summary>A grouping expression; null groups by nothing (a detail group).</summary>
    public class Grouping
    {
        public Grouping(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; set; }
    }

    /// <summary>Sets an item's property (Visible, DataSource, Height...) from an expression.</summary>
    public class Binding
    {
        public Binding(string propertyPath, string expression)
        {
            PropertyPath = propertyPath;
            Expression = expression;
        }

        public string PropertyPath { get; set; }

        public string Expression { get; set; }
    }

    /// <summary>
    /// Only the six comparison operators exist here, while Telerik Reporting's FilterOperator also
    /// has others such as Like, In and TopN.
    /// </summary>
    public enum FilterOperator
    {
        Equal,
        NotEqual,
        GreaterThan,
        GreaterOrEqual,
        LessThan,
        LessOrEqual
    }

    public class Filter
    {
        public Filter(string expression, FilterOperator op, string value)
        {
            Expression = expression;
            Operator = op;
            Value = value;
        }

        public string Expression { get; set; }

        public FilterOperator Operator { get; set; }

        public string Value { get; set; }
    }
}
