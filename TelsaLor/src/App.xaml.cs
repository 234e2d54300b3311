namespace TelsaLor
{
    public partial class App : System.Windows.Application
    {
    }
}
