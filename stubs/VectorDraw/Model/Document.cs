// Stand-in for VectorDraw's document and layout model: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
    public partial class vdLayout : vdTableItem
    {
        public vdLayout() { Entities = new vdEntities(); }
        public vdLayout(vdDocument doc) : this() { Document = doc; Entities.Document = doc; }
        public vdEntities Entities { get; }
        public Color BkColorEx { get; set; } = Color.Black;
        public Color BkGradientColor { get; set; } = Color.Empty;
        public double BkGradientAngle { get; set; }
        [JsonIgnore] public int CurveResolution { get => Globals.CurveResolution; set => Globals.CurveResolution = value; }
    }

    public partial class vdDocument
    {
        [Flags] public enum LockLayerMethodEnum { ApplyUnLockLayers = 1, WarningMessageBox = 2, TransparentMessageForLockLayers = 4 }

        readonly Dictionary<int, vdFigure> ids = new Dictionary<int, vdFigure>();
        int nextId = 1;
        vdLayout active;
        vdLayer activeLayer;

        public vdDocument() { ClearAll(); EnsureDefaults(); }

        public vdLayout Model { get; private set; }
        /// <summary>The paper layouts (Model is not among them).</summary>
        public vdLayouts LayOuts { get; private set; }
        public vdLayout ActiveLayOut { get => active ?? Model; set { active = value ?? Model; RaiseChanged(null); } }
        /// <summary>The layout user actions work on (the active one).</summary>
        public vdLayout ActionLayout => ActiveLayOut;
        /// <summary>Entities of the active layout.</summary>
        public vdEntities Entities => ActiveLayOut.Entities;
        public vdLayers Layers { get; private set; }
        public vdBlocks Blocks { get; private set; }
        public vdTextstyles TextStyles { get; private set; }
        public vdDimstyles DimStyles { get; private set; }
        public vdLineTypes LineTypes { get; private set; }
        public vdImages Images { get; private set; }
        public vdLights Lights { get; private set; }
        public vdXProperties XProperties { get; private set; }
        public vdLayer ActiveLayer { get => activeLayer ?? (activeLayer = Layers.Add("0")); set => activeLayer = value; }
        public vdTextstyle ActiveTextStyle { get; set; }
        public vdDimstyle ActiveDimStyle { get; set; }
        public vdFileProperties FileProperties { get; } = new vdFileProperties();
        public string FileName { get; set; } = "";
        /// <summary>False only for a drawing read from a file that declares an older format version.</summary>
        public bool IsNewFormat { get; internal set; } = true;

        public bool OrthoMode { get; set; }
        public bool GridMode { get; set; }
        public bool SnapMode { get; set; }
        public OsnapMode osnapMode { get; set; }
        public PickEntityMode EntitySelectMode { get; set; }
        /// <summary>Folders (';'-separated) searched for fonts and support files.</summary>
        public string SupportPath { get; set; } = "";
        public double MouseWheelZoomScale { get; set; } = 1.2;
        public Color EdgeColor { get; set; } = Color.Black;
        public bool RenderShowPolyHatch { get; set; } = true;
        public bool PenCapsSquare { get; set; }
        public bool ShowUCSAxis { get; set; }
        public bool EnableAutoFocus { get; set; }
        public bool EnableToolTips { get; set; }
        public bool EnableUrls { get; set; }
        public int PointStyleMode { get; set; }
        public double PointStyleSize { get; set; } = 10;

        /// <summary>Raised when a figure (or null: anything) changed and the view should repaint.</summary>
        internal event Action<vdFigure> Changed;
        internal void RaiseChanged(vdFigure f) => Changed?.Invoke(f);

        /// <summary>Gives the figure its Id (keeping a read Id when it is still free).</summary>
        internal void Register(vdFigure f)
        {
            if (f.Document == null) f.Document = this;
            int id = f.RawId;
            if (id > 0 && ids.TryGetValue(id, out var other) && other == f) return;
            if (id <= 0 || ids.ContainsKey(id)) id = nextId;
            f.Id = id; ids[id] = f; nextId = Math.Max(nextId, id + 1);
        }

        /// <summary>Empties the document: no layouts content, tables or blocks.</summary>
        public void ClearAll()
        {
            ids.Clear(); nextId = 1;
            Layers = new vdLayers { Document = this }; Blocks = new vdBlocks { Document = this }; TextStyles = new vdTextstyles { Document = this };
            DimStyles = new vdDimstyles { Document = this }; LineTypes = new vdLineTypes { Document = this }; Images = new vdImages { Document = this };
            Lights = new vdLights(); XProperties = new vdXProperties();
            Model = new vdLayout(this) { Name = "Model" }; LayOuts = new vdLayouts { Document = this };
            active = null; activeLayer = null; ActiveTextStyle = null; ActiveDimStyle = null; FileName = ""; IsNewFormat = true;
        }

        /// <summary>Makes sure layer "0", text style "Standard", dim style "Standard" and line type "Solid" exist and are current.</summary>
        public void EnsureDefaults()
        {
            var l0 = Layers.Add("0");
            if (activeLayer == null || !Layers.Contains(activeLayer)) activeLayer = l0;
            var st = TextStyles.Add("Standard");
            if (ActiveTextStyle == null) ActiveTextStyle = st;
            var ds = DimStyles.Add("Standard");
            if (ds.TextStyle == null) ds.TextStyle = st;
            if (ActiveDimStyle == null) ActiveDimStyle = ds;
            LineTypes.Add("Solid");
        }

        IEnumerable<vdFigure> AllFigures(IEnumerable<vdFigure> list) => list.Where(f => !f.Deleted).SelectMany(f => new[] { f }.Concat(f is vdInsert i ? i.Attributes.Cast<vdFigure>() : f is vdMText m ? m.mLines.SelectMany(x => x) : Enumerable.Empty<vdFigure>()));

        /// <summary>Drops deleted figures, blocks no layout uses, unused text / dim styles and layers no figure is on
        /// (layer "0", "Standard" and the current items stay).</summary>
        public void Purge()
        {
            var layouts = new[] { Model }.Concat(LayOuts).ToList();
            foreach (var l in layouts) foreach (var f in l.Entities.Where(f => f.Deleted).ToList()) l.Entities.RemoveItem(f);
            var usedBlocks = new HashSet<vdBlock>();
            var todo = new Stack<IEnumerable<vdFigure>>(layouts.Select(l => (IEnumerable<vdFigure>)l.Entities));
            var figs = new List<vdFigure>();
            while (todo.Count > 0)
                foreach (var f in AllFigures(todo.Pop()))
                {
                    figs.Add(f);
                    if (f is vdInsert ins && ins.Block != null && usedBlocks.Add(ins.Block)) todo.Push(ins.Block.Entities);
                }
            foreach (var d in DimStyles) if (d.ArrowBlock != null && usedBlocks.Add(d.ArrowBlock)) figs.AddRange(d.ArrowBlock.Entities);
            foreach (var b in Blocks.Where(b => !usedBlocks.Contains(b)).ToList()) Blocks.RemoveItem(b);
            var usedDims = new HashSet<vdDimstyle>(figs.OfType<vdDimension>().Select(d => d.Style)) { ActiveDimStyle };
            foreach (var d in DimStyles.Where(d => !usedDims.Contains(d) && d.Name != "Standard").ToList()) DimStyles.RemoveItem(d);
            var usedStyles = new HashSet<vdTextstyle>(figs.OfType<vdText>().Select(t => t.Style).Concat(DimStyles.Select(d => d.TextStyle))) { ActiveTextStyle };
            foreach (var t in TextStyles.Where(t => !usedStyles.Contains(t) && t.Name != "Standard").ToList()) TextStyles.RemoveItem(t);
            var usedLayers = new HashSet<vdLayer>(figs.Select(f => f.Layer)) { ActiveLayer };
            foreach (var l in Layers.Where(l => !usedLayers.Contains(l) && l.Name != "0").ToList()) Layers.RemoveItem(l);
        }

        /// <summary>Refreshes figures that cache derived data (multi-line texts).</summary>
        public void Update()
        {
            foreach (var l in new[] { Model }.Concat(LayOuts)) foreach (var f in l.Entities) f.Update();
            foreach (var b in Blocks) foreach (var f in b.Entities) f.Update();
            RaiseChanged(null);
        }

        /// <summary>Replaces the content with the drawing file; false (content unchanged) when it can't be read.</summary>
        public bool Open(string path)
        {
            if (!DrawingFile.Open(this, path)) return false;
            FileName = path;
            RaiseChanged(null);
            return true;
        }

        public bool SaveAs(string path)
        {
            try { DrawingFile.Save(this, path); FileName = path; return true; }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException) { return false; }
        }

        /// <summary>Loads the file as an external-reference block (ExternalReferencePath = file) and inserts it at insPt into target;
        /// null when the file can't be read.</summary>
        public vdInsert XrefAttach(string file, gPoint insPt, vdEntities target)
        {
            var blk = DrawingFile.LoadAsBlock(this, file, true);
            if (blk == null) return null;
            var ins = new vdInsert(this, blk, new gPoint(insPt ?? new gPoint()), 0, 1, 1, 1);
            (target ?? Entities).Add(ins);
            return ins;
        }

        /// <summary>SHX files on the SupportPath; big fonts (Asian) are those whose header says "bigfont".</summary>
        public StringArray GetSHXFonts() => ShxFiles(false);
        public StringArray GetBigSHXFonts() => ShxFiles(true);
        StringArray ShxFiles(bool big)
        {
            var r = new StringArray();
            foreach (var dir in (SupportPath ?? "").Split(';').Where(Directory.Exists))
                foreach (var f in Directory.GetFiles(dir, "*.shx"))
                {
                    var head = new byte[40];
                    try { using (var s = File.OpenRead(f)) s.Read(head, 0, head.Length); } catch (IOException) { continue; }
                    if (Encoding.ASCII.GetString(head).IndexOf("bigfont", StringComparison.OrdinalIgnoreCase) >= 0 == big) r.Add(Path.GetFileName(f));
                }
            return r;
        }
    }
}
