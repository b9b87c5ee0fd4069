/*
 * Holds a crop area as two corner points that may lie in any order. Width and Height are derived
 * from the distance between the points. GetRectangle turns the points into a normalized Rectangle
 * whose location is the top-left corner, and SetRectangle stores a Rectangle back as two points.
 */
using System;
using System.Drawing;

namespace Galtarix.Eclipse.ImagesViewers
{
    public class CropRectangle
    {
        private Point _p1 = Point.Empty;
        private Point _p2 = Point.Empty;
        public CropRectangle(Point p1, Point p2)
        {
            _p1 = p1;
            _p2 = p2;
        }

        /// <summary>
        /// X and Y read and write P1 only, so setting them moves one corner and changes Width or
        /// Height rather than shifting the whole area.
        /// </summary>
        public int X
        {
            get
            {
                return _p1.X;
            }
            set
            {
                _p1.X = value;
            }
        }
        public int Y
        {
            get
            {
                return _p1.Y;
            }
            set
            {
                _p1.Y = value;
            }
        }
        public int Width
        {
            get
            {
                return Math.Abs(_p1.X - _p2.X);
            }
            // Moves whichever corner has the larger X and keeps the smaller edge fixed: with
            // P1.X=50, P2.X=10 and value 20, P1.X becomes 30. When the X values are equal, P2
            // moves.
            set
            {
                if (_p1.X > _p2.X)
                {
                    // P1.X is the higher value
                    _p1.X = _p2.X + value;
                }
                else
                {
                    // P2.X is the higher value
                    _p2.X = _p1.X + value;
                }
            }
        }
        public int Height
        {
            get
            {
                return Math.Abs(_p1.Y - _p2.Y);
            }
            set
            {
                if (_p1.Y > _p2.Y)
                {
                    // P1.Y is the higher value
                    _p1.Y = _p2.Y + value;
                }
                else
                {
                    // P2.Y is the higher value
                    _p2.Y = _p1.Y + value;
                }
            }
        }

        public CropRectangle(Point p1, Size s)
        {
            _p1 = p1;
            _p2.X = p1.X + s.Width;
            _p2.Y = p1.Y + s.Height;
        }
        public CropRectangle() { }

        public Point P1
        {
            get { return _p1; }
            set { _p1 = value; }
        }
        public Point P2
        {
            get { return _p2; }
            set { _p2 = value; }
        }

        public Rectangle GetRectangle()
        {
            // Normalizes the corners: P1=(50,40) and P2=(10,20) give X=10, Y=20, Width=40,
            // Height=20.
            Rectangle r = new Rectangle();
            try
            {
                r.X = Math.Min(_p1.X, _p2.X);
                r.Y = Math.Min(_p1.Y, _p2.Y);
                r.Width = Math.Abs(_p1.X - _p2.X);
                r.Height = Math.Abs(_p1.Y - _p2.Y);
            }
            catch { }
            return r;
        }
        internal void SetRectangle(Rectangle rect)
        {
            try
            {
                // P1 becomes the rectangle's location and P2 its opposite corner.
                _p1.X = rect.Location.X;
                _p1.Y = rect.Location.Y;
                _p2.X = rect.Location.X + rect.Width;
                _p2.Y = rect.Location.Y + rect.Height;
            }
            catch { }
        }
    }
}
