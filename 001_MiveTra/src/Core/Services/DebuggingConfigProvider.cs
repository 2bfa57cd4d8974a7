/*
 * Supplies the debug base URL by reading the storage service's StorageUrl afresh on every call.
 */
using MiveTra.Core.Helpers;
using Xamarin.Forms;

namespace MiveTra.Core.Services
{
	public class DebuggingConfigProvider : IDebuggingConfigProvider
	{
		readonly IStorageService _storageService;

		public DebuggingConfigProvider()
		{
			_storageService = DependencyService.Get<IStorageService>();
		}

		public string ProvideBaseURL()
		{
			return _storageService.StorageUrl;
		}
	}
}
