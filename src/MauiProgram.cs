namespace RennoRen;

public static class MauiProgram
{
    /// <summary>
    /// Called by the phone's platform layer to build the app.
    /// </summary>
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();
        return builder.Build();
    }
}
