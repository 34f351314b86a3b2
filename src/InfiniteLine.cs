using Rhino;
using Rhino.Collections;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.UI;
using System;
using System.Linq;
using IDisposable = System.IDisposable;
using Point3d = Rhino.Geometry.Point3d;

namespace XL_Line
{
    public class InfiniteLine : MouseCallback
    {
        public Line line { get; set; }
        public InfiniteLine(Line line)
        {
            this.line = line;
        }
        /// <summary>
        /// Returns the line where the construction plane meets the vertical plane holding the
        /// picked line, so the result lies on the drawing plane.
        /// </summary>
        public Curve MakeInfinite()
        {
            var constructionPlane = doc.Views.ActiveView.ActiveViewport.GetConstructionPlane();
            BoundingBox bounding = doc.Views.ActiveView.ActiveViewport.GetFrustumBoundingBox();
            // This plane contains world Z, so a line whose direction is parallel to Z gives no
            // valid plane.
            Plane cpplane = new Plane(line.PointAt(0), line.Direction, Vector3d.ZAxis);
            Rhino.Geometry.Intersect.Intersection.PlanePlane(constructionPlane.Plane, cpplane, out Line intersection);
            // Extends both ends by the bounding box's area, a figure that grows with the square of
            // the view size and so reaches far past the view.
            intersection.Extend(bounding.Area, bounding.Area);
            return intersection.ToNurbsCurve();
        }

        /// <summary>
        /// Clips optline to the view's world-XY rectangle, using the first two intersection events
        /// as the ends; returns null when the line meets the rectangle at fewer than two points.
        /// </summary>
        public Curve createLine(BoundingBox bbox, Line optline)
        {
            Rectangle3d rect = new Rectangle3d(Plane.WorldXY, bbox.Min, bbox.Max);
            NurbsCurve crv = rect.ToNurbsCurve();
            var int_result = Rhino.Geometry.Intersect.Intersection.CurveLine(crv, optline, doc.ModelAbsoluteTolerance, doc.ModelAbsoluteTolerance);
            if (int_result.Length < 2) return null;
            Line clipped = new Line(int_result[0].PointA, int_result[1].PointA);
            return clipped.ToNurbsCurve();
        }

        public RhinoDoc doc = RhinoDoc.ActiveDoc;
        /// <summary>
        /// On a left double-click with an "InfitiyLine" curve selected first, replaces that curve
        /// with its view-clipped version on the same layer; a curve that misses the view stays.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseCallbackEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                doc.Views.Redraw();
                // The layer lookup and the name test must use the same spelling used when the
                // lines are added. FindName gives null while no such layer exists, and then no
                // line is on it.
                var layer = doc.Layers.FindName("InfitiyLine");
                RhinoObject[] rhinoObjects = layer == null ? Array.Empty<RhinoObject>() : doc.Objects.FindByLayer(layer);
                var objects = doc.Objects.GetSelectedObjects(false, false).ToList();
                var bbox = doc.Views.ActiveView.ActiveViewport.GetFrustumBoundingBox();
                if (objects.Count >= 1 && rhinoObjects.Length >= 1)
                {
                    if (objects[0].Attributes.Name == "InfitiyLine")
                    {
                        if (objects.Count >= 1)
                        {
                            var selected = (Curve)objects[0].Geometry;
                            var line = new Line(selected.PointAtStart, selected.PointAtEnd);
                            var infiniteLine = createLine(bbox, line);
                            if (infiniteLine != null)
                            {
                                var att = new AttributesCustom(
                                    "InfitiyLine",
                                    ApplicationSettings.AppearanceSettings.GridThickLineColor, infiniteLine, "Ref");
                                doc.Objects.AddCurve(infiniteLine, att.CreateObjectAttributes());
                                doc.Objects.Delete(objects[0]);
                                doc.Views.Redraw();
                            }
                        }
                    }
                }
            }
            doc.Views.Redraw();
            base.OnMouseDoubleClick(e);
        }


    }
}
