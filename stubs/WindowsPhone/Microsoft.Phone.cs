// Stand-in for Microsoft.Phone: the phone's page, its frame and the application service.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public IDictionary<string, object> State { get; internal set; }

        public PhoneApplicationPage()
        {
            State = new Dictionary<string, object>();
        }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Unlike Silverlight's frame, which navigates asynchronously and keeps a back stack, this
        /// one shows the new page before returning and keeps no history.
        /// </summary>
        public bool Navigate(Uri source)
        {
            return Navigate(source, null);
        }

        // Shows the page of the XAML at the URI; a page coming back after a tombstone gets the State it saved
        internal bool Navigate(Uri source, IDictionary<string, object> state)
        {
            var assembly = Application.Current.GetType().Assembly;
            var xaml = Application.ReadXaml(assembly, source.OriginalString.TrimStart('/'));
            if (xaml == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(Application.ClassOf(assembly, xaml));
            if (state != null)
                page.State = new Dictionary<string, object>(state);
            Leave();
            Content = page;
            page.OnNavigatedTo(new NavigationEventArgs());
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
            page.OnLoaded();
            return true;
        }

        // The page that is shown is left
        internal void Leave()
        {
            var page = Content as PhoneApplicationPage;
            if (page != null)
                page.OnNavigatedFrom(new NavigationEventArgs());
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; private set; }

        /// <summary>
        /// Only stored here; on a phone, Disabled stops the screen from locking while the user is
        /// idle.
        /// </summary>
        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        public PhoneApplicationService()
        {
            Current = this;
        }

        internal void OnLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        internal void OnActivated()
        {
            if (Activated != null)
                Activated(this, new ActivatedEventArgs());
        }

        internal void OnDeactivated()
        {
            if (Deactivated != null)
                Deactivated(this, new DeactivatedEventArgs());
        }

        internal void OnClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }
}
