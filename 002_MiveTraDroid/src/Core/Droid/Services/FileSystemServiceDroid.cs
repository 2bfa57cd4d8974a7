/*
 * Implements IFileSystemService over the app's bundled assets, reached through
 * MainActivity.Instance, so MainActivity must already exist. FileExists opens the asset and maps a
 * Java FileNotFoundException to false, while ReadData returns the whole asset as text.
 */
using Android.App;
using Android.Content;
using MiveTra.Core.Services;
using System.IO;
using Xamarin.Forms;

[assembly: Dependency(typeof(MiveTra.Droid.Core.Droid.Services.FileSystemServiceDroid))]

namespace MiveTra.Droid.Core.Droid.Services
{
    public class FileSystemServiceDroid : IFileSystemService
    {
        public bool FileExists( string filePath )
        {
            var assetsMgr = MainActivity.Instance.Assets;

            try
            {
                // The method only tests for existence, so the opened stream is closed at once.
                assetsMgr.Open( filePath ).Dispose();
                return true;
            }
            catch ( Java.IO.FileNotFoundException )
            {
                return false;
            }
        }

        public string ReadData( string fileName )
        {
            var assetsMgr = MainActivity.Instance.Assets;

            // Unlike FileExists, this does not catch a missing asset, so the exception reaches the
            // caller.
            using ( var reader = new StreamReader( assetsMgr.Open( fileName ) ) )
            {
                return reader.ReadToEnd();
            }
        }        
    }
}
