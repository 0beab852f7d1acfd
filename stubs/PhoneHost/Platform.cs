// Part of the phone stand-in: what a phone's platform layer gives the app (the UI thread, files,
// camera and gallery, permissions, font sizes, alerts and handlers), each as small as the app's calls need.
using System.Collections.Concurrent;
using System.Reflection;
using System.Reflection.Emit;
using HarmonyLib;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

namespace PhoneHost;

/// <summary>
/// The app's one thread: work posted to it waits in a queue that the host runs. Async void
/// methods count as operations, so the app is idle when the queue is empty and none is running.
/// </summary>
class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> queue = new();
    int operations;
    public Thread Thread { get; set; }
    public Action<Exception> Error { get; set; }

    public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
    public override void Send(SendOrPostCallback d, object state) => d(state);
    public override void OperationStarted() => Interlocked.Increment(ref operations);
    public override void OperationCompleted() => Interlocked.Decrement(ref operations);

    public bool IsDispatchRequired => Thread.CurrentThread != Thread;
    public bool Dispatch(Action action)
    {
        queue.Add(action);
        return true;
    }
    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => queue.Add(action));
        return true;
    }
    public IDispatcherTimer CreateTimer() => throw new NotSupportedException("the phone stand-in has no timers");
    public IDispatcher GetForCurrentThread() => this;

    /// <summary>
    /// Runs queued work until the app is idle, or only waits for the person (an open action sheet).
    /// </summary>
    public void RunUntilIdle(Func<bool> waitingForPerson)
    {
        var old = Current;
        SetSynchronizationContext(this);
        Thread = Thread.CurrentThread;
        var deadline = DateTime.UtcNow.AddSeconds(60);
        try
        {
            while (DateTime.UtcNow < deadline)
            {
                bool busy = Volatile.Read(ref operations) > 0 && !waitingForPerson();
                if (!queue.TryTake(out var work, busy ? 20 : 0))
                {
                    if (!busy) return;
                    continue;
                }
                try { work(); }
                catch (Exception e) { Error(e); }
            }
        }
        finally { SetSynchronizationContext(old); }
    }
}

class AppFiles(string folder) : IFileSystem
{
    public string CacheDirectory => folder;
    public string AppDataDirectory => folder;
    public Task<Stream> OpenAppPackageFileAsync(string filename) => throw new FileNotFoundException(filename);
    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(false);
}

/// <summary>
/// Camera and gallery: each returns the file that the person named last with "photo", once.
/// </summary>
class Camera : IMediaPicker
{
    public string NextFile { get; set; }
    public bool IsCaptureSupported => true;

    Task<FileResult> Take()
    {
        string file = NextFile;
        NextFile = null;
        if (file == null) return Task.FromResult<FileResult>(null);
        string type = Path.GetExtension(file).ToLowerInvariant() switch
        {
            ".jpg" or ".jpeg" => "image/jpeg",
            ".png" => "image/png",
            _ => "application/octet-stream",
        };
        return Task.FromResult((FileResult)Activator.CreateInstance(FileOnDisk, file, type));
    }

    public Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null) => Take();
    public Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) => Take();
    public async Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options = null) =>
        await Take() is FileResult f ? [f] : [];
    public Task<FileResult> PickVideoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);
    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options = null) => Task.FromResult(new List<FileResult>());
    public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);

    /// <summary>
    /// A FileResult whose OpenReadAsync opens FullPath. FileBase reads through an internal virtual
    /// method that throws on plain net10.0, so the subclass is emitted in an assembly that may
    /// override it (IgnoresAccessChecksTo Microsoft.Maui.Essentials).
    /// </summary>
    static readonly Type FileOnDisk = EmitFileOnDisk();

    static Type EmitFileOnDisk()
    {
        var assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("PhoneHost.Files"), AssemblyBuilderAccess.Run);
        var module = assembly.DefineDynamicModule("PhoneHost.Files");
        var ignores = module.DefineType("System.Runtime.CompilerServices.IgnoresAccessChecksToAttribute", TypeAttributes.Public, typeof(Attribute));
        var ignoresCtor = ignores.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, [typeof(string)]);
        var il = ignoresCtor.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Call, typeof(Attribute).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes));
        il.Emit(OpCodes.Ret);
        assembly.SetCustomAttribute(new CustomAttributeBuilder(ignores.CreateType().GetConstructor([typeof(string)]), [typeof(FileBase).Assembly.GetName().Name]));

        var type = module.DefineType("FileOnDisk", TypeAttributes.Public, typeof(FileResult));
        var ctor = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, [typeof(string), typeof(string)]);
        il = ctor.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldarg_1);
        il.Emit(OpCodes.Ldarg_2);
        il.Emit(OpCodes.Call, typeof(FileResult).GetConstructor([typeof(string), typeof(string)]));
        il.Emit(OpCodes.Ret);
        var baseOpen = typeof(FileBase).GetMethod("PlatformOpenReadAsync", BindingFlags.NonPublic | BindingFlags.Instance);
        var open = type.DefineMethod(baseOpen.Name, MethodAttributes.Assembly | MethodAttributes.Virtual | MethodAttributes.HideBySig, typeof(Task<Stream>), Type.EmptyTypes);
        il = open.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Call, typeof(FileBase).GetProperty(nameof(FileBase.FullPath)).GetMethod);
        il.Emit(OpCodes.Call, typeof(File).GetMethod(nameof(File.OpenRead)));
        il.Emit(OpCodes.Call, typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(typeof(Stream)));
        il.Emit(OpCodes.Ret);
        type.DefineMethodOverride(open, baseOpen);
        return type.CreateType();
    }
}

/// <summary>
/// The permission dialogs: the person allows what the app asks, as on a phone. Plain net10.0 has
/// no hook for them and its checks throw, so both are patched (Harmony) to answer Granted.
/// </summary>
static class PermissionDialogs
{
    public static void Allow()
    {
        var harmony = new Harmony("PhoneHost.Permissions");
        var granted = new HarmonyMethod(typeof(PermissionDialogs).GetMethod(nameof(Granted), BindingFlags.NonPublic | BindingFlags.Static));
        var permission = typeof(Permissions.BasePlatformPermission);
        harmony.Patch(permission.GetMethod(nameof(Permissions.BasePlatformPermission.CheckStatusAsync)), prefix: granted);
        harmony.Patch(permission.GetMethod(nameof(Permissions.BasePlatformPermission.RequestAsync)), prefix: granted);
    }

    static bool Granted(ref Task<PermissionStatus> __result)
    {
        __result = Task.FromResult(PermissionStatus.Granted);
        return false;
    }
}

class FontSizes : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small or NamedSize.Caption => 12,
        NamedSize.Medium or NamedSize.Subtitle => 16,
        NamedSize.Large => 20,
        NamedSize.Title => 24,
        _ => 14,
    };
}

/// <summary>
/// The app's services, with the alert and action sheet of the phone under the keys that Page asks for.
/// </summary>
class Services(IServiceProvider app, Func<Page, AlertArguments, Task<bool>> alert, Func<Page, ActionSheetArguments, Task<string>> sheet) : IKeyedServiceProvider
{
    public object GetService(Type serviceType) => app.GetService(serviceType);

    public object GetKeyedService(Type serviceType, object serviceKey) => serviceKey switch
    {
        "Microsoft.Maui.Controls.DisplayAlert" => alert,
        "Microsoft.Maui.Controls.DisplayActionSheet" => sheet,
        _ => (app as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey),
    };

    public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"no service {serviceType} for {serviceKey}");
}

/// <summary>
/// Handlers with no platform view behind them: they let the window, the shell and each page run.
/// </summary>
class ElementStandIn() : ElementHandler<IElement, object>(new PropertyMapper<IElement, ElementStandIn>())
{
    protected override object CreatePlatformElement() => new();
}

class ViewStandIn() : ViewHandler<IView, object>(new PropertyMapper<IView, ViewStandIn>())
{
    protected override object CreatePlatformView() => new();
}
