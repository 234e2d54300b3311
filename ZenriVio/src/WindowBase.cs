/*
 * Declares an empty WPF window base class that adds nothing to Window.
 */
namespace ZenriVio
{
    public class WindowBase : System.Windows.Window
    {
    }
}
