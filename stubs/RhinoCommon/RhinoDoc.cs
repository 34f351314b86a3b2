// Stand-in for the Rhino host (RhinoCommon): the document with its layers, objects and one top
// view, written from the plug-in's calls. Geometry, layers and attributes are Rhino3dm's.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;

namespace Rhino
{
    public class RhinoDoc
    {
        public static RhinoDoc ActiveDoc { get; set; }
        public LayerTable Layers { get; } = new LayerTable();
        public ObjectTable Objects { get; } = new ObjectTable();
        public ViewTable Views { get; } = new ViewTable();
        public double ModelAbsoluteTolerance => 0.001;

        public ObjectAttributes CreateDefaultAttributes() =>
            new ObjectAttributes { LayerIndex = Layers.CurrentLayer.Index };
    }
}

namespace Rhino.UI
{
    // Reached by the plug-in as ApplicationSettings.AppearanceSettings with Rhino.UI imported.
    public static class ApplicationSettings
    {
        public static class AppearanceSettings
        {
            public static Color GridThickLineColor => Color.FromArgb(140, 140, 140);
        }
    }
}

namespace Rhino.DocObjects
{
    public class RhinoObject
    {
        internal RhinoObject(GeometryBase geometry, ObjectAttributes attributes)
        {
            Geometry = geometry;
            Attributes = attributes;
        }

        public GeometryBase Geometry { get; }
        public ObjectAttributes Attributes { get; }
        internal bool IsSelected { get; private set; }
        public void Select(bool on) => IsSelected = on;
    }
}

namespace Rhino.DocObjects.Tables
{
    public class LayerTable
    {
        private readonly List<Layer> layers = new List<Layer>();
        public LayerTable() => Add("Default", Color.Black);

        public Layer this[int index] => layers[index];
        public Layer CurrentLayer => layers[0];
        public Layer FindName(string name) => layers.FirstOrDefault(layer => layer.Name == name);

        public int Add(string name, Color color)
        {
            layers.Add(new Layer { Name = name, Color = color, Index = layers.Count });
            return layers.Count - 1;
        }
    }

    public class ObjectTable : IEnumerable<RhinoObject>
    {
        private readonly List<RhinoObject> objects = new List<RhinoObject>();

        // Like the host, adds no missing or invalid curve.
        public void AddCurve(Curve curve, ObjectAttributes attributes)
        {
            if (curve?.IsValid == true) objects.Add(new RhinoObject(curve, attributes));
        }

        public RhinoObject[] FindByLayer(Layer layer) => objects.Where(o => o.Attributes.LayerIndex == layer.Index).ToArray();
        public RhinoObject[] GetSelectedObjects(bool includeLights, bool includeGrips) => objects.Where(o => o.IsSelected).ToArray();
        public bool Delete(RhinoObject obj) => objects.Remove(obj);
        public IEnumerator<RhinoObject> GetEnumerator() => objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ViewTable
    {
        public RhinoView ActiveView { get; } = new RhinoView();
        // While a point is being picked, a redraw runs its dynamic drawing again at the cursor.
        public void Redraw() => Input.Custom.GetPoint.Active?.DrawAtCursor();
    }
}

namespace Rhino.Display
{
    public class RhinoView
    {
        public RhinoViewport ActiveViewport { get; } = new RhinoViewport();
    }

    // A top view of world XY, 100 wide and 60 high around the origin.
    public class RhinoViewport
    {
        public ConstructionPlane GetConstructionPlane() => new ConstructionPlane { Plane = Plane.WorldXY };
        public BoundingBox GetFrustumBoundingBox() => new BoundingBox(-50, -30, 0, 50, 30, 0);
    }
}
