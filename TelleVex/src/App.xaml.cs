namespace TelleVex
{
    public partial class App : System.Windows.Application
    {
    }
}
