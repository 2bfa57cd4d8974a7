namespace MiveTra.Core.Helpers
{
	/// <summary>
	/// Persists the developer server address between runs.
	/// </summary>
	public interface IStorageService
	{
		// When debugging locally we don't want to reference customer code directly.
		// So for simple development purposes we store the Url in the app's storage
		// so we can later inject the customer's Url.
		string StorageUrl { get; set; }
	}
}
