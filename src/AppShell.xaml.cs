/*
 * Shell page whose constructor only builds what its paired XAML markup declares.
 */
namespace RennoRen
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
