using SQLite;

namespace RennoRen.Helpers
{
    public static class DataBaseConstants
    {
        /// <summary>
        /// Changing the file name starts a new, empty database and leaves queued requests in the
        /// old file.
        /// </summary>
        public const string DatabaseFilename = "calretro_citizen2.db3";

        public const SQLiteOpenFlags Flags =
            // open the database in read/write mode
            SQLiteOpenFlags.ReadWrite |
            // create the database if it doesn't exist
            SQLiteOpenFlags.Create |
            // enable multi-threaded database access
            SQLiteOpenFlags.SharedCache;

        /// <summary>
        /// Placed under the app data directory, so the file is removed when the app is uninstalled.
        /// </summary>
        public static string DatabasePath =>
            Path.Combine(FileSystem.AppDataDirectory, DatabaseFilename);
    }
}
