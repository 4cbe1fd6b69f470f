/*
 * Picks between OTLP export and a local store path.
 */
namespace CMS.Framework.Diagnostics.Otel
{
    public enum OtelExporerTypes
    {
        OpenTelemetryProtocol,
        Local,
    }
}
