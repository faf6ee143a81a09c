using System.Collections.Generic;

namespace TinyDataCollection.Core.Friday.Net
{
    /// <summary>
    /// Holds the target and common properties that event reports are sent with.
    /// </summary>
    internal class MyouWebService
    {
        /// <summary>
        /// Whether reports go out while no target is set.
        /// </summary>
        public bool IsReportWhileTargetIsNull { get; set; } = true;

        public string Target { get; private set; }

        public Dictionary<string, object> CommonProperties { get; private set; }

        public void SetTarget(string uid, Dictionary<string, object> commonInfos)
        {
            Target = uid;
            CommonProperties = commonInfos;
        }
    }
}
