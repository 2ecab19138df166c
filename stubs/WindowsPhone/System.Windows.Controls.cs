// Stand-in for Silverlight's System.Windows.Controls: the elements that the app's XAML holds.
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; private set; }

        public Panel()
        {
            Children = new List<UIElement>();
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        /// <summary>
        /// Null until set, where Silverlight's TextBlock starts with an empty string.
        /// </summary>
        public string Text { get; set; }
    }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        // A tap on the button
        internal void OnClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }
}
