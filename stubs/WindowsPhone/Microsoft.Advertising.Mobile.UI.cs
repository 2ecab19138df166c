// Stand-in for the ad control: the ad service can't be had here, so it serves nothing.
using System.Windows;

namespace Microsoft.Advertising.Mobile.UI
{
    /// <summary>
    /// Serves no ads and only keeps the two IDs, where the real AdControl uses them to request and
    /// show ads.
    /// </summary>
    public class AdControl : FrameworkElement
    {
        public string ApplicationId { get; set; }

        public string AdUnitId { get; set; }
    }
}
