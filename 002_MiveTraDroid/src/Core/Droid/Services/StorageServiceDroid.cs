/*
 * Keeps one string, the storage URL, in a text file under the personal folder, and is registered
 * as the IStorageService for DependencyService. Reading returns an empty string until the file
 * exists, and writing replaces the whole file with the new value.
 */
using MiveTra.Core.Helpers;
using System;
using System.IO;
using Android.App;
using Application = Xamarin.Forms.Application;

[assembly: Xamarin.Forms.Dependency(typeof(MiveTra.Droid.Core.Droid.Services.StorageServiceDroid))]

namespace MiveTra.Droid.Core.Droid.Services
{
    public class StorageServiceDroid : IStorageService
    {
        private readonly string urlFile;

        public StorageServiceDroid()
        {
            urlFile = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "urlfile.txt");
        }

        public string StorageUrl
        {
            get
            {
                // Nothing is cached, so every get reads the file again.
                if (!File.Exists(urlFile))
                {
                    return "";
                }
                using (var streamReader = new StreamReader(urlFile))
                {
                    return streamReader.ReadToEnd();
                }
            }
            set
            {
                using (var streamWriter = new StreamWriter(urlFile, false))
                {
                    streamWriter.Write(value);
                }
            }
        }
    }
}
