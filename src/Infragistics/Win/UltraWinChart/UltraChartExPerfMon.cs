using System;
using Infragistics.Win.UltraWinChart;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Extends UltraChart with the ability to select/scale regions on a UltraChart
/// </summary>
namespace Infragistics.Win.UltraWinChart
{
	/// <summary>
	/// Extends UltraChart with the ability to select/scale regions on a UltraChart
	/// </summary>
	public class UltraChartExPerfMon : UltraChart
	{
		private Point _startPoint;
		private Point _middlePoint;
		private Point _endPoint;
		private double _scaleX;
		private double _scrollX;
		private double _scaleY;
		private double _scrollY;
		private bool _mouseDown;
		private bool _scrolling;
		private bool _updateChartScale = true;

		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager _ToolTipManager = null;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipInfo _ToolTipInfo = null;

		/// <summary>
		/// Gets/Sets the ultra tooltip manager instance to use when showing/hiding tooltips for chart elements
		/// </summary>
		public Infragistics.Win.UltraWinToolTip.UltraToolTipManager ToolTipManager
		{
			get { return _ToolTipManager; }
			set
			{
				// A null value is ignored and the previous manager is kept.
				if (value != null)
				{
					_ToolTipManager = value;
					this.ToolTipInfo = _ToolTipManager.GetUltraToolTip(this);
				}
			}
		}

		/// <summary>
		/// Gets/Sets the ultra tooltip info object to show when showing a tool tip
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ToolTipInfo
		{
			get { return _ToolTipInfo; }
			set
			{
				// A null value is ignored. Any assigned info is always enabled.
				if (value != null)
				{
					_ToolTipInfo = value;
					_ToolTipInfo.Enabled = Infragistics.Win.DefaultableBoolean.True;
				}
			}
		}

		/// <summary>
		/// Gets/Sets whether the X-Axis is to hidden (collapsed) or displayed (uncollapsed)
		/// </summary>
		[
		System.ComponentModel.DesignerSerializationVisibility(
		System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)
		]
		public bool HideAxisXExtend
		{
			get
			{
				// An Extent of 0 means the X axis is hidden. Showing it again restores an extent
				// of 110.
				return this.CompositeChart.ChartAreas.FromKey("area1").Axes.FromKey("axisX").Extent == 0;
			}
			set
			{
				if (value == true)
				{
					this.CompositeChart.ChartAreas.FromKey("area1").Axes.FromKey("axisX").Extent = 0;
				}
				else
				{
					this.CompositeChart.ChartAreas.FromKey("area1").Axes.FromKey("axisX").Extent = 110;

				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the UltraChartExPerfMon class
		/// </summary>
		public UltraChartExPerfMon()
		{
			this.DataItemOver += new Infragistics.UltraChart.Shared.Events.DataItemOverEventHandler(UltraChartExPerfMon_DataItemOver);
			this.DataItemOut += new Infragistics.UltraChart.Shared.Events.DataItemOutEventHandler(UltraChartExPerfMon_DataItemOut);
			this.FillSceneGraph += new Infragistics.UltraChart.Shared.Events.FillSceneGraphEventHandler(UltraChartExPerfMon_FillSceneGraph);
			this.Scrolling += new Infragistics.UltraChart.Shared.Events.ChartScrollScaleEventHandler(UltraChartExPerfMon_Scrolling);
			this.Scaling += new Infragistics.UltraChart.Shared.Events.ChartScrollScaleEventHandler(UltraChartExPerfMon_Scaling);
		}

		/// <summary>
		/// Hide the tool tip window whenever the mouse leaves a series data point
		/// </summary>
		private void UltraChartExPerfMon_DataItemOut(object sender, Infragistics.UltraChart.Shared.Events.ChartDataEventArgs e)
		{
			if (ToolTipManager == null) { return; }
			ToolTipManager.HideToolTip();
		}

		/// <summary>
		/// Show the tool tip window when the mouse enters a series data point
		/// </summary>
		private void UltraChartExPerfMon_DataItemOver(object sender, Infragistics.UltraChart.Shared.Events.ChartDataEventArgs e)
		{
			if (ToolTipManager == null || e.Primitive.Series == null) { return; }

			Point pLoc = Control.MousePosition;
			// Offset by 16 px so the tooltip is not drawn under the cursor.
			pLoc.Offset(16, 16);

			if (e.Primitive.Series.PEs.Count > 0)
			{
				if (ToolTipInfo.ToolTipTitleAppearance.Image == null)
				{
					ToolTipInfo.ToolTipTitleAppearance.Image = UltraChartEx.GetToolTipTitleImage();
				}

				// The title image is filled with the series' first paint element fill, which acts
				// as a colour swatch.
				UltraChartEx.FillToolTipTitleImage(ToolTipInfo.ToolTipTitleAppearance.Image as Bitmap, e.Primitive.Series.PEs[0].Fill);
			}

			this.ToolTipInfo.ToolTipTitle = e.Primitive.Series.Label;
			this.ToolTipInfo.ToolTipTextFormatted = string.Format("Value: <span style=\"font-weight:bold;\">{0:N2}</span><br/>Start Time: {1}",
																	e.DataValue,
																	e.ColumnLabel,
																	Environment.NewLine);

			ToolTipManager.SetUltraToolTip(this, ToolTipInfo);
			ToolTipManager.ShowToolTip(this, pLoc);
		}

		/// <summary>
		/// Zoom in if the user drags the mouse over a region of the chart. Do nothing otherwise.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// left mouse button
			if (e.Button == MouseButtons.Left)
            {
                // scroll
                if (_scrolling)
                {
                    _scrolling = false;
                    // A drag that a scroll interrupted ends with no box and no zoom.
                    base.Capture = false;
                    _mouseDown = false;
                    _endPoint = _startPoint;
                    this.InvalidateLayers();
                }
                else if (_mouseDown)
                {
                    Infragistics.UltraChart.Core.IAdvanceAxis XAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[0].ChartLayer.Grid["X"];
                    Infragistics.UltraChart.Core.IAdvanceAxis YAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[0].ChartLayer.Grid["Y"];

                    Point mloc = e.Location;


                    #region Set MouseLoc

                    //X0
                    if (e.X < XAxis0.MapMinimum)
                    {
                        mloc.X = (int)XAxis0.MapMinimum;
                    }
                    else if (e.X > XAxis0.MapMaximum)
                    {
                        mloc.X = (int)XAxis0.MapMaximum;
                    }

                    //Y0
                    if (e.Y < YAxis0.MapMaximum)
                    {
                        mloc.Y = (int)YAxis0.MapMaximum;
                    }
                    else if (e.Y > YAxis0.MapMinimum)
                    {
                        mloc.Y = (int)YAxis0.MapMinimum;
                    }

                    #endregion

                    _endPoint = mloc;

                    base.Capture = false;
                    _mouseDown = false;

                    int diffX = Math.Abs(_endPoint.X - _startPoint.X);
                    int diffY = Math.Abs(_endPoint.Y - _startPoint.Y);
                    // If the drag moved less than 10 px both across and down, it is a click and no
                    // zoom happens.
                    if ((diffX < 10) && (diffY < 10))
                    {
                        return;
                    }

                    // Tells the next FillSceneGraph pass to compute a new scale from the finished
                    // box.
                    _updateChartScale = true;
                    this.InvalidateLayers();
                }
            }
		}

		/// <summary>
		/// Store the starting point of the mouse when pressed
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);


			// left mouse button, on a chart with both layers
			if (e.Button == MouseButtons.Left && this.CompositeChart.ChartLayers.Count >= 2)
			{
				Infragistics.UltraChart.Core.IAdvanceAxis XAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[0].ChartLayer.Grid["X"];
				Infragistics.UltraChart.Core.IAdvanceAxis YAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[0].ChartLayer.Grid["Y"];

				Point mloc = e.Location;


				#region Set MouseLoc

				//X0
				if (e.X < XAxis0.MapMinimum)
				{
					mloc.X = (int)XAxis0.MapMinimum;
				}
				else if (e.X > XAxis0.MapMaximum)
				{
					mloc.X = (int)XAxis0.MapMaximum;
				}

				//Y0
				if (e.Y < YAxis0.MapMaximum)
				{
					mloc.Y = (int)YAxis0.MapMaximum;
				}
				else if (e.Y > YAxis0.MapMinimum)
				{
					mloc.Y = (int)YAxis0.MapMinimum;
				}

                #endregion


				base.Capture = true;
				_mouseDown = true;

				_startPoint = mloc;
				_middlePoint = mloc;
			}
		}

		/// <summary>
		/// Draw a box around the mouse region if a mouse drag event occur. Otherwise do nothing if a normal mouse move event occur
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			Point mloc = e.Location;


			if (e.Button == MouseButtons.Left && this.CompositeChart.ChartLayers.Count >= 2)
			{
				Infragistics.UltraChart.Core.IAdvanceAxis XAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[0].ChartLayer.Grid["X"];
				Infragistics.UltraChart.Core.IAdvanceAxis YAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[0].ChartLayer.Grid["Y"];


				#region Set MouseLoc

				//X0
				if (e.X < XAxis0.MapMinimum)
				{
					mloc.X = (int)XAxis0.MapMinimum;
				}
				else if (e.X > XAxis0.MapMaximum)
				{
					mloc.X = (int)XAxis0.MapMaximum;
				}

				//Y0
				if (e.Y < YAxis0.MapMaximum)
				{
					mloc.Y = (int)YAxis0.MapMaximum;
				}
				else if (e.Y > YAxis0.MapMinimum)
				{
					mloc.Y = (int)YAxis0.MapMinimum;
				}

                #endregion





				// if the axes are scrolling
				if (_scrolling)
				{
					base.Capture = true;
				}
				else
				{
                    // Starts a drag here if no mouse-down was recorded, for example when the
                    // button was pressed before the pointer entered the plot.
                    if (!_mouseDown)
                    {
                        base.Capture = true;
                        _mouseDown = true;

                        _startPoint = mloc;
                        _middlePoint = mloc;
                    }

					if (_mouseDown)
					{
						_endPoint = mloc;

						// Distance is measured from the last redraw point, so the layers are
						// invalidated only after at least 10 px of movement.
						int diffX = Math.Abs(_endPoint.X - _middlePoint.X);
						int diffY = Math.Abs(_endPoint.Y - _middlePoint.Y);
						if ((diffX < 10) && (diffY < 10))
						{
							return;
						}

						_middlePoint = mloc;
						this.InvalidateLayers();
					}

				}

			}
		}

		/// <summary>
		/// Zoom in to original size if the user double clicks the mouse on a chart
		/// </summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (this.CompositeChart.ChartLayers.Count < 2)
			{
				return;
			}

			Infragistics.UltraChart.Core.IAdvanceAxis XAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[0].ChartLayer.Grid["X"];
			Infragistics.UltraChart.Core.IAdvanceAxis YAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[0].ChartLayer.Grid["Y"];
            Infragistics.UltraChart.Core.IAdvanceAxis XAxis1 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[1].ChartLayer.Grid["X"];
            Infragistics.UltraChart.Core.IAdvanceAxis YAxis1 = (Infragistics.UltraChart.Core.IAdvanceAxis)this.CompositeChart.ChartLayers[1].ChartLayer.Grid["Y"];


			// The view is reset only when the double-click falls inside the plot areas of both
			// layers.
			if (e.X < XAxis0.MapMinimum || e.Y < YAxis0.MapMaximum || e.X > XAxis0.MapMaximum || e.Y > YAxis0.MapMinimum
                || e.X < XAxis1.MapMinimum || e.Y < YAxis1.MapMaximum || e.X > XAxis1.MapMaximum || e.Y > YAxis1.MapMinimum)
			{
				return;
			}

			// Scale 1 with scroll 0 shows the full, unzoomed range.
			this._scaleX = _scaleY = 1;
			this._scrollX = _scrollY = 0;
			SetChartAxes();
		}

		/// <summary>
		/// Scale the Charts Y-Axis if the user CTRL + mouse wheel on a chart
		/// </summary>
		private void UltraChartExPerfMon_Scaling(object sender, Infragistics.UltraChart.Shared.Events.ChartScrollScaleEventArgs e)
		{
			// Either Ctrl or Shift enables wheel scaling. Only the two Y axes are affected.
			if ((Control.ModifierKeys & Keys.Control) != 0 || (Control.ModifierKeys & Keys.Shift) != 0)
			{
				if ((e.AxisNumber == Infragistics.UltraChart.Shared.Styles.AxisNumber.Y_Axis)
					|| (e.AxisNumber == Infragistics.UltraChart.Shared.Styles.AxisNumber.Y2_Axis))
				{
					_scaleY = e.NewValue;
					SetChartAxes();
				}
			}
		}

		/// <summary>
		/// Scroll and maintain the scaling of the original and scaled images on Y-Axis only if 
		/// the user CTRL + mouse wheel while on the original chart or CTRL + mouse wheel on the scaled chart
		/// </summary>
		private void UltraChartExPerfMon_Scrolling(object sender, Infragistics.UltraChart.Shared.Events.ChartScrollScaleEventArgs e)
		{
			// This is set before the modifier check, so the next left mouse-up ends the scroll
			// instead of being treated as a zoom drag.
			_scrolling = true;

			UltraChart chart = sender as UltraChart;
			if (chart == null)
			{
				return;
			}

			if ((Control.ModifierKeys & Keys.Control) != 0 || (Control.ModifierKeys & Keys.Shift) != 0)
			{
				if ((e.AxisNumber == Infragistics.UltraChart.Shared.Styles.AxisNumber.Y_Axis)
					|| (e.AxisNumber == Infragistics.UltraChart.Shared.Styles.AxisNumber.Y2_Axis))
				{
					double scaleParent = 0;
					double scaleChild = 0;

					if (e.AxisNumber == Infragistics.UltraChart.Shared.Styles.AxisNumber.Y_Axis)
					{
						scaleParent = e.Axis.Scale;
						scaleChild = ((Infragistics.UltraChart.Core.IAdvanceAxis)chart.CompositeChart.ChartLayers[1].ChartLayer.Grid["Y"]).Scale;
					}
					else if (e.AxisNumber == Infragistics.UltraChart.Shared.Styles.AxisNumber.Y2_Axis)
					{
						scaleParent = ((Infragistics.UltraChart.Core.IAdvanceAxis)chart.CompositeChart.ChartLayers[0].ChartLayer.Grid["Y"]).Scale;
						scaleChild = e.Axis.Scale;
					}

					// Scrolls only when both Y axes share the same scale (within 1e-3), so the two
					// layers stay aligned.
					if (Math.Abs(scaleParent - scaleChild) < 1e-3)
					{
						_scrollY = e.NewValue;
						SetChartAxes();
					}
				}
			}
		}

		/// <summary>
		/// Draws a box around the original chart's region if the user is dragging the mouse. 
		/// Calculates the scroll and scale factor for the end chart.
		/// </summary>
		private void UltraChartExPerfMon_FillSceneGraph(object sender, Infragistics.UltraChart.Shared.Events.FillSceneGraphEventArgs e)
		{
			UltraChart chart = sender as UltraChart;
			if (chart == null)
			{
				return;
			}
			// The handlers index ChartLayers[1] directly, so a chart with fewer than two layers is
			// left alone, here and in the mouse handlers.
			if (chart.CompositeChart.ChartLayers.Count < 2)
			{
				return;
			}

			Infragistics.UltraChart.Core.IAdvanceAxis XAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)(chart.CompositeChart.ChartLayers[0].ChartLayer.Grid["X"]);
			Infragistics.UltraChart.Core.IAdvanceAxis YAxis0 = (Infragistics.UltraChart.Core.IAdvanceAxis)(chart.CompositeChart.ChartLayers[0].ChartLayer.Grid["Y"]);
            Infragistics.UltraChart.Core.IAdvanceAxis XAxis1 = (Infragistics.UltraChart.Core.IAdvanceAxis)(chart.CompositeChart.ChartLayers[1].ChartLayer.Grid["X"]);
            Infragistics.UltraChart.Core.IAdvanceAxis YAxis1 = (Infragistics.UltraChart.Core.IAdvanceAxis)(chart.CompositeChart.ChartLayers[1].ChartLayer.Grid["Y"]);


			int diffX = Math.Abs(_endPoint.X - _startPoint.X);
			int diffY = Math.Abs(_endPoint.Y - _startPoint.Y);
			if ((diffX < 10) && (diffY < 10))
			{
				return;
			}

			// Takes the smaller X and Y so the box works whichever way the user dragged.
			Point topLeft = _startPoint;
			if (_endPoint.X < topLeft.X)
			{
				topLeft.X = _endPoint.X;
			}
			if (_endPoint.Y < topLeft.Y)
			{
				topLeft.Y = _endPoint.Y;
			}

			Infragistics.UltraChart.Core.Primitives.Box box = new Infragistics.UltraChart.Core.Primitives.Box(topLeft, diffX, diffY);

			// if we are outside the axis, don't let it be drawn
			if (box.rect.Left < XAxis0.MapMinimum ||
				box.rect.Top < YAxis0.MapMaximum ||
				box.rect.Right > XAxis0.MapMaximum ||
				box.rect.Bottom > YAxis0.MapMinimum ||

                box.rect.Left < XAxis1.MapMinimum ||
                box.rect.Top < YAxis1.MapMaximum ||
                box.rect.Right > XAxis1.MapMaximum ||
                box.rect.Bottom > YAxis1.MapMinimum)
			{
				return;
			}

			// draw the box around the region only on the original image
			if (_mouseDown)
			{
				e.SceneGraph.Add(box);
				return;
			}

			// scale and move the second chart to represent the chart of the first
			if (_updateChartScale)
			{
				_updateChartScale = false;

				// Converts the current scroll fraction into pixels. With an inner width of 400,
				// Scale 1 and Scroll 0, the result is 0.
				double scrollX = (chart.CompositeChart.ChartLayers[0].ChartArea.InnerBounds.Width / XAxis0.Scale - chart.CompositeChart.ChartLayers[0].ChartArea.InnerBounds.Width) * XAxis0.Scroll;
				double scrollY = (chart.CompositeChart.ChartLayers[0].ChartArea.InnerBounds.Height / YAxis0.Scale - chart.CompositeChart.ChartLayers[0].ChartArea.InnerBounds.Height) * YAxis0.Scroll;
				// Example: in a 400 px area at Scale 1, a 100 px wide box 150 px right of
				// MapMinimum gives _scaleX = 0.25 and _scrollX = 150 / (400 - 100) = 0.5.
				_scaleX = XAxis0.Scale * box.rect.Width / chart.CompositeChart.ChartLayers[0].ChartArea.InnerBounds.Width;
				_scaleY = YAxis0.Scale * box.rect.Height / chart.CompositeChart.ChartLayers[0].ChartArea.InnerBounds.Height;
				_scrollX = (box.rect.X - XAxis0.MapMinimum + scrollX) / (chart.CompositeChart.ChartLayers[0].ChartArea.InnerBounds.Width / XAxis0.Scale - box.rect.Width);
				// Y is measured up from the bottom pixel (MapMinimum), because screen Y grows
				// downward while the axis grows upward.
				_scrollY = (YAxis0.MapMinimum - box.rect.Bottom + scrollY) / (chart.CompositeChart.ChartLayers[0].ChartArea.InnerBounds.Height / YAxis0.Scale - box.rect.Height);

				// Deferred with BeginInvoke so the axes are changed after this scene-graph pass
				// finishes rather than during it.
				BeginInvoke(new MethodInvoker(SetChartAxes));
			}
		}

		/// <summary>
		/// Stores the given values, then applies them to the axes.
		/// </summary>
		public void SetChartAxes(double scaleX, double scaleY, double scrollX, double scrollY)
		{
			_scaleX = scaleX;
			_scaleY = scaleY;
			_scrollX = scrollX;
			_scrollY = scrollY;

			SetChartAxes();
		}

		/// <summary>
		/// Axes 1 and 2 receive the same Y values so both Y axes scale and scroll together.
		/// </summary>
		private void SetChartAxes()
		{
			((Infragistics.UltraChart.Resources.Appearance.AxisAppearance)CompositeChart.ChartAreas[0].Axes[0]).ScrollScale.Scale = _scaleX;
			((Infragistics.UltraChart.Resources.Appearance.AxisAppearance)CompositeChart.ChartAreas[0].Axes[1]).ScrollScale.Scale = _scaleY;
			((Infragistics.UltraChart.Resources.Appearance.AxisAppearance)CompositeChart.ChartAreas[0].Axes[2]).ScrollScale.Scale = _scaleY;
			((Infragistics.UltraChart.Resources.Appearance.AxisAppearance)CompositeChart.ChartAreas[0].Axes[0]).ScrollScale.Scroll = _scrollX;
			((Infragistics.UltraChart.Resources.Appearance.AxisAppearance)CompositeChart.ChartAreas[0].Axes[1]).ScrollScale.Scroll = _scrollY;
			((Infragistics.UltraChart.Resources.Appearance.AxisAppearance)CompositeChart.ChartAreas[0].Axes[2]).ScrollScale.Scroll = _scrollY;
		}
	}
}
