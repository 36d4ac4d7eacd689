/*
 * Copies each WPF PointCollection into a List<DoubleVertice> of its own, keeping point order. All
 * the lists come back in one materialized List, so the result can be enumerated many times without
 * reading the source again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ContourLibrary.Data;

namespace ContourLibrary.Extension
{
    public static class PointCollectionToDoubleVerticeEnumeration
    {
        public static IEnumerable<IEnumerable<DoubleVertice>> GetDoubleVerticeEnumeration(this IEnumerable<PointCollection> pointCollectionEnumeration)
        {
            var doubleVerticeCollection = new List<IEnumerable<DoubleVertice>>();
            List<DoubleVertice> doubleVertices;
            foreach(var collection in pointCollectionEnumeration)
            {
                doubleVertices = new List<DoubleVertice>();
                doubleVertices.AddRange(collection.Select(point => new DoubleVertice{X = point.X, Y = point.Y}));
                doubleVerticeCollection.Add(doubleVertices);
            }

            return doubleVerticeCollection;
        }
    }
}
