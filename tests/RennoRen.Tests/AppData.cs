using System.Reflection;
using Microsoft.Maui.Storage;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RennoRen.Tests;

/// <summary>
/// Points FileSystem.AppDataDirectory at a new temporary folder, as a phone's platform layer would.
/// </summary>
class AppData : IFileSystem
{
    public string CacheDirectory { get; }
    public string AppDataDirectory { get; }

    AppData()
    {
        AppDataDirectory = CacheDirectory = Directory.CreateTempSubdirectory("rennoren-test").FullName;
    }

    public static void UseNewFolder() =>
        typeof(FileSystem).GetMethod("SetCurrent", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, [new AppData()]);

    public Task<Stream> OpenAppPackageFileAsync(string filename) => throw new FileNotFoundException(filename);
    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(false);
}
