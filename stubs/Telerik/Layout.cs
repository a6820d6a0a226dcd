/*
 * The layout engine of the Telerik Reporting stand-in (see Report.cs). It evaluates a report's
 * parameters, bindings, conditional formatting and item values against its data, places the
 * items of the page header, detail and footer sections top to bottom (an item moves down or up
 * by as much as the items above it grew or collapsed, tables repeat their body rows per data
 * item, text boxes grow to their wrapped text), cuts the detail into pages and hands the pages,
 * as boxes with text, pictures and QR modules in points, to the PDF, print and viewer painters.
 * No fidelity goal: it shows every item with its evaluated value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    /// <summary>One box on a page: background, borders, text lines, a picture or QR modules; in points from the page's top left.</summary>
    internal class Prim
    {
        internal double X, Y, W, H;
        internal Color? Fill;
        internal Color BorderColor = Color.Black;
        internal double BorderWidth = 0.75;
        internal bool BorderTop, BorderBottom, BorderLeft, BorderRight;
        internal List<string> Lines;
        internal double FontSize = 10, Angle;
        internal bool Bold;
        internal HorizontalAlign Align;
        internal VerticalAlign VAlign;
        internal Color TextColor = Color.Black;
        internal double PadL, PadR, PadT, PadB;
        internal byte[] Picture;
        internal List<BitArray> Qr;

        internal Prim Moved(double dy)
        {
            Prim p = (Prim)MemberwiseClone();
            p.Y += dy;
            return p;
        }
    }

    internal class LaidOutReport
    {
        internal double PageWidth, PageHeight;
        internal List<List<Prim>> Pages = new List<List<Prim>>();
    }

    internal class Layout
    {
        private static readonly BaseFont regular = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
        private static readonly BaseFont bold = BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
        private readonly Report report;

        private Layout(Report report)
        {
            this.report = report;
        }

        internal static BaseFont Font(bool isBold)
        {
            return isBold ? bold : regular;
        }

        /// <summary>Lays out a designed report (one with sections) into pages.</summary>
        internal static LaidOutReport Run(Report report)
        {
            return new Layout(report).Run();
        }

        private LaidOutReport Run()
        {
            LaidOutReport result = new LaidOutReport();
            PageSettings ps = report.PageSettings;
            SizeF paper;
            switch (ps.PaperKind)
            {
                case System.Drawing.Printing.PaperKind.Letter: paper = new SizeF(612, 792); break;
                case System.Drawing.Printing.PaperKind.A4: paper = new SizeF(595.3f, 841.9f); break;
                default: paper = new SizeF((float)ps.PaperSize.Width.ToPoints(), (float)ps.PaperSize.Height.ToPoints()); break;
            }
            result.PageWidth = ps.Landscape ? paper.Height : paper.Width;
            result.PageHeight = ps.Landscape ? paper.Width : paper.Height;
            double mL = ps.Margins.Left.ToPoints(), mT = ps.Margins.Top.ToPoints(), mB = ps.Margins.Bottom.ToPoints();

            IList reportItems = report.DataSource == null ? new object[] { null } : Expressions.Items(report.DataSource);
            EvalContext root = new EvalContext { Parameters = ResolveParameters(reportItems), RowNumbers = new Dictionary<string, int>() };
            root = root.With(reportItems.Count > 0 ? reportItems[0] : null, reportItems);

            PageHeaderSection header = report.Items.OfType<PageHeaderSection>().FirstOrDefault();
            PageFooterSection footer = report.Items.OfType<PageFooterSection>().FirstOrDefault();
            double headerH = header == null ? 0 : header.Height.ToPoints();
            double footerH = footer == null ? 0 : footer.Height.ToPoints();

            List<Prim> detail = new List<Prim>();
            double y = 0;
            foreach (object item in reportItems)
                foreach (DetailSection section in report.Items.OfType<DetailSection>())
                {
                    EvalContext ctx = root.With(item, reportItems);
                    if (!IsVisible(section, ctx))
                        continue;
                    List<Prim> prims = new List<Prim>();
                    double h = LayoutChildren(section.Items, ctx, mL, y, section.Height.ToPoints(), prims);
                    if (section.Style.BackgroundColor.HasValue && section.Style.BackgroundColor.Value.A > 0)
                        detail.Add(new Prim { X = mL, Y = y, W = result.PageWidth - mL - ps.Margins.Right.ToPoints(), H = h, Fill = section.Style.BackgroundColor });
                    detail.AddRange(prims);
                    y += h;
                }

            double contentH = Math.Max(36, result.PageHeight - mT - mB - headerH - footerH);
            List<List<Prim>> bodies = Paginate(detail, contentH);
            for (int p = 0; p < bodies.Count; p++)
            {
                EvalContext ctx = root.With(root.Data, reportItems);
                ctx.PageNumber = p + 1;
                ctx.PageCount = bodies.Count;
                List<Prim> page = new List<Prim>();
                if (ps.BorderStyle.Default.HasValue && ps.BorderStyle.Default != BorderType.None)
                    page.Add(new Prim { X = mL, Y = mT, W = result.PageWidth - mL - ps.Margins.Right.ToPoints(), H = result.PageHeight - mT - mB, BorderTop = true, BorderBottom = true, BorderLeft = true, BorderRight = true, BorderWidth = ps.BorderWidth.Default.HasValue ? ps.BorderWidth.Default.Value.ToPoints() : 1 });
                if (header != null)
                    LayoutChildren(header.Items, ctx, mL, mT, headerH, page);
                page.AddRange(bodies[p].Select(prim => prim.Moved(mT + headerH)));
                if (footer != null)
                    LayoutChildren(footer.Items, ctx, mL, result.PageHeight - mB - footerH, footerH, page);
                result.Pages.Add(page);
            }
            return result;
        }

        /// <summary>Parameter values: expressions ("= ...") are evaluated over the parameter's available-values data source.</summary>
        private Dictionary<string, object> ResolveParameters(IList reportItems)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (ReportParameter p in report.ReportParameters)
            {
                object v = p.Value;
                string s = v as string;
                if (s != null && s.TrimStart().StartsWith("="))
                {
                    IList scope = p.AvailableValues.DataSource != null ? Expressions.Items(p.AvailableValues.DataSource) : reportItems;
                    EvalContext ctx = new EvalContext { Parameters = values, RowNumbers = new Dictionary<string, int>() };
                    v = Expressions.EvaluateValue(s, ctx.With(scope.Count > 0 ? scope[0] : null, scope));
                }
                if (v != null && p.Type == ReportParameterType.Integer && !(v is string && ((string)v).Length == 0))
                    v = Convert.ToInt32(v, CultureInfo.InvariantCulture);
                else if (v != null && p.Type == ReportParameterType.Boolean)
                    v = Expressions.ToBool(v);
                values[p.Name] = v;
            }
            return values;
        }

        /// <summary>Breaks before the first box that would cross the bottom of the page.</summary>
        private static List<List<Prim>> Paginate(List<Prim> prims, double pageH)
        {
            List<List<Prim>> pages = new List<List<Prim>> { new List<Prim>() };
            double offset = 0;
            foreach (Prim p in prims.OrderBy(p => p.Y))
            {
                if (p.Y + p.H - offset > pageH + 0.5 && p.Y - offset > 0.5)
                {
                    offset = p.Y;
                    pages.Add(new List<Prim>());
                }
                pages[pages.Count - 1].Add(p.Moved(-offset));
            }
            return pages;
        }

        /// <summary>
        /// Places the items of a section or panel at their designed positions, each moved by as
        /// much as the nearest items above it (those beside it first) grew or collapsed. Returns
        /// the container's new height: its designed height changed by the largest such move, and
        /// at least enough to hold its items.
        /// </summary>
        private double LayoutChildren(IEnumerable<ReportItemBase> children, EvalContext ctx, double x0, double y0, double height, List<Prim> output)
        {
            // Per placed item: designed top, bottom, left, right, and how far its bottom moved.
            List<double[]> placed = new List<double[]>();
            double maxDelta = double.NegativeInfinity, maxBottom = 0;
            foreach (ReportItem item in children.OfType<ReportItem>().OrderBy(i => i.Top.ToPoints()).ThenBy(i => i.Left.ToPoints()))
            {
                double top = item.Top.ToPoints(), bottom = top + item.Height.ToPoints();
                double left = item.Left.ToPoints(), right = left + item.Width.ToPoints();
                List<double[]> above = placed.Where(p => p[1] <= top + 0.01).ToList();
                List<double[]> beside = above.Where(p => p[2] < right && left < p[3]).ToList();
                if (beside.Count > 0)
                    above = beside;
                double shift = 0;
                if (above.Count > 0)
                {
                    double nearest = above.Max(p => p[1]);
                    shift = above.Where(p => p[1] >= nearest - 0.01).Max(p => p[4]);
                }
                bool visible;
                Prim box;
                double h = Place(item, ctx, x0 + left, y0 + top + shift, item.Width.ToPoints(), item.Height.ToPoints(), output, out visible, out box);
                double newBottom = top + shift + (visible ? h : 0);
                placed.Add(new[] { top, bottom, left, right, newBottom - bottom });
                maxDelta = Math.Max(maxDelta, newBottom - bottom);
                if (visible)
                    maxBottom = Math.Max(maxBottom, newBottom);
            }
            return Math.Max(placed.Count == 0 ? height : height + maxDelta, maxBottom);
        }

        private bool IsVisible(ReportItemBase item, EvalContext ctx)
        {
            bool visible = item.Visible;
            foreach (Binding b in item.Bindings)
                if (b.PropertyPath == "Visible")
                    visible = Expressions.ToBool(Try(() => Expressions.EvaluateValue(b.Expression, ctx), true));
            return visible;
        }

        private static object Try(Func<object> f, object fallback)
        {
            try
            {
                return f();
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        /// <summary>Places one item; returns its height (grown to its content) and the box drawn for it, if any.</summary>
        private double Place(ReportItem item, EvalContext ctx, double x, double y, double w, double h, List<Prim> output, out bool visible, out Prim box)
        {
            box = null;
            visible = item.Visible;
            object dataSource = null;
            bool boundSource = false;
            foreach (Binding b in item.Bindings)
            {
                object v = Try(() => Expressions.EvaluateValue(b.Expression, ctx), null);
                // Only the Visible, Height and DataSource bindings take effect here, and any other
                // path is skipped. Telerik Reporting applies a binding to whatever property its
                // path names.
                switch (b.PropertyPath)
                {
                    case "Visible": visible = v == null || Expressions.ToBool(v); break;
                    case "Height": if (v != null) h = (v is Unit ? (Unit)v : Unit.Parse(Convert.ToString(v, CultureInfo.InvariantCulture))).ToPoints(); break;
                    case "DataSource": dataSource = v; boundSource = true; break;
                }
            }
            Color? fill = item.Style.BackgroundColor;
            // A matching rule applies only its Visible and BackgroundColor settings in this stub.
            // Telerik Reporting applies the rule's whole style, including font and text color.
            foreach (FormattingRule rule in item.ConditionalFormatting)
                if (rule.Filters.All(f => FilterHolds(f, ctx)))
                {
                    if (rule.Style.Visible.HasValue) visible = rule.Style.Visible.Value;
                    if (rule.Style.BackgroundColor.HasValue) fill = rule.Style.BackgroundColor;
                }
            if (!visible)
                return 0;

            box = new Prim { X = x, Y = y, W = w, H = h, Fill = fill.HasValue && fill.Value.A > 0 ? fill : null };
            Borders(item, box);
            int at = output.Count;
            bool drawBox = box.Fill.HasValue || box.BorderTop || box.BorderBottom || box.BorderLeft || box.BorderRight;

            TextItemBase text = item as TextItemBase;
            if (text != null)
            {
                box.FontSize = Inherited(item, s => s.Font.Size).GetValueOrDefault(Unit.Point(10)).ToPoints();
                box.Bold = Inherited(item, s => s.Font.Bold).GetValueOrDefault();
                box.TextColor = Inherited(item, s => s.Color).GetValueOrDefault(Color.Black);
                box.Align = Inherited(item, s => s.TextAlign).GetValueOrDefault(HorizontalAlign.Left);
                box.VAlign = Inherited(item, s => s.VerticalAlign).GetValueOrDefault(VerticalAlign.Top);
                box.PadL = Padding(item, s => s.Padding.Left);
                box.PadR = Padding(item, s => s.Padding.Right);
                box.PadT = Padding(item, s => s.Padding.Top);
                box.PadB = Padding(item, s => s.Padding.Bottom);
                box.Angle = text.Angle;
                string value;
                try
                {
                    value = Expressions.ToText(Expressions.EvaluateValue(text.Value, ctx), text.Format);
                }
                catch (Exception e)
                {
                    value = "#ERROR# " + e.Message;
                }
                if (item is HtmlTextBox)
                    value = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(value, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", string.Empty));
                double lineH = box.FontSize * 1.2;
                box.Lines = box.Angle != 0 ? new List<string> { value } : Wrap(value, Font(box.Bold), box.FontSize, w - box.PadL - box.PadR);
                double needed = box.Lines.Count * lineH + box.PadT + box.PadB;
                if (box.Angle == 0 && needed > h + 0.01)
                {
                    if (text.CanGrow)
                        h = needed;
                    else
                        box.Lines = box.Lines.Take(Math.Max(1, (int)((h - box.PadT - box.PadB) / lineH))).ToList();
                }
                box.H = h;
                output.Add(box);
                return h;
            }
            if (drawBox)
                output.Add(box);

            PictureBox picture = item as PictureBox;
            if (picture != null)
            {
                box.Picture = PictureBytes(picture.Value);
                if (!drawBox && box.Picture != null)
                    output.Add(box);
                return h;
            }
            Barcode barcode = item as Barcode;
            if (barcode != null)
            {
                string value = Convert.ToString(Try(() => Expressions.EvaluateValue(barcode.Value, ctx), barcode.Value));
                if (!string.IsNullOrEmpty(value))
                {
                    // Every barcode is drawn as a QR code, whatever its Encoder, unlike Telerik
                    // Reporting, which draws the symbology of the encoder set, such as Code 128.
                    QRCoder.QRCodeGenerator.ECCLevel level = QRCoder.QRCodeGenerator.ECCLevel.M;
                    Barcodes.QRCodeEncoder qr = barcode.Encoder as Barcodes.QRCodeEncoder;
                    if (qr != null)
                        level = (QRCoder.QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCoder.QRCodeGenerator.ECCLevel), qr.ErrorCorrectionLevel.ToString());
                    using (QRCoder.QRCodeGenerator generator = new QRCoder.QRCodeGenerator())
                        box.Qr = generator.CreateQrCode(value, level).ModuleMatrix;
                    if (!drawBox)
                        output.Add(box);
                }
                return h;
            }
            Table table = item as Table;
            if (table != null)
            {
                if (!boundSource)
                    dataSource = table.DataSource;
                h = LayoutTable(table, dataSource, ctx, x, y, output);
            }
            else if (item is Panel)
                h = LayoutChildren(item.Items, ctx, x, y, h, output);
            box.H = h;
            if (drawBox)
            {
                // The box goes under the content drawn for the item.
                output.Remove(box);
                output.Insert(at, box);
            }
            return h;
        }

        private bool FilterHolds(Filter f, EvalContext ctx)
        {
            try
            {
                int? cmp = Expressions.Compare(Expressions.EvaluateValue(f.Expression, ctx), Expressions.EvaluateValue(f.Value, ctx));
                switch (f.Operator)
                {
                    case FilterOperator.Equal: return cmp == 0;
                    case FilterOperator.NotEqual: return cmp != 0;
                    case FilterOperator.GreaterThan: return cmp > 0;
                    case FilterOperator.GreaterOrEqual: return cmp >= 0;
                    case FilterOperator.LessThan: return cmp < 0;
                    default: return cmp <= 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Header rows from the column groups, then the body rows once per data item.</summary>
        private double LayoutTable(Table table, object dataSource, EvalContext ctx, double x, double y, List<Prim> output)
        {
            double[] colX = new double[table.Body.Columns.Count + 1];
            colX[0] = x;
            for (int i = 0; i < table.Body.Columns.Count; i++)
                colX[i + 1] = colX[i] + table.Body.Columns[i].Width.ToPoints();
            Func<int, int, double> width = (c, span) => colX[Math.Min(colX.Length - 1, c + span)] - colX[Math.Min(colX.Length - 1, c)];

            List<List<Tuple<ReportItem, int, int>>> levels = new List<List<Tuple<ReportItem, int, int>>>();
            int column = 0;
            HeaderLevels(table.ColumnGroups, 0, ref column, levels);
            double top = y;
            // The header rows are placed once, above the first body row, and
            // ColumnHeadersPrintOnEveryPage is not read. Telerik Reporting repeats them on each
            // page when that is set.
            foreach (List<Tuple<ReportItem, int, int>> level in levels.Where(l => l.Count > 0))
            {
                double rowH = level.Max(t => t.Item1.Height.ToPoints());
                y += Row(level.Select(t => Tuple.Create(t.Item1, colX[Math.Min(colX.Length - 1, t.Item2)], width(t.Item2, t.Item3))), ctx, y, rowH, output);
            }

            // Body rows repeat once per data item, and the table's row groups and their grouping
            // expressions are not read. Telerik Reporting groups the rows by those expressions.
            IList items = Expressions.Items(dataSource);
            for (int i = 0; i < items.Count; i++)
            {
                EvalContext row = ctx.With(items[i], new[] { items[i] });
                row.RowNumbers = new Dictionary<string, int>(ctx.RowNumbers ?? new Dictionary<string, int>());
                if (table.Name != null)
                    row.RowNumbers[table.Name] = i + 1;
                for (int r = 0; r < table.Body.Rows.Count; r++)
                {
                    var cells = table.Body.Cells.Where(c => c.Row == r && c.Item != null)
                        .Select(c => Tuple.Create(c.Item, colX[Math.Min(colX.Length - 1, c.Column)], width(c.Column, c.ColumnSpan)));
                    y += Row(cells, row, y, table.Body.Rows[r].Height.ToPoints(), output);
                }
            }
            return y - top;
        }

        private static int HeaderLevels(List<TableGroup> groups, int level, ref int column, List<List<Tuple<ReportItem, int, int>>> levels)
        {
            int total = 0;
            foreach (TableGroup g in groups)
            {
                while (levels.Count <= level)
                    levels.Add(new List<Tuple<ReportItem, int, int>>());
                int start = column, span;
                if (g.ChildGroups.Count > 0)
                    span = HeaderLevels(g.ChildGroups, level + 1, ref column, levels);
                else
                {
                    span = 1;
                    column++;
                }
                if (g.ReportItem != null)
                    levels[level].Add(Tuple.Create(g.ReportItem, start, span));
                total += span;
            }
            return total;
        }

        /// <summary>Places one table row's cells; the row is as tall as its tallest cell.</summary>
        private double Row(IEnumerable<Tuple<ReportItem, double, double>> cells, EvalContext ctx, double y, double rowH, List<Prim> output)
        {
            List<Prim> boxes = new List<Prim>();
            foreach (Tuple<ReportItem, double, double> cell in cells)
            {
                bool visible;
                Prim box;
                double h = Place(cell.Item1, ctx, cell.Item2, y, cell.Item3, rowH, output, out visible, out box);
                if (visible)
                {
                    rowH = Math.Max(rowH, h);
                    if (box != null)
                        boxes.Add(box);
                }
            }
            foreach (Prim box in boxes)
                box.H = Math.Max(box.H, rowH);
            return rowH;
        }

        private void Borders(ReportItem item, Prim box)
        {
            Sides<BorderType> s = item.Style.BorderStyle;
            Func<BorderType?, bool> on = t => (t ?? s.Default ?? BorderType.None) != BorderType.None;
            box.BorderTop = on(s.Top);
            box.BorderBottom = on(s.Bottom);
            box.BorderLeft = on(s.Left);
            box.BorderRight = on(s.Right);
            box.BorderColor = item.Style.BorderColor.Default ?? item.Style.BorderColor.Bottom ?? Color.Black;
            Unit? bw = item.Style.BorderWidth.Default ?? item.Style.BorderWidth.Bottom;
            box.BorderWidth = bw.HasValue ? bw.Value.ToPoints() : 0.75;
        }

        private static T? Inherited<T>(ReportItemBase item, Func<Drawing.Style, T?> get) where T : struct
        {
            for (ReportItemBase i = item; i != null; i = i.Parent)
            {
                T? v = get(i.Style);
                if (v.HasValue)
                    return v;
            }
            return null;
        }

        private double Padding(ReportItem item, Func<Drawing.Style, Unit?> get)
        {
            Unit? u = get(item.Style);
            if (!u.HasValue)
                foreach (StyleRule rule in report.StyleSheet)
                    if (rule.Selectors.Any(sel => sel.Matches(item)) && get(rule.Style).HasValue)
                        u = get(rule.Style);
            return u.HasValue ? u.Value.ToPoints() : 0;
        }

        private static byte[] PictureBytes(object value)
        {
            try
            {
                if (value is byte[])
                    return (byte[])value;
                string path = value as string;
                if (path != null)
                    return File.Exists(path) ? File.ReadAllBytes(path) : null;
                System.Drawing.Image image = value as System.Drawing.Image;
                if (image == null)
                    return null;
                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    return ms.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Splits text into lines that fit the width, breaking long words where they must.</summary>
        internal static List<string> Wrap(string text, BaseFont font, double size, double width)
        {
            List<string> lines = new List<string>();
            width = Math.Max(width, size);
            foreach (string paragraph in text.Replace("\r", string.Empty).Split('\n'))
            {
                string line = string.Empty;
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (font.GetWidthPoint(candidate, (float)size) <= width)
                    {
                        line = candidate;
                        continue;
                    }
                    if (line.Length > 0)
                        lines.Add(line);
                    line = word;
                    while (line.Length > 1 && font.GetWidthPoint(line, (float)size) > width)
                    {
                        int n = line.Length - 1;
                        while (n > 1 && font.GetWidthPoint(line.Substring(0, n), (float)size) > width)
                            n--;
                        lines.Add(line.Substring(0, n));
                        line = line.Substring(n);
                    }
                }
                lines.Add(line);
            }
            return lines;
        }
    }
}
