/*
 * Keeps the selected competition and filters across runs through the settings plugin. Each
 * property is stored under its own name as the key, so renaming a property loses the value stored
 * under the old name.
 */
using Plugin.Settings;

namespace MiveTra
{
	/// <summary>
	/// The current competition and filters, kept through the settings plugin; empty until set.
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// Every value is stored as a string, ids included, so callers have to parse them
		/// themselves.
		/// </summary>
		public static string CurrentComp { get { return Get(nameof(CurrentComp)); } set { Set(nameof(CurrentComp), value); } }
		public static string CurrentPool { get { return Get(nameof(CurrentPool)); } set { Set(nameof(CurrentPool), value); } }
		public static string CurrentPhase { get { return Get(nameof(CurrentPhase)); } set { Set(nameof(CurrentPhase), value); } }
		public static string CurrentRound { get { return Get(nameof(CurrentRound)); } set { Set(nameof(CurrentRound), value); } }
		public static string CurrentRoundName { get { return Get(nameof(CurrentRoundName)); } set { Set(nameof(CurrentRoundName), value); } }
		public static string CurrentMatchType { get { return Get(nameof(CurrentMatchType)); } set { Set(nameof(CurrentMatchType), value); } }
		public static string CurrentDate { get { return Get(nameof(CurrentDate)); } set { Set(nameof(CurrentDate), value); } }

		static string Get(string key)
		{
			// A key that was never written reads back as an empty string, not null.
			return CrossSettings.Current.GetValueOrDefault(key, string.Empty);
		}

		static void Set(string key, string value)
		{
			CrossSettings.Current.AddOrUpdateValue(key, value);
		}
	}
}
