namespace TinyDataCollection.Core.Net.Model
{
    /// <summary>
    /// Whether API calls are monitored.
    /// </summary>
    internal class ApiMonitorSettings
    {
        public bool Enable { get; set; }
    }
}
