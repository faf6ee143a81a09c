namespace TinyDataCollection.Core
{
    /// <summary>
    /// Fixed parameters shared by the collectors.
    /// </summary>
    internal static class FixedParam
    {
        public const string UserId = "YOUR_USER_ID";
    }
}
