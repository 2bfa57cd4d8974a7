/*
 * Exposes the application's configuration object.
 */
namespace MiveTra.Core.Services
{
	public interface IAppConfigService
	{
		AppConfig Config { get; }
	}
}
