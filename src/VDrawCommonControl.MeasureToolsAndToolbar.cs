using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using vdBlock = VectorDraw.Professional.vdObjects.vdBlock;
using System.IO;
using System.Linq;

using System.Collections.Generic;
using System.Drawing;
#if !FreeVersion
using C1.Win.C1BarCode;
#endif

namespace SelbeNo.VDraw
{
	public partial class VDrawCommonControl : UserControl
	{
		#region Custom Measure Tools

		void MeasureArea()
		{
			try
			{
				InMeasure = true;
				SetOsnap(true);
				double area = 0;
				double perimeter = 0;
				Vertexes vertexes;
				bool ret = vDraw.ActiveDocument.CommandAction.CmdArea2("P", null, out area, out perimeter, out vertexes);
				if (ret)
				{
					dimIndex++;
					vdPolyline poly = new vdPolyline(vDraw.ActiveDocument, vertexes);
					poly.VertexList.makeClosed();
					poly.XProperties.Add("_DimPro").PropValue = "_DimPro" + dimIndex;
					vDraw.ActiveDocument.ActiveLayOut.Entities.Add(poly);
					poly.PenColor.ColorIndex = 0;
					SetEntityLayer(poly, "__DimEntity", false);

					gPoints pts = new gPoints();
					gPoint firstPt = null;
					foreach (Vertex vertex in poly.VertexList)
					{
						if (firstPt == null) firstPt = vertex.AsgPoint();
						pts.Add(vertex.AsgPoint());
					}
					poly.LineWeight = VdConstLineWeight.vdLineWeight050;

					Box box = new Box();
					box.AddPoints(pts);
					gPoint midPoint = box.MidPoint;

					string text = "";
					double scale = GetScaleBygPoint(firstPt);
					double scaleSquare = scale * scale;
					double realArea = Math.Abs(poly.Area() / scaleSquare * HandScale * HandScale);
					text = "面积:" + Math.Round(realArea, 0);
					if (!C_Globals.IsMearsureAreaRealValue)
					{
						text = "面积:" + Math.Round(realArea / 1e+06, 6) + "m2";
					}

					vdMText txtArea = new vdMText(vDraw.ActiveDocument);
					txtArea.Style = GetMeasureTextStyle();
					txtArea.HorJustify = VdConstHorJust.vdTextHorMid;
					txtArea.VerJustify = VdConstVerJust.vdTextVerCen;
					txtArea.AlignToView = true;
					txtArea.AlignToViewSize = 15;
					txtArea.TextString = text;
					txtArea.XProperties.Add("_DimPro").PropValue = "_DimPro" + dimIndex;
					txtArea.XProperties.Add("_DimProArea").PropValue = realArea;
					vDraw.ActiveDocument.ActiveLayOut.Entities.Add(txtArea);
					txtArea.InsertionPoint.x = midPoint.x;
					txtArea.InsertionPoint.y = midPoint.y;
					txtArea.PenColor.ColorIndex = 0;
					SetEntityLayer(txtArea, "__DimEntity", false);
					txtArea.Update();

					vDraw.ActiveDocument.Redraw(true);
				}
				SetOsnap(false);
			}
			catch (Exception ee) { SetOsnap(false); MessageBox.Show(ee.Message); }

			InMeasure = false;
		}

		void MeasureArea3D()
		{
			try
			{
				vDraw.Focus();
				this.vDraw.ActiveDocument.osnapMode = OsnapMode.Vertex | OsnapMode.Endpoint;

				double dblArea = 0;
				double dblLength = 0;
				if (this.vDraw.ActiveDocument.CommandAction.CmdArea("P", null, out dblArea, out dblLength))
				{
					MessageBox.Show(
						string.Format("面积：{0} \n周长：{1}",
						Math.Abs(dblArea),
						dblLength));
				}
				this.vDraw.ActiveDocument.osnapMode = OsnapMode.None;
			}
			catch (Exception ee)
			{
				this.vDraw.ActiveDocument.osnapMode = OsnapMode.None;
				MessageBox.Show(ee.Message);
			}

		}
		/// <summary>
		/// 若为三维视图，通过捕捉获取点或者手动指入三维坐标
		/// </summary>
		/// <param name="outPt1"></param>
		/// <param name="outPt2"></param>
		/// <returns></returns>
		bool GetMeasureDistTwoPoints(out gPoint outPt1, out gPoint outPt2)
		{
			try
			{
				//是2D视角
				#region 2D视角
				if (In2DMode)
				{
					outPt1 = null;
					outPt2 = null;

					try
					{
						outPt1 = this.vDraw.ActiveDocument.ActionUtility.getUserPoint() as gPoint;
					}
					catch { outPt1 = null; }
					if (outPt1 == null) return false;

					try
					{
						outPt2 = this.vDraw.ActiveDocument.ActionUtility.getUserRefPoint(outPt1) as gPoint;
					}
					catch { outPt2 = null; }
					if (outPt2 == null) return false;

					return true;
				}
				#endregion

				outPt1 = null;
				outPt2 = null;
				OpenGLRender df = this.vDraw.ActiveDocument.ActiveRender.ActiveRender as OpenGLRender;
				//不为opengl视角
				if (df == null)
				{
					outPt1 = this.vDraw.ActiveDocument.ActionUtility.getUserPoint() as gPoint;
					if (outPt1 == null) return false;

					outPt2 = this.vDraw.ActiveDocument.ActionUtility.getUserRefPoint(outPt1) as gPoint;
					if (outPt2 == null) return false;

					return true;
				}

				if (GetPoint(out outPt1, false) != StatusCode.UserInput) return false;
				if (outPt1 == null) return false;

				gPoint pt = this.vDraw.ActiveDocument.ActionUtility.getUserRefPoint1(outPt1, df) as gPoint;
				if (pt == null) return false;

				gPoint ptPixel = this.vDraw.ActiveDocument.View2PixelMatrix.Transform(pt);
				Point pp = new Point((int)ptPixel.x, (int)ptPixel.y);

				outPt2 = df.GetPixel3dProjection(pp, -1);
				if (outPt2 == null) return false;

				return true;
			}
			catch (System.Exception e)
			{
				outPt1 = null;
				outPt2 = null;
				return false;
			}
		}

		public bool IsUnitMeter()
		{
			double dh = this.TxtHeight;
			if (dh > 20)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		public bool NeedUpdateTxtHeightAndScale
		{
			get
			{
				if (this.vDraw.ActiveDocument.FileName != m_FileName
					|| this.vDraw.ActiveDocument.ActiveLayOut.Name != layoutName)
				{
					layoutName = this.vDraw.ActiveDocument.ActiveLayOut.Name;
					m_FileName = this.vDraw.ActiveDocument.FileName;
					return true;
				}
				return m_NeedUpdateTxtHeightAndScale;
			}

			set
			{
				m_NeedUpdateTxtHeightAndScale = value;
			}
		}

		void UpdateTxtHeightAndScale()
		{
			if (NeedUpdateTxtHeightAndScale)
			{
				m_txtHeight = GetTxtHeight();
				if (m_txtHeight < 50)
				{
					m_LineScale = 1000;
				}
				else
				{
					m_LineScale = 1;
				}
				NeedUpdateTxtHeightAndScale = false;
			}
		}

        /// <summary>
		/// 文字高度，米制
		/// </summary>
		public double TxtHeight
		{
			get
			{
				UpdateTxtHeightAndScale();
				double dh = m_txtHeight / HandScale;

				if (dh < VectorDraw.Render.vdRenderGlobalProperties.MinTextHeight)
				{
					dh = VectorDraw.Render.vdRenderGlobalProperties.MinTextHeight;
				}
				return dh;
			}
			set
			{
				m_txtHeight = value;
			}
		}

		double LineScale
		{
			get
			{
				UpdateTxtHeightAndScale();
				return m_LineScale;
			}
			set
			{
				m_LineScale = value;
			}
		}

		/// <summary>
		/// 获取图纸上的文字高度，最多取200个文字的平均值
		/// </summary>
		/// <returns></returns>
		public double GetTxtHeight()
		{
			Cursor c = this.Cursor;
			this.Cursor = Cursor = Cursors.WaitCursor;
			txts.Clear();
			explodeAll(vDraw.ActiveDocument.ActiveLayOut.Entities);

			double ret = 0;
			double count = 0;
			foreach (var item in txts)
			{
				ret += item.Value;
				count++;
			}

			foreach (vdFigure fig in vDraw.ActiveDocument.Entities)
			{
				if (fig != null)
				{
					if (fig is vdViewport)
					{
						ret += fig.BoundingBox.Width / 100;
						count++;
					}
				}
			}

			this.Cursor = c;
			if (count == 0)
			{
				var box = vDraw.ActiveDocument.ActiveLayOut.Entities.GetBoundingBox(true, false);
				double minHeight = 0;
				if (box.Width < 1)
				{
					minHeight = vDraw.ActiveDocument.ActiveLayOut.ActiveRender.Height / 200;
				}

				minHeight = Math.Max(Math.Min(box.Width / 100, 500), minHeight);
				return minHeight;
			}
			else
			{
				return ret / count;
			}
		}

		void explodeAll(vdEntities vde)
		{
			foreach (vdFigure en in vde)
			{
				if (en is vdText)
				{
					vdText txt = en as vdText;
					if (txt.Layer == null || !(en.Layer.Name == "__DimEntity"))
					{
						if (!txts.ContainsKey(txt.Id))
						{
							txts.Add(txt.Id, txt.Height);
						}
					}
				}
			}

			if (txts.Count > 200)
				return;

			foreach (vdFigure en in vde)
			{
				//剥文字
				if (en is vdInsert || en is vdMText || en is vdAttrib)
				{
					vdEntities col = en.Explode();
					if (col != null)
					{
						explodeAll(col);
					}
				}
			}
		}

		void CreateDimEntity3D(gPoint pt1, gPoint pt2, string text)
		{
			vdLine tline = new vdLine();
			tline.SetUnRegisterDocument(vDraw.ActiveDocument);
			tline.setDocumentDefaults();
			tline.PenColor.ColorIndex = 10;
			tline.LineWeight = VdConstLineWeight.vdLineWeight005;

			vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(tline);
			SetEntityLayer(tline, "__DimEntity", true);
			_dimEntities.Add(tline);

			tline.StartPoint = pt1;
			tline.EndPoint = pt2;

			tline.FrontAll = true;
			tline.Update();
			tline.Invalidate();

			vdPoint ptsPoint = new vdPoint(vDraw.ActiveDocument, pt1);
			ptsPoint.PenColor.ColorIndex = 2;
			vdPoint ptePoint = new vdPoint(vDraw.ActiveDocument, pt2);
			ptePoint.PenColor.ColorIndex = 2;

			ptsPoint.FrontAll = true;
			ptePoint.FrontAll = true;

			vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(ptsPoint);
			vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(ptePoint);

			SetEntityLayer(ptsPoint, "__DimEntity", true);
			SetEntityLayer(ptePoint, "__DimEntity", true);

			_dimEntities.Add(ptsPoint);
			_dimEntities.Add(ptePoint);

			if (!string.IsNullOrEmpty(text))
			{
				gPoint pt = new gPoint((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2, (pt1.z + pt2.z) / 2);
				vdText txtDim = new vdText();
				txtDim.SetUnRegisterDocument(vDraw.ActiveDocument);
				txtDim.setDocumentDefaults();
				txtDim.InsertionPoint = pt;
				txtDim.TextString = text;
				txtDim.Height = 80;
				txtDim.AlignToView = true;
				txtDim.PenColor.ColorIndex = 10;
				txtDim.FrontAll = true;

				vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(txtDim);
				_dimEntities.Add(txtDim);

				txtDim.Update();
				txtDim.Invalidate();
			}
			RefreshDrawing(true);
		}

		void CreateDimEntity(gPoint pt1, gPoint pt2, string text)
		{
			dimIndex++;

			vdLine tline = new vdLine();
			tline.SetUnRegisterDocument(vDraw.ActiveDocument);
			tline.setDocumentDefaults();
			tline.PenColor.ColorIndex = 0;
			tline.LineWeight = VdConstLineWeight.vdLineWeight050;
			tline.StartPoint = pt1;
			tline.EndPoint = pt2;
			tline.FrontAll = true;
			tline.XProperties.Add("_DimPro").PropValue = "_DimPro" + dimIndex;
			SetEntityLayer(tline, "__DimEntity", false);

			_dimEntities.Add(tline);

			tline.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
			vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(tline);
			tline.Update();
			tline.Invalidate();

			vdPoint ptsPoint = new vdPoint(vDraw.ActiveDocument, tline.StartPoint);
			ptsPoint.PenColor.ColorIndex = 2;
			vdPoint ptePoint = new vdPoint(vDraw.ActiveDocument, tline.EndPoint);
			ptePoint.PenColor.ColorIndex = 1;

			ptsPoint.FrontAll = true;
			ptePoint.FrontAll = true;

			ptsPoint.XProperties.Add("_DimPro").PropValue = "_DimPro" + dimIndex;
			ptePoint.XProperties.Add("_DimPro").PropValue = "_DimPro" + dimIndex;

			vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(ptsPoint);
			vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(ptePoint);

			SetEntityLayer(ptsPoint, "__DimEntity", false);
			SetEntityLayer(ptePoint, "__DimEntity", false);

			_dimEntities.Add(ptsPoint);
			_dimEntities.Add(ptePoint);

			if (!string.IsNullOrEmpty(text))
			{

				gPoint pt = new gPoint(
					(tline.StartPoint.x + tline.EndPoint.x) / 2,
					(tline.StartPoint.y + tline.EndPoint.y) / 2,
					(tline.StartPoint.z + tline.EndPoint.z) / 2);
				vdText txtDim = new vdText(vDraw.ActiveDocument, text, pt, 15);
				vdTextstyle style = GetMeasureTextStyle();
				txtDim.Style = style;
				txtDim.HorJustify = VdConstHorJust.vdTextHorMid;
				txtDim.VerJustify = VdConstVerJust.vdTextVerBottom;
				txtDim.AlignToView = true;
				txtDim.AlignToViewSize = 15;

				txtDim.Height = 0.0001;
				txtDim.XProperties.Add("_DimPro").PropValue =
					"_DimPro" + dimIndex;

				vDraw.ActiveDocument.ActiveLayOut.Entities.Add(txtDim);
				txtDim.PenColor.ColorIndex = 0;
				SetEntityLayer(txtDim, "__DimEntity", false);

				_dimEntities.Add(txtDim);

				txtDim.Update();
				vDraw.ActiveDocument.Redraw(true);
			}
		}
        #endregion

        #region Ribbon Events Handling
        private void CustomButton_Click(object sender, EventArgs e)
        {
            int cmdId;
            if (_dictCustomButton.TryGetValue(sender as ButtonItem, out cmdId))
            {
                PostMessageToVDraw(cmdId);
            }
        }

        private void btnPerspactive_Click(object sender, EventArgs e)
        {
            SetPerspectiveMode(vDraw.ActiveDocument.PerspectiveMod == 0);
        }

        private void btnWalkThrough_Click(object sender, EventArgs e)
        {
            //turn off all lights
            foreach (vdLight light in vDraw.ActiveDocument.Lights)
            {
                light.Enable = false;
            }
            vDraw.ActiveDocument.CommandAction.Cancel();
            //if you are using professional render then assign draw type to iisDrawSpeed
            vDraw.ActiveDocument.GlobalRenderProperties.SpeedupModel = iVectorRenderSpeedUpModel.iisDrawSpeed;
            //activate perspective mode
            vDraw.ActiveDocument.PerspectiveMod = vdRender.VdConstPerspectiveMod.Fixed_Distance_And_Target;
            //set sensitivity
            vDraw.ActiveDocument.GlobalRenderProperties.FirstDrawRange = 10000;
            vDraw.ActiveDocument.GlobalRenderProperties.TimerBreakForDraw = 40;
#if !FreeVersion
            vDraw.ActiveDocument.GlobalRenderProperties.ShowMinPixels = 6;
#endif
            btnWalkThrough.Checked = true;
            if (vDraw.ActiveDocument.PerspectiveMod == vdRender.VdConstPerspectiveMod.None) CleanViewTwistAngle();
            this.SetPerspectiveMode(true);
            //get user walkthrough move operation
            vDraw.ActiveDocument.ActionUtility.getUserWalkThrough(800, true);
            btnWalkThrough.Checked = false;
        }

        private void btnZoomAll_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.ZoomExtents();
            vDraw.ActiveDocument.CommandAction.Zoom("E", null, null);
        }

        private void btnRotation_Click(object sender, EventArgs e)
        {
            PostMessageToVDraw((int)VectorDrawMessages.ID_ORBIT);
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            string ret = string.Empty;
            if (sender == btnTopView) ret = "vtop";
            else if (sender == btnBottomView) ret = "vbottom";
            else if (sender == btnFrontView) ret = "vfront";
            else if (sender == btnBackView) ret = "vback";
            else if (sender == btnLeftView) ret = "vleft";
            else if (sender == btnRightView) ret = "vright";
            else if (sender == btnNEView) ret = "vine";
            else if (sender == btnNWView) ret = "vinw";
            else if (sender == btnSEView) ret = "vise";
            else if (sender == btnSWView) ret = "visw";
            if (ret != string.Empty)
            {
                vDraw.ActiveDocument.CommandAction.View3D(ret);
                vDraw.Refresh();
            }
        }

        private void btnShadeOn_Click(object sender, EventArgs e)
        {
        }

        private void colorPicker_SelectedColorChanged(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.Model.BkColorEx = colorPicker.SelectedColor;
            RefreshDrawing(true);
        }

        private void btnDist_Click(object sender, EventArgs e)
        {
            PostMessageToVDraw((int)VectorDrawMessages.ID_DISTANCE);
        }

        private void btnVerDist_Click(object sender, EventArgs e)
        {
            PostMessageToVDraw((int)VectorDrawMessages.ID_VERDISTANCE);
        }

        private void btnHorDist_Click(object sender, EventArgs e)
        {
            PostMessageToVDraw((int)VectorDrawMessages.ID_HORDISTANCE);
        }

        private void btnArea_Click(object sender, EventArgs e)
        {
            PostMessageToVDraw((int)VectorDrawMessages.ID_AREA);
        }

        private void btnCleanDim_Click(object sender, EventArgs e)
        {
            _dimEntities.ForEach(ent =>
            {
                ent.Deleted = true;
                ent.Update();
                ent.Invalidate();
            });
            _dimEntities.Clear();
            RefreshDrawing(true);
        }

        private void btnClearLineMenu_Click(object sender, EventArgs e)
        {
            ClearMeasureLayerEntity();
            RefreshDrawing(true);
        }

        /// <summary>
        /// 清空测量操作所产生的实体
        /// </summary>
        public void ClearMeasureLayerEntity()
        {
            List<vdFigure> entsToDel = new List<vdFigure>();
            // A measure taken in a paper layout is in that layout's entities, not the model's.
            foreach (vdFigure ent in vDraw.ActiveDocument.Entities.Concat(vDraw.ActiveDocument.ActiveLayOut.Entities).Distinct())
            {
                if (ent.Layer.Name == "__DimEntity")
                {
                    entsToDel.Add(ent);
                }
            }
            for (int i = 0; i < entsToDel.Count; i++)
            {
                vdFigure ent = entsToDel[i];
                vDraw.ActiveDocument.Entities.RemoveItem(ent);
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(ent);
                ent.Deleted = true;
                ent.Update();
            }
            _dimEntities.ForEach(ent =>
            {
                ent.Deleted = true;
                ent.Update();
                ent.Invalidate();
            });
            _dimEntities.Clear();
        }

        private void btnRotAroundPt_Click(object sender, EventArgs e)
        {
            PostMessageToVDraw((int)VectorDrawMessages.ID_ORBIT_AROUNDPT);
        }

        private void btnSlice_CheckedChanged(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.ActiveLayOut.InSectionClipMode = btnSlice.Checked;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openfile = new OpenFileDialog();
            if (openfile.ShowDialog(this) != DialogResult.OK) return;
            OpenFile(openfile.FileName, false);
        }

        private void btnAddToCurrent_Click(object sender, EventArgs e)
        {
            OpenFileDialog openfile = new OpenFileDialog();
            if (openfile.ShowDialog(this) != DialogResult.OK) return;
            AddFileToCurrent(openfile.FileName, Path.GetFileName(openfile.FileName), true, false);
        }

        private void AddCAdFileToCurrent_Click(object sender, EventArgs e)
        {
            OpenFileDialog openfile = new OpenFileDialog();
            if (openfile.ShowDialog(this) != DialogResult.OK) return;
            AddFileToCurrent(openfile.FileName, Path.GetFileName(openfile.FileName), true, true);
        }

        private void btnSaveCurrent_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefile = new SaveFileDialog();
            savefile.Filter = "*.bim;*.vdcl|*.bim;*.vdcl";
            if (savefile.ShowDialog(this) != DialogResult.OK) return;
            if (vDraw.ActiveDocument.SaveAs(savefile.FileName))
                MessageBox.Show("Saved!");
            else
                MessageBox.Show("Save Failed!");
        }

        private void menuRightClick_Opening(object sender, CancelEventArgs e)
        {
        }

        private void menuTopView_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.CommandAction.View3D("VTOP");
        }

        private void menuRotation_Click(object sender, EventArgs e)
        {
            btnRotation_Click(null, null);
        }

        private void menuShowAll_Click(object sender, EventArgs e)
        {
            btnZoomAll_Click(null, null);
        }

        private void menuHide_Click(object sender, EventArgs e)
        {
            vdSelection ents = vDraw.ActiveDocument.GetGripSelection();
            foreach (vdFigure ent in ents) ent.FastVisible = false;
            this.RefreshDrawing(true);
        }

        private void menuHideSameType_Click(object sender, EventArgs e)
        {
            vdSelection ents = vDraw.ActiveDocument.GetGripSelection();
            foreach (vdFigure ent in ents)
            {
                string name = GetEntityProperty(ent, "#name");
                if (name != null)
                {
                    List<vdFigure> ss = this.FindFiguresWithProperty("#name", name);
                    if (ss == null) return;
                    ss.ForEach(entity => entity.FastVisible = false);
                }
            }
            this.RefreshDrawing(true);
        }

        private void menuCancelHide_Click(object sender, EventArgs e)
        {
            List<HidedEntity> hiddenList = new List<HidedEntity>();
            foreach (vdFigure ent in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (!ent.FastVisible)
                {
                    string name = GetEntityProperty(ent, "#name");
                    if (!string.IsNullOrEmpty(name))
                        hiddenList.Add(new HidedEntity() { Check = false, Figure = ent, Name = name });
                }
            }
            if (hiddenList.Count > 0)
            {
                FormHideSetting hide = new FormHideSetting(hiddenList);
                hide.StartPosition = FormStartPosition.CenterScreen;
                if (hide.ShowDialog(this) != DialogResult.OK) return;
                if (hide.SelectedEntities != null)
                    hide.SelectedEntities.ForEach(entity => entity.FastVisible = true);
                this.RefreshDrawing(true);
            }
            else MessageBox.Show("当前没有隐藏的实体。");
        }


        private void menuModelWindow_Click(object sender, EventArgs e)
        {
            ModelPanelVisiable = menuModelWindow.Checked;
        }

        private void menuPropertyWindow_Click(object sender, EventArgs e)
        {
            PropertyPanelVisiable = menuPropertyWindow.Checked;
        }
        #endregion

        #region 关联管理
        public bool AddXRef(string fileName)
        {
            return AddXRef(fileName, true);
        }
        #endregion
    }
}
