/*
 * A page-and-position key that sorts by page first and by position within the page second, used to
 * order cached barcodes.
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
    public class PositionOnPage : System.IComparable<PositionOnPage>
    {
        public PositionOnPage(int position, int page)
        {
            Position = position;
            Page = page;
        }

        /// <summary>
        /// Page 1 position 90 sorts before page 2 position 5.
        /// </summary>
        public int CompareTo(PositionOnPage other)
        {
            if (Page > other.Page)
                return 1;

            if (Page < other.Page)
                return -1;

            if (Position > other.Position)
                return 1;

            if (Position < other.Position)
                return -1;

            return 0;
        }

        public int Position;
        public int Page;
    }
}
