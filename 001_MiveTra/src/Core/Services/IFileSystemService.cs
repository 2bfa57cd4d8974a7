namespace MiveTra.Core.Services
{
	/// <summary>
	/// Filesystem for the offline storage
	/// </summary>
	public interface IFileSystemService
	{
		/// <summary>
		/// Get the file content with the name provided.
		/// </summary>
		/// <param name="fileName">Relative path from storage root, including the filename and extension</param>
		/// <returns>string with the file content.</returns>
		string ReadData(string fileName);

		/// <summary>
		/// Check if the file specified by the name exists
		/// </summary>
		bool FileExists(string filePath);
	}
}
