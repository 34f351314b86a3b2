using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using System.Drawing;
using RhinoApp = Rhino.RhinoApp;
using Rhino.Collections;
using Rhino.UI;
using Keys = System.Windows.Forms.Keys;

namespace XL_Line
{
    public class XL_LineCommand : Command
    {
        // Arrow-key axis choice — set by the keyboard hook, read by RunCommand
        // after Get() returns and by the preview while picking.
        internal static volatile int CurrentAxisKey;
        public XL_LineCommand()
        {
            Instance = this;
        }

        ///<summary>The only instance of the XL_LineCommand command.</summary>
        public static XL_LineCommand Instance { get; private set; }

        public override string EnglishName => "XLLine";

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            var getStartPoint = new GetPoint();
            getStartPoint.SetCommandPrompt("Pick start point for XL Line");
            getStartPoint.Get();

            if (getStartPoint.CommandResult() != Result.Success)
                return getStartPoint.CommandResult();

            Point3d startPoint = getStartPoint.Point();
            // Reset before each run so a key pressed in an earlier run does not preset the axis.
            CurrentAxisKey = 0;

            // ↑  = Z (vertical in Rhino), ↓ = Y (depth), ← or → = X (horizontal).
            RhinoApp.KeyboardEvent += OnArrowKey;

            var getEndPoint = new XLLineGetAxis(startPoint, doc);
            getEndPoint.SetCommandPrompt(
                "Select axis [X/Y/Z] or pick second point  (↑=Z  ↓=Y  ←/→=X, then Enter)");
            // Accepting nothing lets Enter finish the pick after an arrow key has chosen the axis.
            getEndPoint.AcceptNothing(true);
            getEndPoint.AddOption("X");
            getEndPoint.AddOption("Y");
            getEndPoint.AddOption("Z");

            var res = getEndPoint.Get();

            // Unhooked right after Get returns, so arrow keys only count while the second point is
            // being picked.
            RhinoApp.KeyboardEvent -= OnArrowKey;

            Vector3d axisDirection = Vector3d.Unset;

            // Precedence: a clicked option wins, then an arrow key, and only then a picked point;
            // with an arrow key held, a picked point is ignored in favour of the axis. Escape still
            // cancels.
            if (res == GetResult.Option)
            {
                string opt = getEndPoint.Option().EnglishName;
                if (opt == "X") axisDirection = Vector3d.XAxis;
                else if (opt == "Y") axisDirection = Vector3d.YAxis;
                else if (opt == "Z") axisDirection = Vector3d.ZAxis;
            }
            else if (CurrentAxisKey != 0 && res != GetResult.Cancel)
            {
                axisDirection = AxisFromKey(CurrentAxisKey);
            }
            else if (res == GetResult.Point)
            {
                // Second point picked with no axis chosen — create an infinite line through the two points.
                var construct = getEndPoint.Point();
                var xLInfiniteLine = new InfiniteLine(new Line(startPoint, construct)) { Enabled = true };
                Curve infiniteline = xLInfiniteLine.MakeInfinite();
                var att = new AttributesCustom(
                    "InfitiyLine",
                    ApplicationSettings.AppearanceSettings.GridThickLineColor,
                    infiniteline, "Ref");
                doc.Objects.AddCurve(infiniteline, att.CreateObjectAttributes());
                doc.Views.Redraw();
                return Result.Success;
            }
            else
            {
                return Result.Cancel;
            }

            if (axisDirection != Vector3d.Unset)
            {
                var xLCurve = new XLCurve(startPoint);
                Curve axisLine = xLCurve.Create3DLine(axisDirection);
                var att = new AttributesCustom(
                    "InfitiyLine",
                    ApplicationSettings.AppearanceSettings.GridThickLineColor,
                    axisLine, "3DLine");
                doc.Objects.AddCurve(axisLine, att.CreateObjectAttributes());
                doc.Views.Redraw();
            }
            return Result.Success;
        }

        // Key event handler — normalises the key code and stores it in the static field.
        private static void OnArrowKey(int key)
        {
            // Two codes map to each direction, and both left and right mean X.
            int normalised = NormalizeArrowKey(key);
            if (normalised == 0) return;
            CurrentAxisKey = normalised;
            // Redraw at once so the preview switches to the new axis without waiting for the mouse
            // to move.
            RhinoDoc.ActiveDoc?.Views.Redraw();
        }

        // Maps the arrow-key codes to 38 (up), 40 (down) or 37 (left/right); other keys give 0.
        private static int NormalizeArrowKey(int key)
        {
            switch (key)
            {
                case (int)Keys.Up: case 126: return (int)Keys.Up;
                case (int)Keys.Down: case 125: return (int)Keys.Down;
                case (int)Keys.Left: case (int)Keys.Right: case 123: case 124: return (int)Keys.Left;
                default: return 0;
            }
        }

        internal static Vector3d AxisFromKey(int key) =>
            key == (int)Keys.Up ? Vector3d.ZAxis :
            key == (int)Keys.Down ? Vector3d.YAxis :
                        Vector3d.XAxis;   // Keys.Left = ← or →

        internal static string AxisNameFromKey(int key) =>
            key == (int)Keys.Up ? "Z" :
            key == (int)Keys.Down ? "Y" : "X";

        public RhinoList<Curve> createLine(Rectangle3d rect)
        {
            // Take the midpoints of the rectangle's edges
            var edges = rect.ToNurbsCurve().DuplicateSegments();

            RhinoList<Point3d> points = new RhinoList<Point3d>();

            foreach (var c in edges)
            {
                points.Add(c.PointAtNormalizedLength(0.5));
            }

            var vertical = new Line(points[0], points[2]);
            var horizontal = new Line(points[1], points[3]);

            var curves = new RhinoList<Curve>();
            curves.Add(vertical.ToNurbsCurve());
            curves.Add(horizontal.ToNurbsCurve());

            return curves;
        }

    }
}
