/*
 * Stand-in for Telerik Reporting, the report designer and renderer, which cannot be had here. A
 * Report holds named parameters; InstanceReportSource hands a report to the renderer
 * (Processing.ReportProcessor), which lays the report's parameter values out as a PDF. Only the
 * members that the project's code calls are here.
 */
using System;
using System.Collections.ObjectModel;

namespace Telerik.Reporting
{
    /// <summary>A report document that a report source can hand to the renderer.</summary>
    public interface IReportDocument
    {
    }

    /// <summary>A report: the project's report classes derive from it and add their parameters.</summary>
    public class Report : IReportDocument
    {
        private readonly ReportParameterCollection reportParameters = new ReportParameterCollection();

        public ReportParameterCollection ReportParameters
        {
            get { return reportParameters; }
        }
    }

    public class ReportParameter
    {
        public ReportParameter()
        {
        }

        public ReportParameter(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public object Value { get; set; }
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
}
