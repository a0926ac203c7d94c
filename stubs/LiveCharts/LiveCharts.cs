// Stand-in for LiveCharts 0.9 (the core assembly), which no registry here serves: the chart values,
// series collection and X/Y mapper that DiverField.WpfClient.ViewModels's DataGraphViewModel builds. It holds the data and the
// mapping for a view to draw; it draws nothing itself.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LiveCharts.Configurations;

namespace LiveCharts
{
    public class ChartValues<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> values)
        {
            foreach (var value in values)
                Add(value);
        }
    }

    /// <summary>
    /// The series of one chart; each point is placed by the mapper the collection was made with.
    /// </summary>
    public class SeriesCollection : ObservableCollection<object>
    {
        public object Configuration { get; set; }

        public SeriesCollection(object configuration)
        {
            Configuration = configuration;
        }
    }
}

namespace LiveCharts.Configurations
{
    public static class Mappers
    {
        public static CartesianMapper<T> Xy<T>()
        {
            return new CartesianMapper<T>();
        }
    }

    /// <summary>
    /// Maps a point of type T to its X and Y values.
    /// </summary>
    public class CartesianMapper<T>
    {
        public Func<T, double> XMapper { get; private set; }
        public Func<T, double> YMapper { get; private set; }

        public CartesianMapper<T> X(Func<T, double> mapper)
        {
            XMapper = mapper;
            return this;
        }

        public CartesianMapper<T> Y(Func<T, double> mapper)
        {
            YMapper = mapper;
            return this;
        }
    }
}
