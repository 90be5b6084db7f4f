// Stand-in for the Windows Phone (Silverlight) controls, input and media: only the members that CountIT and its views use.
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;
using Microsoft.Devices;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
        public object Background { get; set; }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl { }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void Tap() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class CheckBox : ContentControl
    {
        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get => field;
            set
            {
                // Null counts as unchecked here and raises Unchecked, whereas the Silverlight
                // CheckBox raises Indeterminate for null.
                if (field != value)
                {
                    field = value;
                    (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
                }
            }
        } = false;
    }

    public class Slider : Control
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        /// <summary>
        /// Value is stored as given, even outside Minimum and Maximum, whereas the Silverlight
        /// Slider keeps it inside that range.
        /// </summary>
        public double Value { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
        public event EventHandler<Input.KeyEventArgs> KeyDown;

        internal void Press(Input.KeyEventArgs e) => KeyDown?.Invoke(this, e);
    }

    [ContentProperty("Inlines")]
    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public List<Run> Inlines { get; } = new List<Run>();
    }

    [ContentProperty("Children")]
    public class StackPanel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
    }
}

namespace System.Windows.Documents
{
    public class Run
    {
        public string Text { get; set; }
    }
}

namespace System.Windows.Input
{
    public enum Key
    {
        Unknown, Back, Delete,
        D0, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public class KeyEventArgs : EventArgs
    {
        public Key Key { get; init; }
        public bool Handled { get; set; }
    }
}

namespace System.Windows.Media
{
    public static class CompositionTarget
    {
        public static event EventHandler Rendering;

        internal static void Render() => Rendering?.Invoke(null, EventArgs.Empty);
    }

    public class VideoBrush
    {
        internal PhotoCamera Camera;
        public CompositeTransform RelativeTransform { get; set; }

        public void SetSource(PhotoCamera camera) => Camera = camera;
    }

    public class CompositeTransform
    {
        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public double Rotation { get; set; }
    }

    public class EllipseGeometry { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage { }
}

namespace System.Windows.Shapes
{
    public class Path { }
}
