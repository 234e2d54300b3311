namespace QuaroRel
{
    public partial class App : System.Windows.Application
    {
    }
}
