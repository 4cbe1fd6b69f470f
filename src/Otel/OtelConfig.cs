using System;

namespace CMS.Framework.Diagnostics.Otel
{
    /// <summary>
    /// Telemetry export settings. Exporer is null unless configured, since it has no default.
    /// </summary>
    public class OtelConfig
    {
        /// <summary>
        /// Enable the component,default is false.
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// Enable the component's metric,default is false.
        /// </summary>
        public bool EnableMetric { get; set; }

        /// <summary>
        /// Enable the component's logs,default is false.
        /// </summary>
        public bool EnableLogs { get; set; }

        /// <summary>
        /// Enable to collect exception stack,default is false.
        /// </summary>
        public bool EnableException { get; set; }

        /// <summary>
        /// Enable to collect thread stackframe,default is false.
        /// </summary>
        public bool EnableThreadStack { get; set; }

        /// <summary>
        /// Config exporer.
        /// </summary>
        public OtelExporer Exporer { get; set; }
    }

    /// <summary>
    /// Only the fields for the chosen Type apply: Url through ExportProcessorType for
    /// OpenTelemetryProtocol, LocalStorePath for Local.
    /// </summary>
    public class OtelExporer
    {
        public OtelExporerTypes Type { get; set; }

        #region OpenTelemetryProtocol

        public string Url { get; set; }
        public string Headers { get; set; }
        /// <summary>
        /// Zero unless set, as the int default.
        /// </summary>
        public int TimeoutMilliseconds { get; set; }
        public OpenTelemetry.Exporter.OtlpExportProtocol Protocol { get; set; }
        public OpenTelemetry.ExportProcessorType ExportProcessorType { get; set; }

        #endregion

        #region Local

        public string LocalStorePath { get; set; }

        #endregion
    }
}
