/*
 * Immutable rectangle of top-left X, Y and Width, Height whose only computed result is its center
 * point.
 */
using System.Windows;

namespace GarlaNia.UI.Views.CustomControls.Support
{
    public class Area
    {
        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }

        public Area(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public Point GetCenterPoint()
        {
            // E.g. Y=0 and Height=40 give a center Y of 20.
            return new Point(X + Width / 2, Y + Height / 2);
        }
    }
}
