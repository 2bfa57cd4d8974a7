/*
 * Supplies the base URL that debug loading fetches XAML, CSS and translations from.
 */
namespace MiveTra.Core.Services
{
	public interface IDebuggingConfigProvider
	{
		string ProvideBaseURL();
	}
}
