/*
 * Merges or opens drawing files into the VectorDraw control's active document and adjusts their
 * line types, dimension styles and fonts. It also offers interactive distance measuring and a few
 * helpers for the view and for area text. BindBlkToCurrent and OpenOneFileToCurrent first call
 * ProcessExistingBlkName, which renames existing blocks with a "fixed__" suffix so the incoming
 * file's block names do not clash. The loaders then move each figure onto a layer named after the
 * file ID. Figures that carry #guid, #category and #name properties are recorded in
 * _dictPropertyEntityID and _listCategoryFamilyInfo, and IterateFigureWhenLoadModel is raised for
 * them. The measuring methods pick two points with snapping set through SetOsnap, derive a rounded
 * distance, and then switch snapping off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using VectorDraw.Render;
using DevComponents.DotNetBar;

namespace SelbeNo.VDraw
{
    public partial class VDrawCommonControl : UserControl
    {
        #region 打开区域

        /// <summary>
        /// Merges a drawing file into the active document as a block. With isCAdModel the block is
        /// placed once as an insert. Otherwise its figures are moved straight into the active
        /// layout and the block is thrown away. Returns false only when the file yields no block;
        /// that exit still passes through the finally block, so the drawing is unlocked.
        /// </summary>
        private bool BindBlkToCurrent(string filePathName, string fileID, bool isCAdModel = false)
        {
            // Progress display is forced on before the merge, because loading a file is the step
            // that can take a noticeable time.
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            // Existing blocks must be renamed before AddFromFile runs, so that block names coming
            // from the file do not clash with blocks already in the document.
            ProcessExistingBlkName();
            // The drawing stays locked while the file is merged; the finally block unlocks it on
            // every way out, a throw included.
            LockvDraw();
            try
            {
                vdBlock newBlk = vDraw.ActiveDocument.Blocks.AddFromFile(filePathName, true);
                if (newBlk == null) { return false; }
                // The layer named after fileID is reused if it exists, so loading the same file ID
                // again puts its figures on the same layer.
                vdLayer curLayer = vDraw.ActiveDocument.Layers.FindName(fileID);
                if (curLayer == null)
                    curLayer = vDraw.ActiveDocument.Layers.Add(fileID);
                if (isCAdModel)
                {
                    // CreateInsert places the insert on a locked layer named after the block. The
                    // next lines move it onto the fileID layer, so the block-named layer is left
                    // behind, created and locked but holding nothing.
                    vdInsert curInsert = CreateInsert(newBlk);
                    if (curInsert != null)
                    {
                        curInsert.Layer = curLayer;
                        curLayer.Lock = true;
                    }
                }
                else
                {
                    vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
                    // The block is taken out of the document's block table before its figures are
                    // moved, so the block never shows up as a definition the user could insert.
                    vDraw.ActiveDocument.Blocks.RemoveItem(newBlk);
                    foreach (vdFigure fig in newBlk.Entities)
                    {
                        // Figures with an empty bounding box are not moved. RemoveAll below then
                        // clears them from the block, so they do not reach the drawing at all.
                        if (fig.BoundingBox.IsEmpty) continue;
                        fig.SetUnRegisterDocument(vDraw.ActiveDocument);
                        vDraw.ActiveDocument.ActiveLayOut.Entities.Add(fig);

                        // 统一做layer替换。
                        if (fig.Layer.Name != "GRID__") // 图纸中包含名为GRID__的层
                            fig.Layer = curLayer;

                        // 赋值data
                        string guid = GetEntityProperty(fig, "#guid");
                        // A figure without #guid is added to the layout but is not indexed, and no
                        // event is raised for it.
                        if (string.IsNullOrEmpty(guid))
                        {
                            continue;
                        }
                        // The indexer overwrites any earlier entry, so if two figures share a guid
                        // the one processed later wins.
                        _dictPropertyEntityID[guid] = fig.Id;
                        string category = GetEntityProperty(fig, "#category");
                        // A figure with a guid but no #category, or no #name, is reachable by guid
                        // but is left out of _listCategoryFamilyInfo and gets no event.
                        if (string.IsNullOrEmpty(category))
                        {
                            continue;
                        }
                        string family = GetEntityProperty(fig, "#name");
                        if (string.IsNullOrEmpty(family))
                        {
                            continue;
                        }

                        _listCategoryFamilyInfo.Add(new CategoryFamilyEntityInfo { FileID = fileID, Category = category, Family = family, EntityID = fig.Id });

                        // Subscribers receive each figure only after it is in the layout, on its
                        // final layer, and recorded.
                        IterateFigureWhenLoadModel?.Invoke(fileID, fig);
                    }
                    // The block's own entity list is emptied before it is disposed, so the figures
                    // now held by the layout are no longer referenced by the block being disposed.
                    newBlk.Entities.RemoveAll();
                    newBlk.Deleted = true;
                    newBlk.Dispose();
                }
                // Purge runs after the temporary block is marked deleted, so the leftovers of the
                // merge are cleared. Sorting then reorders the layout entities once the new
                // figures are all in.
                vDraw.ActiveDocument.Purge();
                vDraw.ActiveDocument.ActiveLayOut.Entities.Sort();
                GC.Collect();
            }
            finally
            {
                UnLockvDraw();
            }
            return true;
        }

        /// <summary>
        /// 准备自研GBCADJ数据中。
        /// </summary>
        /// <param name="filePathName"></param>
        /// <param name="fileID"></param>
        /// <param name="isCAdModel"></param>
        /// <returns></returns>
        private bool OpenOneFileToCurrent(string filePathName, string fileID, bool isCAdModel = false)
        {
            // Unlike BindBlkToCurrent, this method takes no lock and does no Purge. In the non-CAD
            // branch it loads through Document.Open instead of merging a block.
            ProcessExistingBlkName();
            if (isCAdModel)
            {
                // This CAD branch does the same as in BindBlkToCurrent: one insert at the origin,
                // moved to a locked layer named fileID.
                vdBlock newBlk = vDraw.ActiveDocument.Blocks.AddFromFile(filePathName, true);
                if (newBlk == null) { return false; }
                vdLayer curLayer = vDraw.ActiveDocument.Layers.FindName(fileID);
                if (curLayer == null)
                    curLayer = vDraw.ActiveDocument.Layers.Add(fileID);
                vdInsert curInsert = CreateInsert(newBlk);
                if (curInsert != null)
                {
                    curInsert.Layer = curLayer;
                    curLayer.Lock = true;
                }
            }
            else
            {
                // Open loads the file through the document itself. The loop below then relabels
                // and indexes every figure in the active layout after the open, with no
                // empty-bounding-box filter.
                this.vDraw.ActiveDocument.Open(filePathName);
                vdLayer curLayer = vDraw.ActiveDocument.Layers.FindName(fileID);
                if (curLayer == null)
                    curLayer = vDraw.ActiveDocument.Layers.Add(fileID);
                foreach (vdFigure fig in vDraw.ActiveDocument.ActiveLayOut.Entities)
                {
                    // Relabelling comes before the guid check, so figures without a guid are still
                    // moved to the fileID layer.
                    if (fig.Layer.Name != "GRID__") // 图纸中包含名为GRID__的层
                        fig.Layer = curLayer;
                    string guid = GetEntityProperty(fig, "#guid");
                    if (string.IsNullOrEmpty(guid)) continue;
                    _dictPropertyEntityID[guid] = fig.Id;
                    string category = GetEntityProperty(fig, "#category");
                    if (string.IsNullOrEmpty(category))
                    {
                        continue;
                    }
                    string family = GetEntityProperty(fig, "#name");
                    if (string.IsNullOrEmpty(family))
                    {
                        continue;
                    }
                    _listCategoryFamilyInfo.Add(new CategoryFamilyEntityInfo { FileID = fileID, Category = category, Family = family, EntityID = fig.Id });
                    IterateFigureWhenLoadModel?.Invoke(fileID, fig);
                }
            }
            return true;
        }


        /// <summary>
        /// 装入dwg/dxf打开 2014/12/7
        /// </summary>
        /// <param name="filePath"></param>
        private void BindBlk(string filePath)
        {
            // The OpenGL list renderer and a rendered 3D view are chosen before the file dialog
            // opens, so they apply even when the dialog is cancelled.
            vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderType = typeof(VectorDraw.Render.opengllist);
            vDraw.ActiveDocument.CommandAction.View3D("RENDER");
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = true;
            // A cancelled dialog loads nothing; otherwise the file picked first is loaded in
            // place of the filePath argument.
            using (dlg)
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                filePath = dlg.FileName;
            }
            // A file that cannot be loaded as a block loads nothing.
            vdBlock blk = vDraw.ActiveDocument.Blocks.AddFromFile(filePath, true);
            if (blk == null) return;
            // The same explode pattern as BindBlkToCurrent: detach the block, move each figure
            // into the layout, then empty and dispose of the block. Here no layer is changed and
            // no properties are indexed.
            vDraw.ActiveDocument.Blocks.RemoveItem(blk);
            foreach (vdFigure fig in blk.Entities)
            {
                fig.SetUnRegisterDocument(vDraw.ActiveDocument);
                vDraw.ActiveDocument.ActiveLayOut.Entities.Add(fig);
            }
            blk.Entities.RemoveAll();
            blk.Deleted = true;
            blk.Dispose();
            vDraw.ActiveDocument.ActiveLayOut.Entities.Sort();
            vDraw.ActiveDocument.Purge();
            GC.Collect();
            // Camera values are set after the figures are in, and the view is then zoomed to
            // extents so the merged content fills it.
            vDraw.ActiveDocument.FocalLength = 100;
            vDraw.ActiveDocument.LensAngle = 70;
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            vDraw.ActiveDocument.CommandAction.Zoom("E", null, null);
        }

        /// <summary>
        /// 递归处理插入块的属性和块内实体
        /// </summary>
        /// <param name="fig"></param>
        private void ProcText(object fig)
        {
            // Only two cases are handled. An insert passes each of its attributes back into this
            // method, and a block passes each child entity. Any other object is left unchanged.
            if (fig is vdInsert)
            {
                foreach (vdAttrib attrib in (fig as vdInsert).Attributes)
                {
                    ProcText(attrib);
                }
            }
            if (fig is vdBlock)
            {
                foreach (vdFigure child in (fig as vdBlock).Entities)
                {
                    ProcText(child);
                    // The child's pen width is reset only after the recursive call, so nested
                    // blocks are finished first.
                    child.PenWidth = 0;
                }
            }
        }

        /// <summary>
        /// 处理dwg的线型、标注样式、字体，并锁定所有图层
        /// </summary>
        /// <param name="doc"></param>
        private void ProDwg(vdDocument doc)
        {
            // Figures whose line type scale is below 0.1 get the Solid line type, in the layout
            // and inside every block. For example, a scale of 0.05 becomes Solid, while 0.1 is
            // kept.
            foreach (vdFigure fig in doc.ActionLayout.Entities)
            {
                if (fig == null) continue;
                if (fig.LineTypeScale < 0.1)
                    fig.LineType = doc.LineTypes.Solid;
            }
            foreach (vdBlock blk in doc.Blocks)
            {
                if (blk == null) continue;
                foreach (vdFigure fig in blk.Entities)
                {
                    if (fig == null) continue;
                    if (fig.LineTypeScale < 0.1)
                        fig.LineType = doc.LineTypes.Solid;
                }
            }
            // Layers and text styles here are read from vDraw.ActiveDocument, not from doc, so
            // they match only when doc is the active document.
            foreach (vdLayer layer in vDraw.ActiveDocument.Layers)
            {
                if (layer != null && layer.LineType.Name.ToUpper() == "ZIGZAG")
                    layer.LineType = vDraw.ActiveDocument.LineTypes.Solid;
            }
            foreach (vdDimstyle dimStyle in doc.DimStyles)
            {
                // Each dimension style is changed on its own inside try/catch, so a style that
                // rejects the new units is left as it was and the loop moves on.
                try
                {
                    dimStyle.DimLunit = LUnits.LUnitType.luWindowsDesktop;
                    dimStyle.DimZin = LUnits.LZeroSuppression.IncludeZeroFeetAndZeroInches;
                }
                catch { }
            }
            // Font files are resolved from a fonts folder next to the running executable.
            doc.SupportPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\fonts";
            foreach (vdTextstyle textStyle in vDraw.ActiveDocument.TextStyles)
            {
                // A font that does not contain "tssdeng" is replaced by gbenor.shx. A big font
                // other than gbcbig or gbcbig.shx becomes tssdchn.shx. For example, txt.shx with
                // hztxt.shx ends up as gbenor.shx with tssdchn.shx.
                if (!textStyle.FontFile.ToLower().Contains("tssdeng"))
                    textStyle.FontFile = "gbenor.shx";
                if (textStyle.BigFontFile.ToLower() != "gbcbig.shx" && textStyle.BigFontFile.ToLower() != "gbcbig")
                    textStyle.BigFontFile = "tssdchn.shx";
            }
            // Every layer ends up locked, so loaded content cannot be edited by picking it.
            foreach (vdLayer layer in vDraw.ActiveDocument.Layers)
            {
                if (!layer.Lock) layer.Lock = true;
            }
        }

        /// <summary>
        /// 为已有的块重新命名，避免与新装入的块重名
        /// </summary>
        private void ProcessExistingBlkName()
        {
            // Every block not already ending in "fixed__" (case ignored) gets a new name from
            // GetValidBlockName. Blocks renamed by an earlier load are skipped and are not
            // suffixed twice.
            foreach (vdBlock blk in vDraw.ActiveDocument.Blocks)
            {
                if (blk.Name.EndsWith("fixed__", StringComparison.OrdinalIgnoreCase)) continue;
                // If the library refuses a rename by throwing, that block keeps its name and the
                // loop goes on.
                try
                {
                    blk.Name = GetValidBlockName(blk.Name);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Flattens polylines by clearing their spline flag, zeroes pen widths through ProcText,
        /// and sets dimension units. It then swaps unknown SHX fonts for Tssdeng.shx and
        /// Tssdchn.shx and locks every layer.
        /// </summary>
        private void PostProcessEntityOld(vdDocument doc)
        {
            StringArray bigFonts, shxFonts;
            foreach (vdFigure fig in doc.ActiveLayOut.Entities)
            {
                if (fig == null) continue;
                // Pen width is zeroed only for top-level layout figures. Block contents get theirs
                // through ProcText(blk) below.
                if (fig is vdPolyline) ((vdPolyline)fig).SPlineFlag = VdConstSplineFlag.SFlagNONE;
                fig.PenWidth = 0;
                ProcText(fig);
            }
            foreach (vdBlock blk in doc.Blocks)
            {
                if (blk == null) continue;
                foreach (vdFigure fig in blk.Entities)
                {
                    if (fig == null) continue;
                    if (fig is vdPolyline) ((vdPolyline)fig).SPlineFlag = VdConstSplineFlag.SFlagNONE;
                }
                ProcText(blk);
            }
            foreach (vdDimstyle dimStyle in doc.DimStyles)
            {
                try
                {
                    dimStyle.DimLunit = LUnits.LUnitType.luWindowsDesktop;
                    dimStyle.DimZin = LUnits.LZeroSuppression.IncludeZeroFeetAndZeroInches;
                }
                catch { }
            }
            // The code page is set to UNDEFINED before the support path changes and to ANSI_936
            // after it. The font lists read next are collected under ANSI_936.
            doc.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.UNDEFINED;
            doc.SupportPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\fonts";
            doc.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.ANSI_936;
            // The big-font and SHX lists come from the document's support path, so the check below
            // keeps a font only if it can be found there.
            bigFonts = doc.GetBigSHXFonts();
            shxFonts = doc.GetSHXFonts();
            foreach (vdTextstyle textStyle in doc.TextStyles)
            {
                string fontFile = textStyle.FontFile;
                // Only .shx main fonts, matched without regard to case, are checked against the
                // list. A missing one becomes Tssdeng.shx, and an empty big font is filled with
                // Tssdchn.shx.
                if (fontFile.EndsWith(".shx", true, null))
                {
                    if (!shxFonts.Contains(fontFile, true))
                        textStyle.FontFile = "Tssdeng.shx";
                    fontFile = textStyle.BigFontFile;
                    if (fontFile == "")
                        textStyle.BigFontFile = "Tssdchn.shx";
                }
                // The big font is read again, because it may just have been filled in above. Any
                // non-empty big font not in the list is replaced, whatever kind the main font is.
                fontFile = textStyle.BigFontFile;
                if (fontFile != "")
                {
                    if (!bigFonts.Contains(fontFile, true))
                        textStyle.BigFontFile = "Tssdchn.shx";
                }
                // Update is called for each style so that its changed font files take effect.
                textStyle.Update();
            }
            // Unlocked layers are picked first and only those are locked, which leaves the result
            // the same as locking all layers.
            foreach (vdLayer layer in doc.Layers.Cast<vdLayer>().Where(lay => !lay.Lock))
                layer.Lock = true;
        }

        /// <summary>
        /// 处理文字中的特殊字符以及ZIGZAG线型
        /// </summary>
        /// <param name="doc"></param>
        private void ProcFigure(vdDocument doc)
        {
            // Text edits apply only to vdText whose style font contains "tssdeng". Any figure,
            // text or not, with a ZIGZAG line type gets Solid from the active document's line
            // types.
            foreach (vdFigure fig in doc.Entities)
            {
                if (fig is vdText)
                {
                    vdText text = fig as vdText;
                    if (text.Style.FontFile.ToLower().Contains("tssdeng"))
                    {
                        // The first replacement changes m² to m2, and the next one turns ㎡ into
                        // m², so text that held ㎡ ends up showing m² rather than m2.
                        string str = text.TextString.Replace("m²", "m2");
                        str = str.Replace("㎡", "m²");
                        // × becomes a plain X. For example, "3×㎡" in layout text ends as "3Xm²".
                        text.TextString = str.Replace("×", "X");
                    }
                }
                if (fig.LineType.Name == "ZIGZAG")
                    fig.LineType = vDraw.ActiveDocument.LineTypes.Solid;
            }
            foreach (vdBlock blk in doc.Blocks)
            {
                foreach (vdFigure fig in blk.Entities)
                {
                    if (fig is vdText)
                    {
                        vdText text = fig as vdText;
                        if (text.Style.FontFile.ToLower().Contains("tssdeng"))
                        {
                            // Text inside blocks skips the m² to m2 step, so an m² already there
                            // stays m², while ㎡ still becomes m².
                            string str = text.TextString;
                            str = str.Replace("㎡", "m²");
                            text.TextString = str.Replace("×", "X");
                        }
                    }
                    if (fig.LineType.Name == "ZIGZAG")
                        fig.LineType = vDraw.ActiveDocument.LineTypes.Solid;
                }
            }
            // SHX shapes used inside line type segments are switched to gbenor.shx so the patterns
            // draw with the bundled font.
            foreach (vdLineType lineType in doc.LineTypes)
            {
                foreach (LineTypeSegment segment in lineType.Segments)
                {
                    if (segment.ShapeStyle != null && segment.ShapeStyle.IsSHX)
                        segment.ShapeStyle.FontFile = "gbenor.shx";
                }
            }
        }

        /// <summary>
        /// 文档中是否包含beLines实体
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public bool Wire2dRender(vdDocument doc)
        {
            // Returns true on the first beLines found, checking the model entities first and then
            // each layout in turn. Returns false only when none of them holds one.
            foreach (vdFigure fig in doc.Model.Entities)
            {
                if (fig is beLines)
                    return true;
            }
            foreach (vdLayout layout in doc.LayOuts)
            {
                foreach (vdFigure fig in layout.Entities)
                {
                    if (fig is beLines)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 打开文件后的处理：线型、标注样式、字体，并锁定所有图层
        /// </summary>
        /// <param name="doc"></param>
        private void PostProcessEntity(vdDocument doc)
        {
            // Does the same line type and dimension style clean-up as ProDwg, but reads everything
            // from doc. The font rules depend on the mode flags.
            foreach (vdFigure fig in doc.ActionLayout.Entities)
            {
                if (fig == null) continue;
                if (fig.LineTypeScale < 0.1)
                    fig.LineType = doc.LineTypes.Solid;
            }
            foreach (vdBlock blk in doc.Blocks)
            {
                if (blk == null) continue;
                foreach (vdFigure fig in blk.Entities)
                {
                    if (fig == null) continue;
                    if (fig.LineTypeScale < 0.1)
                        fig.LineType = doc.LineTypes.Solid;
                }
            }
            foreach (vdLayer layer in doc.Layers)
            {
                if (layer != null && layer.LineType.Name.ToUpper() == "ZIGZAG")
                    layer.LineType = doc.LineTypes.Solid;
            }
            foreach (vdDimstyle dimStyle in doc.DimStyles)
            {
                try
                {
                    dimStyle.DimLunit = LUnits.LUnitType.luWindowsDesktop;
                    dimStyle.DimZin = LUnits.LZeroSuppression.IncludeZeroFeetAndZeroInches;
                }
                catch { }
            }
            // This support path ends with a trailing separator, unlike the one set in ProDwg.
            doc.SupportPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\fonts\\";
            // Both blocks run when In2DMode and Is3DOpenDwg are both true, and the 3D rules run
            // second, so theirs are the ones that stick.
            if (In2DMode)
            {
                foreach (vdTextstyle textStyle in doc.TextStyles)
                {
                    if (!textStyle.FontFile.ToLower().Contains("tssdeng"))
                        textStyle.FontFile = "gbenor.shx";
                    if (textStyle.BigFontFile.ToLower() != "gbcbig.shx" && textStyle.BigFontFile.ToLower() != "gbcbig")
                        textStyle.BigFontFile = "tssdchn.shx";
                }
            }
            if (Is3DOpenDwg)
            {
                foreach (vdTextstyle textStyle in doc.TextStyles)
                {
                    // Any font containing "tssdeng" is normalised to exactly tssdeng.shx, and any
                    // other font becomes gbenor.shx. A big font is kept only if it contains
                    // "gbcbig"; for example, "gbcbig_a.shx" is kept and "hztxt.shx" becomes
                    // tssdchn.shx.
                    if (textStyle.FontFile.ToLower().Contains("tssdeng"))
                        textStyle.FontFile = "tssdeng.shx";
                    else
                        textStyle.FontFile = "gbenor.shx";
                    if (!textStyle.BigFontFile.ToLower().Contains("gbcbig"))
                        textStyle.BigFontFile = "tssdchn.shx";
                }
            }
            // ProcFigure runs after the style fonts are rewritten, so its "tssdeng" text check
            // sees the normalised font names.
            ProcFigure(doc);
            foreach (vdLayer layer in doc.Layers)
            {
                if (!layer.Lock) layer.Lock = true;
            }
        }

        /// <summary>
        /// 获取一个不重名的块名
        /// </summary>
        /// <param name="currentBlkName"></param>
        /// <returns></returns>
        private string GetValidBlockName(string currentBlkName)
        {
            // Tries "<name>fixed__" first, then "<name>1fixed__", "<name>2fixed__" and so on,
            // until no block has that name. For example, if "A" and "Afixed__" exist and
            // "A1fixed__" is free, the result is "A1fixed__".
            string name = currentBlkName + "fixed__";
            int index = 1;
            while (vDraw.ActiveDocument.Blocks.FindName(name) != null)
            {
                name = currentBlkName + index + "fixed__";
                index++;
            }
            return name;
        }

        private vdInsert CreateInsert(vdBlock blk)
        {
            if (blk == null) return null;
            // The insert goes at the origin with rotation 0 and scale 1 on every axis, so the
            // block's content stays at the coordinates it has in the file.
            vdInsert retIns = new vdInsert(vDraw.ActiveDocument, blk, new gPoint(0, 0, 0), 0, 1, 1, 1);
            // The insert is placed on a locked layer named after the block. Callers may move it to
            // another layer afterwards.
            SetEntityLayer(retIns, blk.Name, true);
            vDraw.ActiveDocument.ActiveLayOut.Entities.Add(retIns);
            return retIns;
        }

        /// <summary>
        /// 设置实体的图层，图层不存在时新建
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="layerName"></param>
        /// <param name="isLock"></param>
        private void SetEntityLayer(vdFigure entity, string layerName, bool isLock = true)
        {
            vdLayer layer = vDraw.ActiveDocument.Layers.FindName(layerName);
            if (layer == null)
                layer = vDraw.ActiveDocument.Layers.Add(layerName);
            // The layer's line weight is set to LW_50 every time, even when the layer already
            // existed.
            layer.LineWeight = VdConstLineWeight.LW_50;
            entity.Layer = layer;
            // The lock is set to isLock rather than only being turned on, so a call with false
            // unlocks a layer that was locked.
            layer.Lock = isLock;
        }

        #endregion

        /// <summary>
        /// 切换到3d透视模式，如果当前vDraw处于透视的状态，则关闭透视状态。
        /// </summary>
        public void SetPerspectiveMode(bool isOn)
        {
            // ResetDrawing is called when there is no active document, so that one is available
            // before the perspective mode is set.
            if (vDraw.ActiveDocument == null)
            {
                ResetDrawing();
            }
            vDraw.ActiveDocument.PerspectiveMod
                = isOn ? vdRender.VdConstPerspectiveMod.PerspectON :
                         vdRender.VdConstPerspectiveMod.PerspectOFF;

            // Highlights are cleared and the toolbar button is synced with the new mode before the
            // redraw.
            UnhighlightAll();
            btnPerspactive.Checked = isOn;
            RefreshDrawing(true);
        }

        /// <summary>
        /// 返回True，如果透视模式被打开
        /// </summary>
        public bool IsPerspectiveMode
        {
            get
            {
                return vDraw.ActiveDocument.PerspectiveMod == vdRender.VdConstPerspectiveMod.PerspectON;
            }
        }

        /// <summary>
        /// This stored value is separate from vDraw.ActiveDocument, which every other member here
        /// uses.
        /// </summary>
        [Obsolete("弃用！这个属性没有任何意义了。")]
        public object ActiveDocument { get; set; }

        /// <summary>
        /// 找出属性名和属性值都匹配的vdFigure
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="propValue"></param>
        /// <returns></returns>
        List<vdFigure> FindFiguresWithProperty(string propName, string propValue)
        {
            // Compares with ==, so a null propValue matches every figure that lacks the property,
            // because GetEntityProperty returns null for those.
            return vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>()
                .Where(vdf => GetEntityProperty(vdf, propName) == propValue).ToList();
        }

        /// <summary>
        /// 快速获取figure的属性值
        /// </summary>
        /// <param name="vdf"></param>
        /// <param name="propName"></param>
        /// <returns></returns>
        string GetEntityProperty(vdFigure vdf, string propName)
        {
            // Returns null when propName is null or empty, when the figure is null, or when the
            // property is not found. Otherwise it returns the value's ToString().
            if (!string.IsNullOrEmpty(propName) && vdf != null)
            {
                vdXProperties xp = vdf.XProperties;

                // Figure内新属性放在props内，这里要解析示意。
                if (vdf.Props != null && vdf.Props != "")
                {
                    // When Props holds text, the properties parsed by GetXProperties are used in
                    // place of the XProperties collection.
                    xp = vdf.GetXProperties();
                }
                if (xp != null)
                {
                    vdXProperty xpro = xp.FindName(propName);
                    if (xpro != null) return xpro.PropValue.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// 把视图的扭转角度设置为0
        /// </summary>
        void CleanViewTwistAngle()
        {
            Vector vDir;
            double Az, El, Tw;
            // 取得视图方向、方位角、仰角、扭转角等参数
            vDraw.ActiveDocument.World2ViewMatrix.GetWorldToViewProperties(out vDir, out Az, out El, out Tw);

            Matrix m1 = new Matrix();
            m1.SetToViewDirection(vDir, 0);

            vDraw.ActiveDocument.World2ViewMatrix = m1;

            RefreshDrawing(true);
        }

        // 标尺
        double HandScale
        {
            // Scale for the current LayoutName taken from ScaleAndTxtHeights. It falls back to 1
            // when the layout has no entry or when its scale is zero or negative, so the division
            // in MeasureDistance never uses 0 from here.
            get
            {
                double ret = 1;
                if (ScaleAndTxtHeights.ContainsKey(LayoutName))
                {
                    ret = ScaleAndTxtHeights[LayoutName].Scale;
                }
                if (ret <= 0) ret = 1;
                return ret;
            }
        }

        // 手工测量
        void MeasureDistance()
        {
            try
            {
                InMeasure = true;
                // Measures again and again until InMeasure becomes false. Because the try wraps
                // the whole loop, any exception ends the measuring silently.
                while (InMeasure)
                {
                    vDraw.Focus();
                    SetOsnap();
                    string V_distance = "";
                    gPoint StartP;
                    gPoint EndP;
                    if (GetMeasureDistTwoPoints(out StartP, out EndP))
                    {
                        double ratio = GetScaleBygPoint(StartP);
                        // Drawing distance is divided by the local scale at the start point and
                        // multiplied by HandScale. For example, a distance of 2000 with a ratio of
                        // 2 and a HandScale of 1 gives 1000. Math.Round rounds halves to the even
                        // number, so 2.5 shows as 2.
                        double value = StartP.Distance2D(EndP) / ratio * HandScale;
                        V_distance = Math.Round(value, 0).ToString();
                        CreateDimEntity(StartP, EndP, V_distance);
                    }
                    //测量完毕后复位
                    vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                    // All open command loops are cancelled before the next round, so each
                    // measurement starts from a clean command state.
                    while (vDraw.ActiveDocument.CommandAction.OpenLoops != 0)
                    {
                        vDraw.ActiveDocument.CommandAction.Cancel();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 空间里两点 直线距离(用于床垫，双杯 排孔)
        /// </summary>
        void MeasureDistance3D()
        {
            try
            {
                vDraw.Focus();
                SetOsnap();
                gPoint StartP;
                gPoint EndP;
                if (GetMeasureDistTwoPoints(out StartP, out EndP))
                {
                    // Uses the true 3D distance rounded to a whole number. For example, (0,0,0) to
                    // (100,200,200) gives 300.
                    CreateDimEntity3D(StartP, EndP, Math.Round(StartP.Distance3D(EndP)).ToString());
                }
                //测量完毕后复位
                vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
            }
            catch { }
        }

        /// <summary>
        /// 2D的直线距离
        /// </summary>
        void MeasureDistance2D()
        {
            try
            {
                vDraw.Focus();
                SetOsnap();
                gPoint StartP;
                gPoint EndP;
                if (GetMeasureDistTwoPoints(out StartP, out EndP))
                {
                    // Creates the dimension and also shows a message with the same rounded 2D
                    // length.
                    CreateDimEntity(StartP, EndP, Math.Round(StartP.Distance2D(EndP)).ToString());

                    MessageBox.Show("长度为:  " + Math.Round(StartP.Distance2D(EndP)).ToString() + "㎜");
                }
                //测量完毕后复位
                vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
            }
            catch { }
        }

        /// <summary>
        /// 获取两个给定点的垂直距离。
        /// </summary>
        void MeasureDistanceVer()
        {
            try
            {
                vDraw.Focus();
                SetOsnap();
                gPoint StartP;
                gPoint EndP;
                if (GetMeasureDistTwoPoints(out StartP, out EndP))
                {
                    // EndP gets StartP's x and y, so Distance3D becomes the height difference
                    // alone. For example, (0,0,100) to (50,30,400) shows 300.
                    EndP.x = StartP.x;
                    EndP.y = StartP.y;
                    MessageBox.Show("长度为:  " + Math.Round(StartP.Distance3D(EndP)).ToString() + "㎜");
                }
                //测量完毕后复位
                vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
            }
            catch { }
        }

        /// <summary>
        /// 测量垂直方向上，创建3D标注。
        /// </summary>
        void MeasureDistanceVer3D()
        {
            try
            {
                vDraw.Focus();
                SetOsnap();
                gPoint StartP;
                gPoint EndP;
                if (GetMeasureDistTwoPoints(out StartP, out EndP))
                {
                    // As in MeasureDistanceVer, only the z difference is left, and it becomes the
                    // label of a 3D dimension.
                    EndP.x = StartP.x;
                    EndP.y = StartP.y;
                    CreateDimEntity3D(StartP, EndP, Math.Round(StartP.Distance3D(EndP)).ToString());
                }
                //测量完毕后复位
                vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
            }
            catch { }
        }

        /// <summary>
        /// 测量横向方向上的距离。
        /// </summary>
        void MeasureDistanceHor()
        {
            try
            {
                vDraw.Focus();
                SetOsnap();
                gPoint StartP;
                gPoint EndP;
                if (GetMeasureDistTwoPoints(out StartP, out EndP))
                {
                    // EndP gets StartP's z, so the distance is the horizontal one in the XY plane.
                    // For example, (0,0,0) to (300,400,90) shows 500.
                    EndP.z = StartP.z;
                    MessageBox.Show("长度为:  " + Math.Round(StartP.Distance3D(EndP)).ToString() + "㎜");
                }
                //测量完毕后复位
                vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
            }
            catch { }
        }


        /// <summary>
        /// 测量横向方向上，创建3D标注。
        /// </summary>
        void MeasureDistanceHor3D()
        {
            try
            {
                vDraw.Focus();
                SetOsnap();
                gPoint StartP;
                gPoint EndP;
                if (GetMeasureDistTwoPoints(out StartP, out EndP))
                {
                    // Flattened to StartP's height as in MeasureDistanceHor, but the result
                    // becomes a 3D dimension instead of a message.
                    EndP.z = StartP.z;
                    CreateDimEntity3D(StartP, EndP, Math.Round(StartP.Distance3D(EndP)).ToString());
                }
                //测量完毕后复位
                vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
            }
            catch { }
        }

        /// <summary>
        /// 设置VDraw捕捉模式，2D模式下开启捕捉
        /// </summary>
        public void SetOsnap()
        {
            try
            {
                // Endpoint and intersection snapping are on only in 2D mode; in any other mode
                // snapping is switched off.
                if (In2DMode)
                {
                    vDraw.ActiveDocument.osnapMode = OsnapMode.END | OsnapMode.INTERS;
                }
                else
                {
                    vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 3.9 3D标定改版下的捕捉。
        /// </summary>
        /// <param name="beSnap"></param>
        void SetOsnap(bool beSnap)
        {
            try
            {
                // With true this uses the mode rule of SetOsnap(); with false snapping is off
                // whatever the mode.
                if (beSnap)
                {
                    SetOsnap();
                }
                else
                {
                    vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                }
            }
            catch
            {
            }
        }

        void CreateGPointLiner()
        {
            // Draws a chain of unlabelled dimensions, where each end point becomes the next start.
            // It stops as soon as no start point or end point is returned.
            gPoint StartP = vDraw.ActiveDocument.ActionUtility.getUserPoint() as gPoint;
            gPoint EndP;
            if (StartP == null) return;
            while (true)
            {
                EndP = vDraw.ActiveDocument.ActionUtility.getUserRefPoint(StartP) as gPoint;
                if (EndP == null) return;
                CreateDimEntity(StartP, EndP, "");
                StartP = EndP;
            }
        }

        public vdTextstyle GetMeasureTextStyle()
        {
            string fName = "MeasureTextStyle";
            // The style is looked up by name and created only the first time. Later calls return
            // the existing style without resetting its width factor or fonts.
            vdTextstyle ret = vDraw.ActiveDocument.TextStyles.FindName(fName);
            if (ret == null)
            {
                vDraw.ActiveDocument.TextStyles.Add(fName);
                ret = vDraw.ActiveDocument.TextStyles.FindName(fName);
                ret.WidthFactor = 0.8;
                ret.FontFile = "Tssdeng.shx";
                ret.BigFontFile = "Tssdchn.shx";
                ret.Update();
            }
            return ret;
        }

        /// <summary>
        /// 根据C_Globals.IsMearsureAreaRealValue调整mText的面积显示，可显示成平方米
        /// </summary>
        public void ShowAreaAsMOrReal()
        {
            // Rewrites area labels on the __DimEntity layer that have both _DimPro and
            // _DimProArea. For example, an area of 2500000 shows as "面积:2500000" in real-value
            // mode, and as "面积:2.5m2" otherwise.
            bool bNeedUpdate = true;
            foreach (vdFigure fig in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (fig.Layer.Name == "__DimEntity")
                {
                    vdXProperty dimpro = fig.XProperties.FindName("_DimPro");
                    if (dimpro != null && fig is vdMText)
                    {
                        vdMText fmt = fig as vdMText;
                        vdXProperty areaProp = fmt.XProperties.FindName("_DimProArea");

                        if (areaProp != null && areaProp.PropValue != null)
                        {
                            try
                            {
                                double areaValue = (double)areaProp.PropValue;
                                if (C_Globals.IsMearsureAreaRealValue)  //是否求实际值
                                {
                                    // The first label already in the requested unit stops the
                                    // whole loop and the regen is skipped. Labels before it have
                                    // already been rewritten.
                                    if (fmt.TextString.EndsWith("m2"))
                                        bNeedUpdate = true;
                                    else
                                    {
                                        bNeedUpdate = false;
                                        break;
                                    }
                                    fmt.TextString = "面积:" + Math.Round(areaValue, 0);
                                }
                                else
                                {

                                    if (!fmt.TextString.EndsWith("m2"))
                                        bNeedUpdate = true;
                                    else
                                    {
                                        bNeedUpdate = false;
                                        break;
                                    }
                                    fmt.TextString = "面积:" + Math.Round(areaValue / 1000000, 6) + "m2";
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            // The drawing is regenerated only when the loop ran without finding a label already in
            // the requested unit.
            if (bNeedUpdate)
                vDraw.ActiveDocument.CommandAction.RegenAll();
        }
    }
}
