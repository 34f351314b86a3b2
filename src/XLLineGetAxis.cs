using System.Drawing;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Input.Custom;
using RhinoDoc = Rhino.RhinoDoc;
using Point3d = Rhino.Geometry.Point3d;

namespace XL_Line
{
    // Custom GetPoint that previews the axis line chosen with an arrow key,
    // or otherwise the infinite line through the start point and the cursor.
    public class XLLineGetAxis : GetPoint
    {
        /// <summary>
        /// Colours are ARGB, with the first value giving the alpha, so both lines draw slightly
        /// transparent.
        /// </summary>
        private static readonly Color PreviewColor = Color.FromArgb(220, 80, 200, 255);
        private static readonly Color GuideColor   = Color.FromArgb(180, 200, 200, 200);

        private readonly Point3d  _startPt;
        private readonly RhinoDoc _doc;

        public XLLineGetAxis(Point3d startPt, RhinoDoc doc)
        {
            _startPt = startPt;
            _doc     = doc;
            // Sets the base point so the picked point is measured from the start point.
            SetBasePoint(startPt, true);
        }

        protected override void OnDynamicDraw(GetPointDrawEventArgs e)
        {
            // Read on each redraw, so a key press takes effect at the next draw.
            int key = XL_LineCommand.CurrentAxisKey;   // set by XL_LineCommand.OnArrowKey

            if (key != 0)
            {
                // Draw a full preview along the chosen axis.
                Vector3d dir = XL_LineCommand.AxisFromKey(key);
                string   label = XL_LineCommand.AxisNameFromKey(key);
                var bbox = _doc.Views.ActiveView.ActiveViewport.GetFrustumBoundingBox();
                // Preview reach is one diagonal on each side, shorter than the line that gets
                // added, which uses two.
                double   ext  = bbox.Diagonal.Length;
                dir.Unitize();

                // Draw line from start point, extending in both directions
                Point3d fromPt = _startPt - dir * ext;
                Point3d toPt   = _startPt + dir * ext;

                e.Display.DrawLine(fromPt, toPt, PreviewColor, thickness: 2);
                e.Display.DrawDot(_startPt, "[ " + label + " Axis ]");
            }
            else
            {
                // Regular XL preview: highlight the elastic-band segment.
                Point3d curPt = e.CurrentPoint;
                // Skips the preview while the cursor sits on the start point, where the line has
                // no direction.
                if (curPt.DistanceTo(_startPt) > _doc.ModelAbsoluteTolerance)
                {
                    try
                    {
                        e.Display.DrawLine(_startPt, curPt, GuideColor, thickness: 1);

                        var xli      = new InfiniteLine(new Line(_startPt, curPt));
                        Curve infCrv = xli.MakeInfinite();
                        if (infCrv is not null && infCrv.IsValid)
                            e.Display.DrawCurve(infCrv, PreviewColor, thickness: 1);
                    }
                    catch { /* ignore preview errors during mouse-move */ }
                }
            }

            e.Display.DrawPoint(_startPt, PointStyle.ActivePoint, 5, Color.White);

            base.OnDynamicDraw(e);
        }
    }
}
