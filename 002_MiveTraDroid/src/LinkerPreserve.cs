/*
 * A Preserve-marked class whose static constructor references Akavache's SQLite blob cache type,
 * so the linker keeps it.
 */
using System;
using Akavache.Sqlite3;

namespace MiveTra.Droid
{
	[Preserve]
	public static class LinkerPreserve
	{
		static LinkerPreserve()
		{
			// Preserve assembly Akavache.Sqlite3.
			throw new Exception(typeof(SQLitePersistentBlobCache).FullName);
		}
	}


	public class PreserveAttribute : Attribute
	{

	}
}
