namespace Assets.Scripts.Global
{
    /// <summary>
    /// This app's store data.
    /// </summary>
    public static class AppData
    {
        /// <summary>
        /// The store id of the full version (a placeholder id).
        /// </summary>
        public static string GetFullVersionId()
        {
            return "com.example.connectdots.full";
        }
    }
}
