namespace MiveTra
{
	/// <summary>
	/// Folders that hold offline storage paths relative to the app base folder, or local folders
	///  that resides inside the <code>Assets</code> folder - with <code>ContentPath == "Assets"</code>
	/// </summary>
	public static class Folders
	{
		/// <summary>
		/// Folders end with a slash because callers append the file name directly.
		/// </summary>
		public const string XamlPages = "XAML/Pages/";
		public const string XamlStackLayouts = "XAML/StackLayouts/";
		public const string XamlTabbedPages = "XAML/TabbedPages/";
		public const string XamlResourceDictionaries = "XAML/ResourceDictionaries/";
		public const string CSSPages = "CSS/Pages/";
		/// <summary>
		/// No trailing slash; callers join this with Path.Combine.
		/// </summary>
		public const string Translations = "Localization/Translations";
	}
}
