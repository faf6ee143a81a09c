namespace TinyDataCollection.Core.Net.Model
{
    /// <summary>
    /// Settings that a WebService is created with.
    /// </summary>
    internal class WebServiceSettings
    {
        public ApiMonitorSettings ApiMonitorSetting { get; set; }
    }
}
