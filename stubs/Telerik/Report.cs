/*
 * Stand-in for Telerik Reporting, the report designer and renderer, which cannot be had here. A
 * Report holds named parameters, sections of positioned items (text boxes, panels, tables,
 * pictures, barcodes) and object data sources; InstanceReportSource hands a report to the
 * renderer (Processing.ReportProcessor), which evaluates the items' expressions against the data
 * and lays them out as a PDF, a print job or viewer pages (Layout.cs). Only the members that the
 * project's code calls are here.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    /// <summary>A report document that a report source can hand to the renderer.</summary>
    public interface IReportDocument
    {
    }

    /// <summary>
    /// A report: the project's report classes derive from it, add their parameters and, when
    /// designed, their sections (Items), data source, page settings and styles.
    /// </summary>
    public class Report : ReportItemBase, IReportDocument, ISupportInitialize
    {
        private readonly ReportParameterCollection reportParameters = new ReportParameterCollection();
        private readonly PageSettings pageSettings = new PageSettings();
        private readonly StyleSheet styleSheet = new StyleSheet();

        public ReportParameterCollection ReportParameters
        {
            get { return reportParameters; }
        }

        /// <summary>An ObjectDataSource (or any object or collection); the detail section repeats per item.</summary>
        public object DataSource { get; set; }

        public PageSettings PageSettings
        {
            get { return pageSettings; }
        }

        public StyleSheet StyleSheet
        {
            get { return styleSheet; }
        }

        public Unit Width { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class PageSettings
    {
        public PageSettings()
        {
            PaperKind = System.Drawing.Printing.PaperKind.Letter;
            Margins = new MarginsU(Unit.Inch(1), Unit.Inch(1), Unit.Inch(1), Unit.Inch(1));
        }

        public bool Landscape { get; set; }

        public MarginsU Margins { get; set; }

        /// <summary>Letter or A4; any other kind takes PaperSize.</summary>
        public System.Drawing.Printing.PaperKind PaperKind { get; set; }

        public SizeU PaperSize { get; set; }

        public BorderTypes BorderStyle { get; } = new BorderTypes();

        public BorderWidths BorderWidth { get; } = new BorderWidths();

        public BorderColors BorderColor { get; } = new BorderColors();
    }

    public enum ReportParameterType
    {
        String,
        Integer,
        Float,
        DateTime,
        Boolean
    }

    public class ReportParameter
    {
        public ReportParameter()
        {
            AvailableValues = new ReportParameterAvailableValues();
        }

        public ReportParameter(string name)
            : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>A value, or an expression ("= ...") evaluated over AvailableValues.DataSource.</summary>
        public object Value { get; set; }

        public ReportParameterType Type { get; set; }

        public ReportParameterAvailableValues AvailableValues { get; private set; }
    }

    public class ReportParameterAvailableValues
    {
        public object DataSource { get; set; }

        public string ValueMember { get; set; }
    }

    public class ReportParameterCollection : Collection<ReportParameter>
    {
        /// <summary>The parameter of that name, or null when the report has none.</summary>
        public ReportParameter this[string name]
        {
            get
            {
                foreach (ReportParameter p in this)
                    if (string.Equals(p.Name, name, StringComparison.Ordinal))
                        return p;
                return null;
            }
        }
    }

    public abstract class ReportSource
    {
    }

    /// <summary>A report source that holds a report object already built in code.</summary>
    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }

    /// <summary>Data for tables and the report: DataSource is an object, a collection, or (at design time) a Type.</summary>
    public class ObjectDataSource
    {
        public string Name { get; set; }

        public object DataSource { get; set; }
    }
}
