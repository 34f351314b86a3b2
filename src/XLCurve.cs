/*
 * Builds straight curves through the point pt, sized from the active viewport's frustum bounding
 * box. createLine flattens that box to a world-XY rectangle and joins opposite edge midpoints.
 * createHorizontal and createVertical move one of those lines onto pt, and Create3DLine runs along
 * a given axis instead.
 */
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using System.Linq;
using Rhino.Collections;

namespace XL_Line
{
    public class XLCurve
    {
        public string Horizontal;
        public string Vertical;
        public Point3d pt;

        public XLCurve(Point3d pt)
        {
            this.pt = pt;
        }
        public Curve createHorizontal()
        {
            RhinoViewport activeViewport = RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport;

            RhinoApp.WriteLine("Horizontal");

            BoundingBox bbox = activeViewport.GetFrustumBoundingBox();

            Rectangle3d rect = new Rectangle3d(Plane.WorldXY, bbox.Min, bbox.Max);

            var lines = createLine(rect);

            // Moving the midpoint onto pt keeps length and direction: the line (10,2)-(0,2) has
            // midpoint (5,2), so for pt (3,7) the shift is (-2,5), giving (8,7)-(-2,7).
            Transform translate = Transform.Translation(pt - lines[1].PointAtNormalizedLength(0.5));
            var horizontalLine = lines[1];
            horizontalLine.Transform(translate);
            return horizontalLine;
        }

        public Curve createVertical()
        {
            // Viewport and 3D space calculations
            RhinoViewport activeViewport = RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport;
            RhinoApp.WriteLine("Vertical");

            BoundingBox bbox = activeViewport.GetFrustumBoundingBox();

            Rectangle3d rect = new Rectangle3d(Plane.WorldXY, bbox.Min, bbox.Max);

            var lines = createLine(rect);

            Transform translate = Transform.Translation(pt - lines[0].PointAtNormalizedLength(0.5));
            var verticalLine = lines[0];
            verticalLine.Transform(translate);
            return verticalLine;
        }

        // Create a line along a given axis, passing through pt and reaching well past the view.
        public Curve Create3DLine(Vector3d axisDirection)
        {
            var doc = RhinoDoc.ActiveDoc;
            var bbox = doc.Views.ActiveView.ActiveViewport.GetFrustumBoundingBox();
            double extendDist = bbox.Diagonal.Length * 2.0;
            axisDirection.Unitize();
            Line line = new Line(pt - axisDirection * extendDist, pt + axisDirection * extendDist);
            return line.ToNurbsCurve();
        }

        public RhinoList<Curve> createLine(Rectangle3d rect)
        {
            // Take the midpoints of the rectangle's edges
            var edges = rect.ToNurbsCurve().DuplicateSegments();

            RhinoList<Point3d> points = new RhinoList<Point3d>();
            foreach (var c in edges)
            {
                points.Add(c.PointAtNormalizedLength(0.5));
            }

            // Edge midpoints come bottom, right, top, left; for a box from (0,0) to (10,4) they
            // are (5,0), (10,2), (5,4), (0,2). The first line is parallel to Y and the second
            // parallel to X.
            var vertical = new Line(points[0], points[2]);
            var horizontal = new Line(points[1], points[3]);

            var curves = new RhinoList<Curve>();
            curves.Add(vertical.ToNurbsCurve());
            curves.Add(horizontal.ToNurbsCurve());

            return curves;
        }
    }
}
