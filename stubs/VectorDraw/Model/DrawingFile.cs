// Stand-in for VectorDraw's drawing files: the stand-in's own JSON format (any file extension), read and written with Newtonsoft.Json.
// Written from what SelbeNo.VDraw calls; not the vendor's code.
// A figure is an object with "type" (Line, Polyline, Text, ... or the full class name of another vdFigure class) and its
// public settable properties that differ from a new figure's; points are [x, y] or [x, y, z] ([x, y, z, bulge] for vertices);
// colours are "ByLayer", "ByBlock", an ACI index or "#RRGGBB" (",alpha" appended when not opaque); layers, styles,
// line types and blocks are referred to by name; XProperties is an object of name: value.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
    internal static class DrawingFile
    {
        [ThreadStatic] static vdDocument ctx;
        [ThreadStatic] static int loaded, total, percent;
        static readonly Dictionary<Type, object> protos = new Dictionary<Type, object>();
        static readonly JsonSerializer ser = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            Converters = { new PointConv(), new ColorConv(), new SysColorConv(), new MatrixConv(), new XPropsConv(), new FigureConv(), new AttribsConv(), new StringEnumConverter() },
            Culture = CultureInfo.InvariantCulture,
        });

        // ---- documents ----
        internal static bool Open(vdDocument doc, string path)
        {
            var jo = ReadFile(path);
            if (jo == null) return false;
            var old = ctx; ctx = doc;
            try
            {
                doc.ClearAll(); doc.EnsureDefaults();
                Loading(doc, jo, null, path);
                doc.IsNewFormat = (int?)jo["Version"] != 0;
                return true;
            }
            catch (Exception e) when (e is JsonException || e is InvalidCastException || e is FormatException || e is ArgumentException || e is NullReferenceException)
            { doc.ClearAll(); doc.EnsureDefaults(); return false; }
            finally { ctx = old; }
        }

        /// <summary>Reads the file's model entities into a new block; xref blocks keep the path and are shared between attachments.</summary>
        internal static vdBlock LoadAsBlock(vdDocument doc, string path, bool xref)
        {
            if (xref)
            {
                var same = doc.Blocks.FirstOrDefault(b => b.IsXref && string.Equals(b.ExternalReferencePath, path, StringComparison.OrdinalIgnoreCase));
                if (same != null) return same;
            }
            var jo = ReadFile(path);
            if (jo == null) return null;
            string baseName = Path.GetFileNameWithoutExtension(path), name = baseName;
            for (int i = 1; doc.Blocks.FindName(name) != null; i++) name = baseName + "_" + i;
            var blk = doc.Blocks.Add(name);
            blk.IsXref = xref; if (xref) blk.ExternalReferencePath = path;
            var old = ctx; ctx = doc;
            try { Loading(doc, jo, blk, path); return blk; }
            catch (Exception e) when (e is JsonException || e is InvalidCastException || e is FormatException || e is ArgumentException || e is NullReferenceException)
            { doc.Blocks.RemoveItem(blk); return null; }
            finally { ctx = old; }
        }

        static JObject ReadFile(string path)
        {
            try { return JObject.Parse(File.ReadAllText(path, Encoding.UTF8)); }
            catch (Exception e) when (e is IOException || e is JsonException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException) { return null; }
        }

        // Load, reporting the share of entities read to the document's control as Progress 0..100.
        static void Loading(vdDocument doc, JObject jo, vdBlock into, string path)
        {
            total = jo.Descendants().OfType<JProperty>().Where(p => p.Name == "Entities").Sum(p => (p.Value as JArray)?.Count ?? 0);
            loaded = percent = 0;
            doc.ReportProgress(0, "打开图纸");
            try { Load(doc, jo, into, path); }
            finally { doc.ReportProgress(100, "打开图纸"); }
        }

        static void Load(vdDocument doc, JObject jo, vdBlock into, string path)
        {
            bool merge = into != null;
            void Table<T>(vdTable<T> t, string key) where T : vdTableItem, new()
            {
                foreach (JObject o in jo[key] as JArray ?? new JArray())
                {
                    string name = (string)o["Name"] ?? "";
                    if (merge && t.FindName(name) != null) continue;
                    ser.Populate(o.CreateReader(), t.Add(name));
                }
            }
            Table(doc.Layers, "Layers"); Table(doc.LineTypes, "LineTypes"); Table(doc.TextStyles, "TextStyles"); Table(doc.Images, "Images");
            var blocks = (jo["Blocks"] as JArray ?? new JArray()).Cast<JObject>().Where(o => !merge || doc.Blocks.FindName((string)o["Name"]) == null).ToList();
            foreach (var o in blocks) doc.Blocks.Add((string)o["Name"] ?? "");
            Table(doc.DimStyles, "DimStyles");
            foreach (var o in blocks)
            {
                var b = doc.Blocks.FindName((string)o["Name"] ?? "");
                ser.Populate(o.CreateReader(), b);
                if (b.IsXref && !string.IsNullOrEmpty(b.ExternalReferencePath))
                {
                    var xf = ReadFile(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)) ?? "", b.ExternalReferencePath));
                    if (xf != null) Load(doc, xf, b, b.ExternalReferencePath);
                }
                else ReadEntities(o, b.Entities);
            }
            if (jo["Model"] is JObject model)
            {
                if (merge) { ReadEntities(model, into.Entities); return; }
                ser.Populate(model.CreateReader(), doc.Model);
                ReadEntities(model, doc.Model.Entities);
            }
            if (merge) return;
            foreach (JObject o in jo["Layouts"] as JArray ?? new JArray())
            {
                var l = doc.LayOuts.Add((string)o["Name"] ?? "Layout" + (doc.LayOuts.Count + 1));
                ser.Populate(o.CreateReader(), l);
                ReadEntities(o, l.Entities);
            }
            if (jo["XProperties"] != null) foreach (var p in jo["XProperties"].ToObject<vdXProperties>(ser)) doc.XProperties.AddItem(p);
            doc.ActiveLayer = doc.Layers.FindName((string)jo["ActiveLayer"] ?? "0") ?? doc.ActiveLayer;
            doc.ActiveLayOut = doc.LayOuts.FindName((string)jo["ActiveLayout"] ?? "") ?? doc.Model;
        }

        static void ReadEntities(JObject o, vdEntities into)
        {
            foreach (var e in o["Entities"] as JArray ?? new JArray())
            {
                into.Add(e.ToObject<vdFigure>(ser));
                int p = total > 0 ? Math.Min(99, ++loaded * 100 / total) : 0;
                if (p > percent) ctx?.ReportProgress(percent = p, "打开图纸");
            }
        }

        internal static void Save(vdDocument doc, string path)
        {
            var old = ctx; ctx = doc;
            try
            {
                var jo = new JObject { ["Version"] = 1 };
                JArray Table(IEnumerable<vdTableItem> items) => new JArray(items.Select(i => Obj(i)));
                jo["Layers"] = Table(doc.Layers); jo["LineTypes"] = Table(doc.LineTypes); jo["TextStyles"] = Table(doc.TextStyles);
                jo["DimStyles"] = Table(doc.DimStyles); jo["Images"] = Table(doc.Images);
                jo["Blocks"] = new JArray(doc.Blocks.Select(b => WithEntities(Obj(b), b.IsXref ? null : b.Entities)));
                jo["Model"] = WithEntities(Obj(doc.Model), doc.Model.Entities);
                jo["Layouts"] = new JArray(doc.LayOuts.Select(l => WithEntities(Obj(l), l.Entities)));
                if (doc.XProperties.Count > 0) jo["XProperties"] = JToken.FromObject(doc.XProperties, ser);
                jo["ActiveLayer"] = doc.ActiveLayer.Name;
                jo["ActiveLayout"] = doc.ActiveLayOut.Name;
                File.WriteAllText(path, jo.ToString(Formatting.Indented), new UTF8Encoding(false));
            }
            finally { ctx = old; }
        }

        static JObject WithEntities(JObject o, vdEntities ents)
        {
            if (ents != null) o["Entities"] = new JArray(ents.Where(f => !f.Deleted).Select(f => JToken.FromObject(f, ser)));
            return o;
        }

        /// <summary>The object's settable properties that differ from a new object's ("type" first for figures).</summary>
        static JObject Obj(object v, string type = null)
        {
            var t = v.GetType();
            object proto;
            lock (protos) if (!protos.TryGetValue(t, out proto)) protos[t] = proto = Activator.CreateInstance(t);
            var jo = new JObject();
            if (type != null) jo["type"] = type;
            foreach (var p in ((JsonObjectContract)ser.ContractResolver.ResolveContract(t)).Properties)
            {
                if (p.Ignored || !p.Readable || !p.Writable) continue;
                var tok = Tok(p, p.ValueProvider.GetValue(v));
                if (!JToken.DeepEquals(tok, Tok(p, p.ValueProvider.GetValue(proto)))) jo[p.PropertyName] = tok;
            }
            return jo;
        }

        static JToken Tok(JsonProperty p, object v)
        {
            if (v == null) return JValue.CreateNull();
            var w = new JTokenWriter();
            if (p.Converter != null) p.Converter.WriteJson(w, v, ser); else ser.Serialize(w, v);
            return w.Token;
        }

        internal static vdFigure CloneFigure(vdFigure f)
        {
            var old = ctx; ctx = f.Document;
            try { var c = JToken.Parse(JToken.FromObject(f, ser).ToString(Formatting.None)).ToObject<vdFigure>(ser); c.Document = f.Document; c.Id = 0; return c; }
            finally { ctx = old; }
        }

        internal static vdXProperties ParseXProperties(string json) => JToken.Parse(json).ToObject<vdXProperties>(ser);

        // ---- type names ----
        static readonly Assembly own = typeof(vdFigure).Assembly;
        static string TypeKey(Type t) => t.Assembly == own && t.Name.StartsWith("vd") ? t.Name.Substring(2) : t.FullName;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static Type FindType(string key)
        {
            lock (types) { if (!types.TryGetValue(key, out var found)) types[key] = found = LookUp(key); return found; }
        }
        static Type LookUp(string key)
        {
            var t = own.GetType("VectorDraw.Professional.vdFigures.vd" + key) ?? own.GetType("VectorDraw.Professional.vdFigures." + key);
            var all = AppDomain.CurrentDomain.GetAssemblies();
            return t ?? all.Select(a => a.GetType(key)).FirstOrDefault(x => x != null)
                ?? all.Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                    .FirstOrDefault(x => x.Name == key && typeof(vdFigure).IsAssignableFrom(x))
                ?? throw new JsonSerializationException("unknown figure type " + key);
        }

        // ---- converters ----
        class Resolver : DefaultContractResolver
        {
            static readonly Type[] refs = { typeof(vdLayer), typeof(vdTextstyle), typeof(vdDimstyle), typeof(vdBlock), typeof(vdLineType), typeof(vdImageDef) };
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization ms)
            {
                int Depth(Type t) { int d = 0; for (; t != null; t = t.BaseType) d++; return d; }
                return base.CreateProperties(type, ms).OrderBy(p => Depth(p.DeclaringType)).ToList();
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                if (refs.Contains(p.PropertyType)) p.Converter = new RefConv();
                return p;
            }
        }

        /// <summary>Table items referred to by name; a missing layer, style, line type or block is created.</summary>
        class RefConv : JsonConverter
        {
            public override bool CanConvert(Type t) => true;
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => w.WriteValue(((vdTableItem)v)?.Name);
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                var name = r.Value as string;
                if (name == null || ctx == null) return null;
                if (t == typeof(vdLayer)) return ctx.Layers.Add(name);
                if (t == typeof(vdTextstyle)) return ctx.TextStyles.Add(name);
                if (t == typeof(vdDimstyle)) return ctx.DimStyles.Add(name);
                if (t == typeof(vdBlock)) return ctx.Blocks.Add(name);
                if (t == typeof(vdLineType)) return ctx.LineTypes.Add(name);
                return ctx.Images.FindName(name);
            }
        }

        class PointConv : JsonConverter
        {
            static readonly CultureInfo ic = CultureInfo.InvariantCulture;
            public override bool CanConvert(Type t) => typeof(gPoint).IsAssignableFrom(t);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s)
            {
                var p = (gPoint)v; double bulge = (p as Vertex)?.Bulge ?? 0;
                var n = new List<double> { p.x, p.y };
                if (p.z != 0 || bulge != 0) n.Add(p.z);
                if (bulge != 0) n.Add(bulge);
                w.WriteRawValue("[" + string.Join(", ", n.Select(d => d.ToString("R", ic))) + "]");
            }
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                var tok = JToken.Load(r);
                if (tok.Type == JTokenType.Null) return null;
                double[] a = tok.Type == JTokenType.Array ? tok.Select(x => (double)x).ToArray()
                    : tok.Type == JTokenType.String ? ((string)tok).Split(',').Select(x => double.Parse(x, ic)).ToArray()
                    : new[] { (double?)tok["x"] ?? 0, (double?)tok["y"] ?? 0, (double?)tok["z"] ?? 0, (double?)tok["bulge"] ?? 0 };
                var p = (gPoint)Activator.CreateInstance(t);
                p.x = a.ElementAtOrDefault(0); p.y = a.ElementAtOrDefault(1); p.z = a.ElementAtOrDefault(2);
                if (p is Vertex vx) vx.Bulge = a.ElementAtOrDefault(3);
                return p;
            }
        }

        class ColorConv : JsonConverter
        {
            public override bool CanConvert(Type t) => t == typeof(vdColor);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => w.WriteValue(v.ToString());
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s) => r.TokenType == JsonToken.Null ? null : vdColor.Parse(Convert.ToString(r.Value, CultureInfo.InvariantCulture));
        }

        /// <summary>System colours as "#RRGGBB" / "#AARRGGBB", a colour name, or "" for none.</summary>
        class SysColorConv : JsonConverter
        {
            public override bool CanConvert(Type t) => t == typeof(Color);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s)
            {
                var c = (Color)v;
                w.WriteValue(c.IsEmpty ? "" : c.A == 255 ? $"#{c.R:X2}{c.G:X2}{c.B:X2}" : $"#{c.A:X2}{c.R:X2}{c.G:X2}{c.B:X2}");
            }
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                var str = ((string)r.Value ?? "").Trim();
                if (str == "") return Color.Empty;
                if (str.StartsWith("#") && str.Length == 9) return Color.FromArgb(int.Parse(str.Substring(1), NumberStyles.HexNumber));
                return str.StartsWith("#") ? ColorTranslator.FromHtml(str) : Color.FromName(str);
            }
        }

        class MatrixConv : JsonConverter
        {
            public override bool CanConvert(Type t) => t == typeof(Matrix);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => w.WriteRawValue("[" + ((Matrix)v).ToString().Replace(",", ", ") + "]");
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                var a = JToken.Load(r);
                if (a.Type == JTokenType.Null) return null;
                var m = new Matrix(); m.SetValues(a.Select(x => (double)x).ToArray()); return m;
            }
        }

        /// <summary>XProperties as { "name": value, ... }; whole numbers read back as int (long when too big), others as double, string or bool.</summary>
        class XPropsConv : JsonConverter
        {
            public override bool CanConvert(Type t) => t == typeof(vdXProperties);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s)
            {
                w.WriteStartObject();
                foreach (var p in (vdXProperties)v)
                {
                    w.WritePropertyName(p.Name ?? "");
                    var val = p.PropValue;
                    if (val == null || val is string || val is bool || val is int || val is long || val is double) w.WriteValue(val);
                    else if (val is IConvertible c && !(val is char) && double.TryParse(c.ToString(CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) w.WriteValue(d);
                    else w.WriteValue(Convert.ToString(val, CultureInfo.InvariantCulture));
                }
                w.WriteEndObject();
            }
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                var x = new vdXProperties();
                if (r.TokenType == JsonToken.Null) return x;
                while (r.Read() && r.TokenType == JsonToken.PropertyName)
                {
                    var p = x.Add((string)r.Value);
                    r.Read();
                    switch (r.TokenType)
                    {
                        case JsonToken.Integer: var l = Convert.ToInt64(r.Value); p.PropValue = l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l; break;
                        case JsonToken.Float: p.PropValue = Convert.ToDouble(r.Value); break;
                        case JsonToken.StartObject: case JsonToken.StartArray: p.PropValue = JToken.Load(r).ToString(Formatting.None); break;
                        default: p.PropValue = r.Value; break;
                    }
                }
                return x;
            }
        }

        class FigureConv : JsonConverter
        {
            public override bool CanConvert(Type t) => typeof(vdFigure).IsAssignableFrom(t);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => Obj(v, TypeKey(v.GetType())).WriteTo(w);
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                var jo = JObject.Load(r);
                var type = (string)jo["type"];
                var f = (vdFigure)Activator.CreateInstance(type == null ? t : FindType(type));
                f.Document = ctx;
                s.Populate(jo.CreateReader(), f);
                if (f.Layer == null && ctx != null) f.Layer = ctx.Layers.Add("0");
                return f;
            }
        }

        class AttribsConv : JsonConverter
        {
            public override bool CanConvert(Type t) => t == typeof(vdAttributes);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => new JArray(((vdAttributes)v).Select(a => Obj(a, TypeKey(a.GetType())))).WriteTo(w);
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                var a = new vdAttributes();
                foreach (var tok in JArray.Load(r)) a.AddItem((vdAttrib)tok.ToObject<vdFigure>(s));
                return a;
            }
        }
    }
}
