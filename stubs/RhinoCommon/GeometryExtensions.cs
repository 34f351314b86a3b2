// Stand-in for the Rhino host (RhinoCommon): the members that the plug-in calls on geometry and
// attributes and that Rhino3dm lacks, as extension members over Rhino3dm's types.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Rhino.Collections;
using Rhino.DocObjects;
using Rhino.Geometry.Intersect;

namespace Rhino.Geometry
{
    public class CurveLineEvent
    {
        internal CurveLineEvent(Point3d pointA) => PointA = pointA;
        public Point3d PointA { get; }
    }

    public static class GeometryExtensions
    {
        private static readonly ConditionalWeakTable<ObjectAttributes, ArchivableDictionary> userDictionaries =
            new ConditionalWeakTable<ObjectAttributes, ArchivableDictionary>();

        extension(ObjectAttributes attributes)
        {
            public ArchivableDictionary UserDictionary => userDictionaries.GetValue(attributes, _ => new ArchivableDictionary());
        }

        extension(Curve curve)
        {
            // One curve a span, so the sides of a polyline such as a rectangle, in order.
            public Curve[] DuplicateSegments() =>
                Enumerable.Range(0, curve.SpanCount).Select(i => curve.Trim(curve.SpanDomain(i))).ToArray();

            // The point at that fraction of the arc length, measured along 256 chords of the curve.
            public Point3d PointAtNormalizedLength(double length)
            {
                var points = Enumerable.Range(0, 257).Select(i => curve.PointAt(curve.Domain.ParameterAt(i / 256.0))).ToArray();
                double rest = length * Enumerable.Range(1, 256).Sum(i => points[i - 1].DistanceTo(points[i]));
                for (int i = 1; i < points.Length; i++)
                {
                    double chord = points[i - 1].DistanceTo(points[i]);
                    if (chord > 0 && chord >= rest)
                        return points[i - 1] + (points[i] - points[i - 1]) * (rest / chord);
                    rest -= chord;
                }
                return points[points.Length - 1];
            }
        }

        extension(Intersection)
        {
            // Where the curve's segments, taken as straight, meet the infinite line within
            // tolerance: one event a point, in the curve's order.
            public static CurveLineEvent[] CurveLine(Curve curve, Line line, double tolerance, double overlapTolerance)
            {
                var events = new List<CurveLineEvent>();
                foreach (var segment in curve.DuplicateSegments())
                {
                    var side = new Line(segment.PointAtStart, segment.PointAtEnd);
                    if (!Intersection.LineLine(side, line, out double a, out _))
                        continue;
                    Point3d point = side.PointAt(System.Math.Max(0, System.Math.Min(1, a)));
                    if (line.DistanceTo(point, false) <= tolerance && !events.Any(e => e.PointA.DistanceTo(point) <= tolerance))
                        events.Add(new CurveLineEvent(point));
                }
                return events.ToArray();
            }
        }
    }
}
