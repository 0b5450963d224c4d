// Stand-in for VectorDraw's colours, table items (layers, styles, line types, blocks, images) and collections:
// written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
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
    /// <summary>Pen colour: ByLayer, ByBlock, an ACI index (1..255) or an RGB colour, with alpha (255 = opaque).</summary>
    public class vdColor
    {
        short index = 256;   // 256 ByLayer, 0 ByBlock, 1..255 ACI, -1 true colour
        Color rgb = Color.White;
        public vdColor() { }
        public vdColor(Color c) { SystemColor = c; }
        public bool ByLayer { get => index == 256; set { if (value) index = 256; else if (index == 256) index = 7; } }
        public bool ByBlock { get => index == 0; set { if (value) index = 0; else if (index == 0) index = 7; } }
        public short ColorIndex { set { index = value; if (value > 0 && value < 256) rgb = AciColor(value); } }
        public byte AlphaBlending { get; set; } = 255;
        public Color SystemColor
        {
            get => Color.FromArgb(AlphaBlending, index > 0 && index < 256 ? AciColor(index) : rgb);
            set { index = -1; rgb = Color.FromArgb(value.R, value.G, value.B); if (value.A != 255) AlphaBlending = value.A; }
        }
        public Color AsSystemColor() => SystemColor;
        public void FromSystemColor(Color c) => SystemColor = c;
        public void FromRGB(byte r, byte g, byte b) => SystemColor = Color.FromArgb(r, g, b);
        public byte Red => SystemColor.R;
        public byte Green => SystemColor.G;
        public byte Blue => SystemColor.B;
        /// <summary>Texture drawn on the faces of the figure, and its mapping.</summary>
        public vdImageDef MaterialImage { get; set; }
        public Matrix MaterialMatrix { get; set; }
        public object Clone() => new vdColor { index = index, rgb = rgb, AlphaBlending = AlphaBlending, MaterialImage = MaterialImage, MaterialMatrix = MaterialMatrix };
        /// <summary>The colour to draw with: ByLayer takes the layer's colour, ByBlock the given block colour (white when none).</summary>
        internal Color Resolve(vdLayer layer, Color? byBlock)
        {
            Color c = ByLayer ? (layer?.PenColor != null && !layer.PenColor.ByLayer ? layer.PenColor.Resolve(null, byBlock) : Color.White)
                : ByBlock ? byBlock ?? Color.White : SystemColor;
            return Color.FromArgb(Math.Min(AlphaBlending, c.A), c);
        }
        /// <summary>Text form used by the drawing files: "ByLayer", "ByBlock", an ACI index or "#RRGGBB", with ",alpha" when not opaque.</summary>
        public override string ToString()
        {
            string s = ByLayer ? "ByLayer" : ByBlock ? "ByBlock" : index > 0 ? index.ToString() : $"#{rgb.R:X2}{rgb.G:X2}{rgb.B:X2}";
            return AlphaBlending == 255 ? s : s + "," + AlphaBlending;
        }
        public static vdColor Parse(string s)
        {
            var c = new vdColor();
            var parts = (s ?? "ByLayer").Split(',');
            var p = parts[0].Trim();
            if (p.Equals("ByBlock", StringComparison.OrdinalIgnoreCase)) c.ByBlock = true;
            else if (p.StartsWith("#")) c.SystemColor = ColorTranslator.FromHtml(p);
            else if (short.TryParse(p, out short i)) c.ColorIndex = i;
            else if (!p.Equals("ByLayer", StringComparison.OrdinalIgnoreCase)) c.SystemColor = Color.FromName(p);
            if (parts.Length > 1) c.AlphaBlending = byte.Parse(parts[1].Trim());
            return c;
        }
        static readonly Color[] basic = { Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White, Color.FromArgb(128, 128, 128), Color.FromArgb(192, 192, 192) };
        /// <summary>ACI palette: 1-9 fixed, 10-249 hue wheel (24 hues x 5 shades x full/pale), 250-255 greys.</summary>
        internal static Color AciColor(int i)
        {
            if (i < 10) return basic[Math.Max(0, i)];
            if (i >= 250) { int g = 51 + (i - 250) * 41; return Color.FromArgb(g, g, g); }
            double h = (i / 10 - 1) * 15, v = new[] { 1, 0.8, 0.6, 0.5, 0.3 }[(i % 10) / 2], s = i % 2 == 0 ? 1 : 0.5;
            double c = v * s, x = c * (1 - Math.Abs(h / 60 % 2 - 1)), m = v - c;
            double[] rgb = h < 60 ? new[] { c, x, 0 } : h < 120 ? new[] { x, c, 0 } : h < 180 ? new[] { 0, c, x } : h < 240 ? new[] { 0, x, c } : h < 300 ? new[] { x, 0, c } : new[] { c, 0, x };
            return Color.FromArgb((int)((rgb[0] + m) * 255), (int)((rgb[1] + m) * 255), (int)((rgb[2] + m) * 255));
        }
    }

    /// <summary>An extra named value on a figure, table item or document.</summary>
    public class vdXProperty
    {
        public string Name { get; set; }
        public object PropValue { get; set; }
        public override string ToString() => Name;
    }

    /// <summary>Base of the named table items (layers, styles, line types, blocks, images, layouts).</summary>
    public abstract class vdTableItem
    {
        [JsonIgnore] internal vdDocument Document;
        public string Name { get; set; } = "";
        public vdXProperties XProperties { get; set; } = new vdXProperties();
        [JsonIgnore] public bool Deleted { get; set; }
        public void Update() { }
        public void Invalidate() => Document?.RaiseChanged(null);
        public override string ToString() => Name;
    }

    public class vdLayer : vdTableItem
    {
        public bool On { get; set; } = true;
        public bool Frozen { get; set; }
        public bool Lock { get; set; }
        public vdColor PenColor { get; set; } = new vdColor { ColorIndex = 7 };
        vdLineType lineType;
        /// <summary>Solid unless set.</summary>
        public vdLineType LineType { get => lineType ?? Document?.LineTypes.Solid; set => lineType = value; }
        public VdConstLineWeight LineWeight { get; set; } = VdConstLineWeight.Default;
    }

    public class vdTextstyle : vdTableItem
    {
        public vdTextstyle() { }
        public vdTextstyle(vdDocument doc) { Document = doc; }
        /// <summary>TrueType face or file name, or an .shx file.</summary>
        public string FontFile { get; set; } = "Arial";
        public string BigFontFile { get; set; } = "";
        public double Height { get; set; }
        public double WidthFactor { get; set; } = 1;
        [JsonIgnore] public bool IsSHX => (FontFile ?? "").EndsWith(".shx", StringComparison.OrdinalIgnoreCase);
    }

    public class vdDimstyle : vdTableItem
    {
        public vdTextstyle TextStyle { get; set; }
        public vdBlock ArrowBlock { get; set; }
        public double ArrowSize { get; set; } = 0.18;
        public double TextHeight { get; set; } = 0.18;
        public int DecimalPrecision { get; set; } = 4;
        public double ScaleFactor { get; set; } = 1;
        public LUnits.LUnitType DimLunit { get; set; }
        public LUnits.LZeroSuppression DimZin { get; set; }
    }

    public class LineTypeSegment
    {
        public vdTextstyle ShapeStyle { get; set; }
    }

    public class vdLineType : vdTableItem
    {
        public List<LineTypeSegment> Segments { get; set; } = new List<LineTypeSegment>();
    }

    public class vdLight
    {
        public bool Enable { get; set; } = true;
    }
}

namespace VectorDraw.Professional.vdObjects
{
    public class vdBlock : vdTableItem
    {
        public vdBlock() { Entities = new vdEntities { Block = this }; }
        internal void SetDocument(vdDocument doc) { Document = doc; Entities.Document = doc; }
        [JsonIgnore] public vdEntities Entities { get; }
        /// <summary>Block origin: it lands on the insertion point of an insert.</summary>
        public gPoint BasePoint { get; set; } = new gPoint();
        public bool IsXref { get; set; }
        public string ExternalReferencePath { get; set; }
        public bool XrefNeedFade { get; set; }
        public Color XrefFadeColor { get; set; } = Color.Gray;
        public void Dispose() { Entities.RemoveAll(); Deleted = true; }
    }

    /// <summary>Bitmap holder of an image definition.</summary>
    public class vdImageData
    {
        [JsonIgnore] public Image Bitmap { get; private set; }
        public void SelectImage(Image img) => Bitmap = img;
    }

    public class vdImageDef : vdTableItem
    {
        public vdImageDef() { }
        public vdImageDef(vdDocument doc, string name) { Document = doc; Name = name; }
        [JsonIgnore] public vdImageData Image { get; } = new vdImageData();
        /// <summary>PNG bytes kept in the document by EmbedImage.</summary>
        public byte[] Data
        {
            get => data;
            set { data = value; if (value != null) Image.SelectImage(System.Drawing.Image.FromStream(new MemoryStream(value))); }
        }
        byte[] data;
        public void EmbedImage()
        {
            if (Image.Bitmap == null) return;
            using (var ms = new MemoryStream()) { new Bitmap(Image.Bitmap).Save(ms, System.Drawing.Imaging.ImageFormat.Png); data = ms.ToArray(); }
        }
    }

    public class vdFileProperties
    {
        public grTextStyle.VdConstCodePage DefaultDrawingCodePage { get; set; }
    }
}

namespace VectorDraw.Professional.vdCollections
{
    /// <summary>Ordered list base; enumeration walks a snapshot, so callers may change the list while they loop.</summary>
    public class vdCollection<T> : IEnumerable<T> where T : class
    {
        internal readonly List<T> items = new List<T>();
        public int Count => items.Count;
        public T this[int i] => items[i];
        public T Last => items.Count > 0 ? items[items.Count - 1] : null;
        public virtual bool AddItem(T item) { if (item == null) return false; items.Add(item); return true; }
        public virtual bool RemoveItem(T item) => items.Remove(item);
        public virtual void RemoveAll() => items.Clear();
        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items.ToArray()).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A table of named items; names compare without case.</summary>
    public class vdTable<T> : vdCollection<T> where T : vdTableItem, new()
    {
        internal vdDocument Document;
        public T FindName(string name) => items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        public override bool AddItem(T item)
        {
            if (item == null || items.Contains(item)) return false;
            if (item.Document == null) item.Document = Document;
            items.Add(item);
            return true;
        }
        /// <summary>Returns the item of that name, creating it when missing.</summary>
        public virtual T Add(string name)
        {
            var t = FindName(name);
            if (t != null) return t;
            t = new T { Name = name };
            AddItem(t);
            return t;
        }
    }

    public class vdLayers : vdTable<vdLayer> { }
    public class vdTextstyles : vdTable<vdTextstyle>
    {
        public vdTextstyle Standard => FindName("Standard");
    }
    public class vdDimstyles : vdTable<vdDimstyle> { }
    public class vdImages : vdTable<vdImageDef> { }
    public class vdLineTypes : vdTable<vdLineType>
    {
        public vdLineType Solid => Add("Solid");
    }
    public class vdLayouts : vdTable<vdLayout>
    {
        public override vdLayout Add(string name)
        {
            var l = FindName(name);
            if (l == null) { l = new vdLayout(Document) { Name = name }; AddItem(l); }
            return l;
        }
    }
    public class vdBlocks : vdTable<vdBlock>
    {
        public override bool AddItem(vdBlock item)
        {
            if (!base.AddItem(item)) return false;
            item.SetDocument(Document);
            return true;
        }
        /// <summary>Reads a drawing file into a new block named after the file (made unique); null when the file can't be read.
        /// With bindModelOnly the paper layouts of the file are left out (they always are here).</summary>
        public vdBlock AddFromFile(string path, bool bindModelOnly) => DrawingFile.LoadAsBlock(Document, path, false);
    }
    public class vdLights : vdCollection<vdLight> { }
    public class vdAttributes : vdCollection<vdAttrib> { }
    public class vdArray<T> : vdCollection<T> where T : class { }

    public class StringArray : List<string>
    {
        public bool Contains(string s, bool ignoreCase) => this.Any(x => string.Equals(x, s, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
    }

    public class vdXProperties : vdCollection<vdXProperty>
    {
        /// <summary>Adds a new property (even when one of that name exists) and returns it.</summary>
        public vdXProperty Add(string name) { var p = new vdXProperty { Name = name }; items.Add(p); return p; }
        public vdXProperty FindName(string name) => items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
    }
}
