/*
 * Immutable rectangle given by its top-left X, Y and its Width, Height. ResizableFrame also uses
 * it for offsets, where Width and Height are signed size changes.
 */
using System.Windows;

namespace BELTEZO.Plugins2017.BL.GarlaNia.UI.Views.CustomControls.Support
{
    /// <summary>
    /// Прямоугольная область (позиция и размер)
    /// </summary>
    public class Area
    {
        #region Construction and destruction methods

        public Area(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        #endregion

        #region Properties

        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }

        #endregion

        #region Public methods

        public Point GetCenterPoint()
        {
            // Midpoint of the rectangle, e.g. X=10 and Width=30 give a center X of 25.
            return new Point(X + Width / 2, Y + Height / 2);
        }

        #endregion
    }
}
