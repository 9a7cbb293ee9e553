/*
 * Describes which cells of a three-by-three lane grid an obstacle occupies: three rows (top,
 * neutral and bottom) by three columns (left, center and right). AtPosition reads one cell by grid
 * coordinates, the Is helpers test whole rows or columns, and IsHittingAtPaths tests the single
 * cell where the player's vertical and horizontal paths meet. WorldObjectController uses
 * AtPosition to draw its gizmo grid and IsHittingAtPaths for its static-coverage hit tests.
 */
using SolreVio;
using UnityEngine;

[System.Serializable]
public class MultiBool
{
    [System.Serializable]
    public class B2D9x9
    {
        public bool topLeft;
        public bool topCenter;
        public bool topRight;

        public bool neutralLeft;
        public bool neutralCenter;
        public bool neutralRight;

        public bool bottomLeft;
        public bool bottomCenter;
        public bool bottomRight;

        /// <summary>
        /// x is the column, 0 to 2 from left to right; y is the row, with 0 bottom, 1 neutral and 2
        /// top, so AtPosition(0, 2) is topLeft. Coordinates outside 0 to 2 return false.
        /// </summary>
        public bool AtPosition(int x, int y)
        {
            if (x == 0 && y == 2)
                return topLeft;

            if (x == 1 && y == 2)
                return topCenter;

            if (x == 2 && y == 2)
                return topRight;

            if (x == 0 && y == 1)
                return neutralLeft;

            if (x == 1 && y == 1)
                return neutralCenter;

            if (x == 2 && y == 1)
                return neutralRight;

            if (x == 0 && y == 0)
                return bottomLeft;

            if (x == 1 && y == 0)
                return bottomCenter;

            if (x == 2 && y == 0)
                return bottomRight;

            return false;
        }

        /// <summary>
        /// The six helpers below OR together the three cells of one row or column; for example,
        /// IsLeft is true if any left-column cell is set.
        /// </summary>
        public bool IsTop()
        {
            return topLeft || topCenter || topRight;
        }

        public bool IsNeutral()
        {
            return neutralLeft || neutralCenter || neutralRight;
        }

        public bool IsBottom()
        {
            return bottomLeft || bottomCenter || bottomRight;
        }

        public bool IsLeft()
        {
            return topLeft || neutralLeft || bottomLeft;
        }

        public bool IsCenter()
        {
            return topCenter || neutralCenter || bottomCenter;
        }

        public bool IsRight()
        {
            return topRight || neutralRight || bottomRight;
        }

        /// <summary>
        /// up maps to the top row, neutral to the neutral row and down to the bottom row. Because
        /// the enums run down 0, neutral 1, up 2 and left 0, center 1, right 2, the result equals
        /// AtPosition((int)horizontalPath, (int)verticalPath).
        /// </summary>
        public bool IsHittingAtPaths(VerticalPath verticalPath, HorizontalPath horizontalPath)
        {
            if (topLeft && verticalPath == VerticalPath.up && horizontalPath == HorizontalPath.left)
                return true;

            if (topCenter && verticalPath == VerticalPath.up && horizontalPath == HorizontalPath.center)
                return true;

            if (topRight && verticalPath == VerticalPath.up && horizontalPath == HorizontalPath.right)
                return true;

            if (neutralLeft && verticalPath == VerticalPath.neutral && horizontalPath == HorizontalPath.left)
                return true;

            if (neutralCenter && verticalPath == VerticalPath.neutral && horizontalPath == HorizontalPath.center)
                return true;

            if (neutralRight && verticalPath == VerticalPath.neutral && horizontalPath == HorizontalPath.right)
                return true;

            if (bottomLeft && verticalPath == VerticalPath.down && horizontalPath == HorizontalPath.left)
                return true;

            if (bottomCenter && verticalPath == VerticalPath.down && horizontalPath == HorizontalPath.center)
                return true;

            if (bottomRight && verticalPath == VerticalPath.down && horizontalPath == HorizontalPath.right)
                return true;

            return false;
        }
    }
}
