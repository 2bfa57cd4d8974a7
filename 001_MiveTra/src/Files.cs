namespace MiveTra
{
    /// <summary>
    /// Files that are either offline storage paths relative to the app base folder, or local files
    ///  that resides inside the <code>Assets</code> folder - with <code>ContentPath == "Assets"</code>
    /// </summary>
    public static class Files
    {
        /// <summary>
        /// Relative to the storage root.
        /// </summary>
        public const string AppConfig = "appconfig.json";
    }
}
