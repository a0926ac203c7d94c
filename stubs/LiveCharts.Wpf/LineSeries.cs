// Stand-in for LiveCharts.Wpf 0.9, which no registry here serves: the line series and point
// geometry that DiverField.WpfClient.ViewModels's DataGraphViewModel sets. It holds what a view needs to draw the line.
using System.Windows;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public class LineSeries
    {
        public string Title { get; set; }
        public object Values { get; set; }
        public bool DataLabels { get; set; }
        public Geometry PointGeometry { get; set; }
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double LineSmoothness { get; set; }
    }

    public static class DefaultGeometries
    {
        public static readonly Geometry Circle = new EllipseGeometry(new Point(0, 0), 0.5, 0.5);
    }
}
