// Stand-in for the phone: it starts the app on the start page of its manifest, shows the page
// as lines of text and delivers the user's taps, its Start and Back buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using RaptorAttack;

namespace Phone
{
    public class Handset
    {
        readonly Uri startPage;
        App app;

        public Handset()
        {
            var manifest = XElement.Load(typeof(App).Assembly.GetManifestResourceStream("WMAppManifest.xml"));
            startPage = new Uri("/" + (string)manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage"), UriKind.Relative);
            app = new App();
            Run(() =>
            {
                PhoneApplicationService.Current.OnLaunching();
                app.RootFrame.Navigate(startPage);
            });
        }

        public PhoneApplicationPage Page
        {
            get { return (PhoneApplicationPage)((PhoneApplicationFrame)Application.Current.RootVisual).Content; }
        }

        // The page's texts, then its buttons numbered from 1
        public List<string> Screen()
        {
            var elements = Tree(Page).ToList();
            var lines = elements.OfType<TextBlock>().Select(textBlock => textBlock.Text).ToList();
            lines.AddRange(elements.OfType<Button>().Select((button, i) => (i + 1) + ": " + button.Content));
            return lines;
        }

        // A number taps that button, start leaves the app and comes back; anything else is ignored
        public void Press(string key)
        {
            int number;
            var buttons = Tree(Page).OfType<Button>().ToList();
            if (int.TryParse(key, out number) && number >= 1 && number <= buttons.Count)
                Run(() => buttons[number - 1].OnClick());
            else if (key == "start")
                Start();
        }

        // The user leaves for the Start screen and comes back to the tombstoned app
        void Start()
        {
            // A phone reactivates a tombstoned app on the page it left, but this one always comes
            // back on the manifest's start page, handed a copy of the State of the page that was
            // shown.
            var page = Page;
            Run(() =>
            {
                app.RootFrame.Leave();
                PhoneApplicationService.Current.OnDeactivated();
            });
            app = new App();
            Run(() =>
            {
                PhoneApplicationService.Current.OnActivated();
                app.RootFrame.Navigate(startPage, page.State);
            });
        }

        /// <summary>
        /// Always closes the app, whereas on a phone Back first returns through the pages in the
        /// frame's back stack and closes the app only from the first page.
        /// </summary>
        public void Back()
        {
            Run(() =>
            {
                app.RootFrame.Leave();
                PhoneApplicationService.Current.OnClosing();
            });
        }

        // An exception escaping a handler goes to Application.UnhandledException; unhandled, it ends the app
        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception) when (Application.Current.OnUnhandledException(exception))
            {
            }
        }

        static IEnumerable<FrameworkElement> Tree(object element)
        {
            var frameworkElement = element as FrameworkElement;
            if (frameworkElement == null)
                yield break;
            yield return frameworkElement;
            var children = element is Panel ? ((Panel)element).Children.Cast<object>() : new[] { (element as ContentControl)?.Content };
            foreach (var child in children)
                foreach (var descendant in Tree(child))
                    yield return descendant;
        }
    }

    public static class Program
    {
        public static void Main()
        {
            var handset = new Handset();
            while (true)
            {
                foreach (var line in handset.Screen())
                    Console.WriteLine(line);
                Console.WriteLine();
                var key = Console.ReadLine();
                if (key == null || key.Trim() == "back")
                {
                    handset.Back();
                    return;
                }
                handset.Press(key.Trim());
            }
        }
    }
}
