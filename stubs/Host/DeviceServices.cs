// Plain stand-ins for the device services the Android head registers: the customer folder read
// as Android reads its Assets, the developer address kept in a file of this machine's user data
// folder, and the current culture.
using System;
using System.Globalization;
using System.IO;
using MiveTra.Core.Helpers;
using MiveTra.Core.Services;

namespace MiveTra.Host
{
    public class FolderFileSystemService : IFileSystemService
    {
        readonly string root;

        public FolderFileSystemService(string root) { this.root = root; }

        public bool FileExists(string filePath) => File.Exists(Path.Combine(root, filePath));

        public string ReadData(string fileName) => File.ReadAllText(Path.Combine(root, fileName));
    }

    public class FileStorageService : IStorageService
    {
        readonly string urlFile;

        public FileStorageService(string urlFile) { this.urlFile = urlFile; }

        public static string DefaultFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "MiveTra", "urlfile.txt");

        public string StorageUrl
        {
            get { return File.Exists(urlFile) ? File.ReadAllText(urlFile) : ""; }
            set
            {
                Directory.CreateDirectory(Path.GetDirectoryName(urlFile));
                File.WriteAllText(urlFile, value);
            }
        }
    }

    public class CultureLocalize : ILocalize
    {
        CultureInfo culture;

        public CultureLocalize(CultureInfo culture) { this.culture = culture; }

        public CultureInfo GetCurrentCultureInfo() => culture;

        public void SetLocale(CultureInfo ci) { culture = ci; }
    }
}
