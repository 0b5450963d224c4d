// Stand-in for VectorDraw's figure base class and the entity collections: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdPrimaries
{
    public enum VisibilityEnum { Visible, Invisible }

    /// <summary>Base of every entity. The geometry is in the derived classes' public properties (world coordinates).</summary>
    public abstract class vdFigure
    {
        int id;
        /// <summary>Unique in the document; given when the figure first meets a document.</summary>
        [JsonProperty]
        public int Id { get { if (id == 0 && Document != null) Document.Register(this); return id; } internal set => id = value; }
        internal int RawId => id;
        public ulong HandleId => (ulong)Id;
        [JsonIgnore] public vdDocument Document { get; internal set; }
        public vdLayer Layer { get; set; }
        public vdColor PenColor { get; set; } = new vdColor();
        vdLineType lineType;
        /// <summary>The layer's line type unless set.</summary>
        [JsonIgnore] public vdLineType LineType { get => lineType ?? Layer?.LineType ?? Document?.LineTypes.Solid; set => lineType = value; }
        [JsonProperty("LineType")] vdLineType OwnLineType { get => lineType; set => lineType = value; }
        public double LineTypeScale { get; set; } = 1;
        public VdConstLineWeight LineWeight { get; set; } = VdConstLineWeight.ByLayer;
        public double PenWidth { get; set; }
        [JsonIgnore] public bool HighLight { get; set; }
        [JsonIgnore] public bool Deleted { get; set; }
        public bool FastVisible { get; set; } = true;
        public VisibilityEnum Visibility { get; set; }
        /// <summary>Drawn on top of everything else.</summary>
        public bool FrontAll { get; set; }
        public vdXProperties XProperties { get; set; } = new vdXProperties();
        /// <summary>Extra properties as JSON text ({"name": value, ...}); "" when none.</summary>
        public string Props { get; set; } = "";

        public vdXProperties GetXProperties()
        {
            if (string.IsNullOrEmpty(Props)) return XProperties;
            try { return DrawingFile.ParseXProperties(Props); } catch (JsonException) { return XProperties; }
        }
        public vdXProperties GetPropsXProperties() => GetXProperties();
        /// <summary>Ties the figure to the document without adding it to any list.</summary>
        public void SetUnRegisterDocument(vdDocument doc) => Document = doc;
        /// <summary>Takes the document's current layer, text style and ByLayer pen.</summary>
        public virtual void setDocumentDefaults()
        {
            if (Document == null) return;
            Layer = Document.ActiveLayer;
            PenColor = new vdColor();
            LineWeight = VdConstLineWeight.ByLayer;
        }
        public void Update() => OnUpdate();
        internal virtual void OnUpdate() { }
        public void Invalidate() => Document?.RaiseChanged(this);

        /// <summary>Visible: not deleted, not hidden, and its layer is on and not frozen.</summary>
        internal bool IsVisible => !Deleted && FastVisible && Visibility == VisibilityEnum.Visible && (Layer == null || Layer.On && !Layer.Frozen);
        /// <summary>The colour to draw with (ByLayer / ByBlock resolved; byBlock is the colour of the insert that holds the figure).</summary>
        internal Color DrawColor(Color? byBlock) => PenColor.Resolve(Layer, byBlock);
        internal VdConstLineWeight DrawLineWeight => LineWeight == VdConstLineWeight.ByLayer && Layer != null ? Layer.LineWeight : LineWeight;

        [JsonIgnore] public virtual Box BoundingBox { get { var b = new Box(); b.AddPoints(SnapPoints()); return b; } }
        public abstract void Transformby(Matrix m);
        /// <summary>End points and vertices (for object snap and the bounding box).</summary>
        internal abstract IEnumerable<gPoint> SnapPoints();
        /// <summary>2D distance from a world point to the figure's outline.</summary>
        internal virtual double DistanceTo(gPoint p) => Segments().Select(s => Globals.DistToSegment(p, s.Item1, s.Item2)).DefaultIfEmpty(double.MaxValue).Min();
        /// <summary>The outline as straight segments (curves flattened).</summary>
        internal virtual IEnumerable<Tuple<gPoint, gPoint>> Segments() { var p = SnapPoints().ToList(); for (int i = 1; i < p.Count; i++) yield return Tuple.Create(p[i - 1], p[i]); }
        /// <summary>Simpler figures the figure is made of (inserts, texts, dimensions); null when it has none.</summary>
        public virtual vdEntities Explode() => null;
        /// <summary>A deep copy (through the file format), tied to the same document but not in any list.</summary>
        internal vdFigure CloneFigure() => DrawingFile.CloneFigure(this);
    }
}

namespace VectorDraw.Professional.vdCollections
{
    /// <summary>Entities of a layout or block in draw order; a figure may sit in several lists.</summary>
    public class vdEntities : vdCollection<vdFigure>
    {
        internal vdDocument Document;
        internal vdBlock Block;
        public vdEntities() { }
        public void Add(vdFigure f) => AddItem(f);
        public override bool AddItem(vdFigure f)
        {
            if (f == null) return false;
            if (Document != null)
            {
                if (f.Document == null) f.Document = Document;
                if (f.Layer == null) f.Layer = Document.ActiveLayer;
                Document.Register(f);
            }
            items.Add(f);
            Document?.RaiseChanged(f);
            return true;
        }
        public vdFigure FindFromId(int id) => items.FirstOrDefault(f => f.RawId == id);
        /// <summary>Puts the figure first (drawn below the others) or last.</summary>
        public void ChangeOrder(vdFigure f, bool toBack)
        {
            if (f == null || !items.Remove(f)) return;
            if (toBack) items.Insert(0, f); else items.Add(f);
        }
        /// <summary>Sorts by Id, i.e. in the order the figures were made.</summary>
        public void Sort() { var s = items.OrderBy(f => f.Id).ToList(); items.Clear(); items.AddRange(s); }
        /// <summary>Extents of the figures; onlyVisible skips hidden ones, withDeleted keeps deleted ones.</summary>
        public Box GetBoundingBox(bool onlyVisible, bool withDeleted)
        {
            var b = new Box();
            foreach (var f in items)
                if ((withDeleted || !f.Deleted) && (!onlyVisible || f.IsVisible || withDeleted && f.Deleted)) b.AddBox(f.BoundingBox);
            return b;
        }
    }

    public class vdSelection : vdCollection<vdFigure>
    {
        internal vdDocument Document;
        public void Add(vdFigure f) => AddItem(f);
        public override bool AddItem(vdFigure f) => f != null && !items.Contains(f) && base.AddItem(f);
        public void SetUnRegisterDocument(vdDocument doc) => Document = doc;
        /// <summary>Fills the selection with the visible figures of the active layout inside (WindowBox) or touching (CrossingBox) the box of the points.</summary>
        public void Select(SelectingMode mode, gPoints pts)
        {
            if (Document?.ActiveLayOut == null || pts == null) return;
            var box = new Box(); box.AddPoints(pts);
            foreach (var f in Document.ActiveLayOut.Entities)
            {
                if (!f.IsVisible) continue;
                var fb = f.BoundingBox;
                if (mode == SelectingMode.WindowBox ? box.Contains2D(fb) : box.Intersects2D(fb) && (box.Contains2D(fb) || f.Segments().Any(s => SegmentTouchesBox(s.Item1, s.Item2, box)))) AddItem(f);
            }
        }
        static bool SegmentTouchesBox(gPoint a, gPoint b, Box box)
        {
            if (box.PointInBox(a) || box.PointInBox(b)) return true;
            var c = new[] { box.Min, new gPoint(box.Max.x, box.Min.y), box.Max, new gPoint(box.Min.x, box.Max.y) };
            for (int i = 0; i < 4; i++) if (SegmentsCross(a, b, c[i], c[(i + 1) % 4])) return true;
            return false;
        }
        static bool SegmentsCross(gPoint p1, gPoint p2, gPoint p3, gPoint p4)
        {
            double d(gPoint a, gPoint b, gPoint c) => (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
            double d1 = d(p3, p4, p1), d2 = d(p3, p4, p2), d3 = d(p1, p2, p3), d4 = d(p1, p2, p4);
            return d1 * d2 <= 0 && d3 * d4 <= 0;
        }
    }
}
