// Stand-ins for the small UWP namespaces Windows.UI.Xaml.Media, .Shapes and .Data, which cannot be had off
// Windows: brushes, the line shape and the value converter interface. They hold values; they render nothing.
using System;

namespace Windows.UI.Xaml.Media
{
    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public Color Color { get; set; }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }
    }
}

namespace Windows.UI.Xaml.Shapes
{
    public class Line : FrameworkElement
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
        public Media.Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
    }
}

namespace Windows.UI.Xaml.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, string language);
        object ConvertBack(object value, Type targetType, object parameter, string language);
    }
}
