/*
 * Stores a rectangle of table cells by its top and bottom row indices and its left and right
 * column indices.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public struct CellRange
    {
        /// <summary>
        /// Bounds are stored exactly as given; nothing checks that TopRow lies above BottomRow or
        /// that the indices are non-negative.
        /// </summary>
        public CellRange(int topRow, int leftColumn, int bottomRow, int rightColumn)
        {
            TopRow = topRow;
            LeftColumn = leftColumn;
            BottomRow = bottomRow;
            RightColumn = rightColumn;
        }

        public int TopRow { get; }

        public int LeftColumn { get; }

        public int BottomRow { get; }

        public int RightColumn { get; }
    }
}
