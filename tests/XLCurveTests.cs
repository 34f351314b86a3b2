using Rhino.Collections;
using Rhino.Geometry;
using Xunit;

namespace XL_Line.Tests
{
    public class XLCurveTests : HostTest
    {
        /// <summary>
        /// An entry of "1" previews the vertical line and "2" the horizontal one; with an empty
        /// list nothing is drawn, but the typed point still comes back.
        /// </summary>
        [Theory]
        [InlineData("1", "DrawCurve (3,-26,0) to (3,34,0)")]
        [InlineData("2", "DrawCurve (53,4,0) to (-47,4,0)")]
        [InlineData(null, null)]
        public void GetXLCurvePreviewsTheLineThroughTheCursor(string entry, string draw)
        {
            var list = new RhinoList<string>();
            if (entry != null) list.Add(entry);
            var getter = new GetXLCurve(list);
            Typed(() => getter.Get(), "3,4,0");
            Assert.Equal(new Point3d(3, 4, 0), getter.Point());
            if (draw == null)
                Assert.DoesNotContain("Draw", Output);
            else
                Assert.Contains(draw, Output);
        }

        [Fact]
        public void TheViewMidLinesMoveToThePointAndAxisLinesReachTwoDiagonals()
        {
            var xlCurve = new XLCurve(new Point3d(3, 4, 0));
            Assert.Equal("(3,-26,0) to (3,34,0)", Ends(xlCurve.createVertical()));
            Assert.Equal("(53,4,0) to (-47,4,0)", Ends(xlCurve.createHorizontal()));
            // The view's diagonal is √(100²+60²) ≈ 116.619, so 233.238 each way from the point is
            // two diagonals.
            Assert.Equal("(3,4,-233.238) to (3,4,233.238)", Ends(xlCurve.Create3DLine(new Vector3d(0, 0, 5))));
            var rect = new Rectangle3d(Plane.WorldXY, new Point3d(0, 0, 0), new Point3d(10, 4, 0));
            // A 10 by 4 rectangle has its mid lines at x 5 and y 2, and both builders must give
            // them in that order.
            foreach (var lines in new[] { xlCurve.createLine(rect), new XL_LineCommand().createLine(rect) })
            {
                Assert.Equal("(5,0,0) to (5,4,0)", Ends(lines[0]));
                Assert.Equal("(10,2,0) to (0,2,0)", Ends(lines[1]));
            }
        }
    }
}
