// Stand-in for Silverlight for Windows Phone's System.Windows.Controls and .Shapes: only what
// HappyTap uses, with no renderer and no layout, so layout properties are only stored.
using System;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace System.Windows.Controls
{
    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new List<UIElement>();
        }

        /// <summary>
        /// A plain list in this stub, where Silverlight's Panel uses a UIElementCollection.
        /// </summary>
        public List<UIElement> Children { get; private set; }
        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return Children; }
        }

        internal override string Shows()
        {
            var brush = Background as ImageBrush;
            var image = brush == null ? null : brush.ImageSource as BitmapImage;
            return image == null ? null : "background " + image.UriSource;
        }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = new DependencyProperty(typeof(int));
        public static readonly DependencyProperty ColumnProperty = new DependencyProperty(typeof(int));

        public Grid()
        {
            RowDefinitions = new List<RowDefinition>();
            ColumnDefinitions = new List<ColumnDefinition>();
        }

        public List<RowDefinition> RowDefinitions { get; private set; }
        public List<ColumnDefinition> ColumnDefinitions { get; private set; }
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    /// <summary>A row height or column width as its text gives it: "Auto", "*" or pixels.</summary>
    public struct GridLength
    {
        private readonly string text;

        internal GridLength(string text)
        {
            double pixels;
            // Only "Auto", "*" and plain numbers pass here; a weighted star such as "2*", which
            // Silverlight accepts, throws a FormatException in this stub.
            if (text != "Auto" && text != "*" && !double.TryParse(text, out pixels))
                throw new FormatException("Not a grid length: " + text);
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(typeof(double));
        public static readonly DependencyProperty TopProperty = new DependencyProperty(typeof(double));
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        /// <summary>
        /// Text starts as null in this stub, where Silverlight's starts as an empty string, so
        /// Shows throws for a TextBlock that was never given text.
        /// </summary>
        public string Text { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }

        internal override string Shows()
        {
            return "\"" + Text.Replace("\n", "\\n") + "\"";
        }
    }

    [ContentProperty("Content")]
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return Content is UIElement ? new[] { (UIElement)Content } : new UIElement[0]; }
        }

        internal override string Shows()
        {
            return Content is string ? "\"" + Content + "\"" : null;
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal override void Tap()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    [ContentProperty("Content")]
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return Content == null ? new UIElement[0] : new[] { Content }; }
        }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; }

        internal override string Shows()
        {
            var image = Source as BitmapImage;
            return image == null ? null : image.UriSource.ToString();
        }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
        public Brush Fill { get; set; }
    }
}
