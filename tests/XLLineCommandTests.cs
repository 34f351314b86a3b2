using System.Linq;
using System.Windows.Forms;
using Rhino.Geometry;
using Rhino.UI;
using Xunit;

namespace XL_Line.Tests
{
    public class XLLineCommandTests : HostTest
    {
        /// <summary>
        /// Both the new layer and the object take the grid's thick-line colour.
        /// </summary>
        private static readonly string GridGrey = ApplicationSettings.AppearanceSettings.GridThickLineColor.ToString();

        [Fact]
        public void LoadsAndRunsByName()
        {
            Assert.NotNull(XL_LinePlugin.Instance);
            Assert.True(RunXLLine("0,0,0", "10,5,0"));
            Assert.Contains("Pick start point for XL Line", Output);
            Assert.Contains("XLLine: Success", Output);
        }

        [Fact]
        public void TwoPointsAddTheLineThroughThemPastTheView()
        {
            RunXLLine("0,0,0", "10,5,0");
            var obj = Single();
            var curve = (Curve)obj.Geometry;
            foreach (var end in new[] { curve.PointAtStart, curve.PointAtEnd })
            {
                // The line through (0,0,0) and (10,5,0) has slope 1/2, so every end keeps y = x/2
                // while lying beyond 1000 on opposite sides of the origin.
                Assert.Equal(end.X / 2, end.Y, 6);
                Assert.Equal(0, end.Z);
                Assert.True(System.Math.Abs(end.X) > 1000);
            }
            Assert.True(curve.PointAtStart.X * curve.PointAtEnd.X < 0);
            var layer = Doc.Layers[obj.Attributes.LayerIndex];
            // The name and the layer are both expected to be "InfitiyLine", spelled exactly as
            // here.
            Assert.Equal(("InfitiyLine", "InfitiyLine", GridGrey, GridGrey), (obj.Attributes.Name, layer.Name, layer.Color.ToString(), obj.Attributes.ObjectColor.ToString()));
            Assert.Equal(System.Drawing.Color.Black.ToArgb(), obj.Attributes.PlotColor.ToArgb());
            Assert.Equal("Ref", Type(obj));
        }

        [Fact]
        public void TheLayerIsMadeOnceOverTwoRuns()
        {
            RunXLLine("0,0,0", "10,5,0");
            // The second run picks the Y option, so it adds through the option path rather than a
            // second point.
            RunXLLine("1,2,0", "Y");
            Assert.Equal(2, Doc.Objects.Count());
            Assert.Single(Doc.Objects.Select(o => o.Attributes.LayerIndex).Distinct());
            Assert.Equal("InfitiyLine", Doc.Layers[Doc.Objects.First().Attributes.LayerIndex].Name);
        }

        /// <summary>
        /// From (1,2,0), X runs from 1−233.238 = −232.238 to 1+233.238 = 234.238, and Y and Z shift
        /// their own coordinate the same way.
        /// </summary>
        [Theory]
        [InlineData("X", "(-232.238,2,0) to (234.238,2,0)")]
        [InlineData("Y", "(1,-231.238,0) to (1,235.238,0)")]
        [InlineData("Z", "(1,2,-233.238) to (1,2,233.238)")]
        public void AnOptionAddsTheAxisLineThroughTheStartPoint(string option, string ends)
        {
            Assert.True(RunXLLine("1,2,0", option));
            var obj = Single();
            Assert.Equal(ends, Ends(obj));
            Assert.Equal("3DLine", Type(obj));
        }

        /// <summary>
        /// "A" maps to no axis, so the Enter that follows cancels, the run returns false and
        /// nothing is added.
        /// </summary>
        [Theory]
        [InlineData("Up", "Z")]
        [InlineData("F15", "Z")]
        [InlineData("Down", "Y")]
        [InlineData("F14", "Y")]
        [InlineData("Left", "X")]
        [InlineData("Right", "X")]
        [InlineData("F12", "X")]
        [InlineData("F13", "X")]
        [InlineData("A", null)]
        public void AnArrowKeyThenEnterChoosesItsAxis(string key, string axis)
        {
            // F12 to F15 carry the Mac arrow codes 123 to 126.
            Assert.Equal(axis != null, RunXLLine("1,2,0", key, ""));
            if (axis == null)
            {
                Assert.Empty(Doc.Objects);
                return;
            }
            // The tangent is a unit vector along the positive axis, so exactly one component is 1.
            var direction = ((Curve)Single().Geometry).TangentAtStart;
            Assert.Equal(axis == "X" ? 1 : 0, direction.X, 9);
            Assert.Equal(axis == "Y" ? 1 : 0, direction.Y, 9);
            Assert.Equal(axis == "Z" ? 1 : 0, direction.Z, 9);
        }

        /// <summary>
        /// Up then the X option gives the X line; Up then a point gives the Z line, not the line
        /// through the point.
        /// </summary>
        [Theory]
        [InlineData("(-232.238,2,0) to (234.238,2,0)", "1,2,0", "Up", "X")]
        [InlineData("(1,2,-233.238) to (1,2,233.238)", "1,2,0", "Up", "10,5,0")]
        public void AnOptionWinsOverAKeyAndAKeyOverAPoint(string ends, params string[] input)
        {
            RunXLLine(input);
            Assert.Equal(ends, Ends(Single()));
        }

        /// <summary>
        /// The cases are Escape at the first prompt, Enter with no axis chosen, and Escape after an
        /// arrow key.
        /// </summary>
        [Theory]
        [InlineData("Escape")]
        [InlineData("1,2,0", "")]
        [InlineData("1,2,0", "Up", "Escape")]
        public void EscapeOrEnterWithNoAxisCancels(params string[] input)
        {
            Assert.False(RunXLLine(input));
            Assert.Contains("XLLine: Cancel", Output);
            Assert.Empty(Doc.Objects);
        }

        [Fact]
        public void ThePreviewShowsTheGuideAndTheInfiniteLine()
        {
            RunXLLine("0,0,0", "10,5,0");
            Assert.Contains("DrawLine (0,0,0) to (10,5,0)", Output);
            Assert.Contains("DrawCurve " + Ends(Single()), Output);
            Assert.Contains("DrawPoint (0,0,0)", Output);
        }

        [Fact]
        public void ThePreviewAfterAnArrowKeyShowsTheAxisAndItsDot()
        {
            // The preview draws the Z axis one view diagonal (116.619) each way and labels the
            // start point with a dot.
            RunXLLine("1,2,0", "Up", "");
            Assert.Contains("DrawLine (1,2,-116.619) to (1,2,116.619)", Output);
            Assert.Contains("DrawDot (1,2,0) Color [Black] \"[ Z Axis ]\"", Output);
        }

        [Fact]
        public void NoPreviewWhileTheCursorSitsOnTheStartPoint()
        {
            // Picking the start point again is a zero-length guide, so only the start point is
            // drawn.
            RunXLLine("1,2,0", "1,2,0");
            Assert.DoesNotContain("DrawLine", Output);
            Assert.DoesNotContain("DrawCurve", Output);
            Assert.Contains("DrawPoint (1,2,0)", Output);
        }

        /// <summary>
        /// The slope-1/2 line through the origin leaves the view at x ±50, where y is ±25, inside
        /// ±30. So it is cut to those two ends while keeping its name, layer and type.
        /// </summary>
        [Fact]
        public void ALeftDoubleClickClipsTheSelectedLineToTheView()
        {
            RunXLLine("0,0,0", "10,5,0");
            Single().Select(true);
            MouseCallback.SendDoubleClick(MouseButtons.Left);
            var obj = Single();
            Assert.Equal("(50,25,0) to (-50,-25,0)", Ends(obj));
            Assert.Equal(("InfitiyLine", "InfitiyLine", "Ref"), (obj.Attributes.Name, Doc.Layers[obj.Attributes.LayerIndex].Name, Type(obj)));
        }

        /// <summary>
        /// The cases are a right button, a line that is not selected, and a line at y 100, which
        /// lies outside the view's ±30. Assert.Same shows the object was not replaced.
        /// </summary>
        [Theory]
        [InlineData(true, MouseButtons.Right, "0,0,0", "10,5,0")]
        [InlineData(false, MouseButtons.Left, "0,0,0", "10,5,0")]
        [InlineData(true, MouseButtons.Left, "0,100,0", "10,100,0")]
        public void ARightDoubleClickNoneSelectedOrALineOffTheViewChangesNothing(bool selected, MouseButtons button, params string[] input)
        {
            RunXLLine(input);
            var before = Single();
            before.Select(selected);
            MouseCallback.SendDoubleClick(button);
            Assert.Same(before, Single());
        }
    }
}
