/*
 * Starts the app by loading its XAML resources, then shows a new AppShell as the main page.
 */
namespace RennoRen
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new AppShell();
        }
    }
}
