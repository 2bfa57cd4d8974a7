using Xamarin.Forms;

namespace MiveTra
{
	/// <summary>
	/// The half of SchedulePage that its layout, loaded at run time, would otherwise generate.
	/// </summary>
	public partial class SchedulePage
	{
		ListView matchesListView => this.FindByName<ListView>("matchesListView");
	}
}
