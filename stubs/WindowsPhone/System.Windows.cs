// Stand-in for Silverlight's System.Windows: the application, its elements and the XAML loader.
// It draws nothing: what no stand-in type declares in the XAML is skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        // The names that x:Name gives in this element's XAML
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            object element;
            return names.TryGetValue(name, out element) ? element : null;
        }

        /// <summary>
        /// Raised here only for a page, when the frame navigates to it; Silverlight raises Loaded
        /// for every element once it joins the live visual tree.
        /// </summary>
        internal void OnLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }
    }

    public class Application
    {
        static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; private set; }

        public UIElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
            ApplicationLifetimeObjects = new List<object>();
        }

        // Raises UnhandledException for an exception that escaped a handler; true when it was handled
        internal bool OnUnhandledException(Exception exception)
        {
            // The exception is not handed on: Silverlight's args carry it as ExceptionObject,
            // while these hold only Handled.
            var args = new ApplicationUnhandledExceptionEventArgs();
            if (UnhandledException != null)
                UnhandledException(this, args);
            return args.Handled;
        }

        // Reads a XAML file that the assembly embeds, null when it has none
        internal static XElement ReadXaml(Assembly assembly, string path)
        {
            var stream = assembly.GetManifestResourceStream(path);
            return stream == null ? null : XElement.Load(stream);
        }

        // The type of the class that a XAML file's x:Class names
        internal static Type ClassOf(Assembly assembly, XElement xaml)
        {
            return assembly.GetType((string)xaml.Attribute(Xaml + "Class"), true);
        }

        // Builds the elements of "/Assembly;component/File.xaml" under the component
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Fill(component, ReadXaml(Assembly.Load(parts[0]), parts[1]), component);
        }

        static object Create(XElement element, object component)
        {
            var ns = element.Name.NamespaceName;
            var clrNamespace = ns == Presentation ? "System.Windows.Controls" : ns.Split(';')[0].Substring("clr-namespace:".Length);
            var target = Activator.CreateInstance(typeof(Application).Assembly.GetType(clrNamespace + "." + element.Name.LocalName, true));
            Fill(target, element, component);
            return target;
        }

        static void Fill(object target, XElement element, object component)
        {
            var type = target.GetType();
            foreach (var attribute in element.Attributes())
            {
                var name = attribute.Name.LocalName;
                var property = type.GetProperty(name);
                var handler = type.GetEvent(name);
                if (attribute.Name == Xaml + "Name")
                    ((FrameworkElement)component).names[attribute.Value] = target;
                else if (attribute.Name.Namespace != XNamespace.None)
                    continue;
                else if (handler != null)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                else if (property != null && (property.PropertyType == typeof(string) || property.PropertyType == typeof(object)) && !attribute.Value.StartsWith("{"))
                    property.SetValue(target, attribute.Value);
            }
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                if (dot >= 0)
                {
                    // A property element: filled when it is a list that the type declares
                    var property = type.GetProperty(child.Name.LocalName.Substring(dot + 1));
                    var list = property == null ? null : property.GetValue(target) as IList;
                    if (list != null)
                        foreach (var item in child.Elements())
                            list.Add(Create(item, component));
                }
                else if (target is Panel)
                    ((Panel)target).Children.Add((UIElement)Create(child, component));
                else
                    ((ContentControl)target).Content = Create(child, component);
            }
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; private set; }

        public SilverlightHost()
        {
            Settings = new Settings();
        }
    }

    public class Settings
    {
        /// <summary>
        /// Only stored; on a phone, true shows the frame-rate counters on screen.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}
