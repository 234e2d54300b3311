namespace AldeTro
{
    public partial class App : System.Windows.Application
    {
    }
}
