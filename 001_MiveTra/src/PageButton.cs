namespace MiveTra
{
	/// <summary>
	/// A tab of a match page; Current marks the page shown.
	/// </summary>
	public class PageButton : ObservableObject
	{
		bool current;

		public string ButtonText { get; set; }
		public int IndexTab { get; set; }
		public string Page { get; set; }
		public bool Current
		{
			get { return current; }
			set { SetProperty(ref current, value); }
		}
	}
}
