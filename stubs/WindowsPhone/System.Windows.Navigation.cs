// Stand-in for Silverlight's System.Windows.Navigation: what a navigation hands its handlers.
namespace System.Windows.Navigation
{
    /// <summary>
    /// Empty here, where Silverlight's carries the navigation's Uri and content.
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}
