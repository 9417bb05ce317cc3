/*
 * A user control that wraps a ZedGraph chart with a strip of options below it, and lets the user
 * pick a point on one chosen curve. Curves added through addCurve are drawn on the pane and, when
 * selectable, are listed in the curve combo box. A mouse move near a point of the chosen curve, or
 * Enter in the Y box, finds that point, draws two gray crosshair LineObjs across the plot, shows
 * its coordinates and stores them in selX and selY. Pressing, moving and releasing the mouse over
 * the legend drags it into a floating position. Copy, save, preview and print all go through
 * getDiagramImage, which renders a copy of the pane at the page-setup size and adds an info footer
 * through insertInfoRectangle.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZedGraph;

namespace correlationControl
{
	/// <summary>
	/// Chart control that shows curves and bars and lets the user pick a value on the selected curve.
	/// </summary>

	[ToolboxItem(true)]
	public class CorrelationValuePicker : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Static, so every instance shares these; getDiagramImage passes them into the footer text
		/// of each copied, saved or printed image.
		/// </summary>
		public static String author = "<author>";
		public static String company = "<company>";
		public static String owner = "<owner>";
		public static String version = "<version>";
		public static String fileName = "";
		public static Bitmap logo = null;

		/// <summary>
		/// The picked point is passed as the third argument; graph_MouseMove and valueY_KeyUp raise
		/// this event.
		/// </summary>
		public delegate void OnSelectPointHandler(object sender, EventArgs e, PointD p);
		public event OnSelectPointHandler OnSelectPoint;

		/// <summary>
		/// Last picked point in data units; both stay 0 until the first pick and are written by
		/// graph_MouseMove and valueY_KeyUp.
		/// </summary>
		double selX = 0;
		double selY = 0;

		/// <summary>
		/// Selectable curves and bars in the order they were added; the curve selector is built
		/// from this list.
		/// </summary>
		ArrayList graphCurves = new ArrayList();
		/// <summary>
		/// Screen pixel position of the nearest point, used only for the 10-pixel horizontal
		/// distance test.
		/// </summary>
		PointF nuovo;
		/// <summary>
		/// Crosshair lines for the current pick. Each new pick first removes every LineObj from the
		/// pane's GraphObjList, so any LineObj added by other code is removed as well.
		/// </summary>
		LineObj incrocioX;
		LineObj incrocioY;

		String graphTitle = "";
		String xAxisTitle = "";
		String yAxisTitle = "";
		int symbolSize = 5;

		private System.Windows.Forms.PageSetupDialog pageSetup;
		private System.Windows.Forms.PrintPreviewDialog pagePreview;
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Drawing.Printing.PrintDocument document;
		/// <summary>
		/// Set by getDiagramImage to 96.1% of the page bounds; printHandler reads its X and Y only
		/// after calling getDiagramImage, so the offset always matches the current page setup.
		/// </summary>
		RectangleF rect = new RectangleF();
		
		/// <summary>
		/// Legend drag state: set on mouse down inside the legend and cleared on mouse up.
		/// legXStart and legYStart hold the grab point's offset from the legend's right and top
		/// edges, as fractions of the control size.
		/// </summary>
		private bool legMoveStart;
		private Single legXStart;
		private Single legYStart;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		private ZedGraph.ZedGraphControl graph;
		private Elegant.Ui.Panel panel2;
		private Elegant.Ui.Label lblSelectedPoint;
		private Elegant.Ui.Label label1;
		private Elegant.Ui.CheckBox visibility;
		private Elegant.Ui.Button print;
		private Elegant.Ui.Button save;
		private Elegant.Ui.Button copy;
		private Elegant.Ui.Button setup;
		private Elegant.Ui.Button preview;
		private Elegant.Ui.Label label2;
		private Elegant.Ui.TextBox valueY;
		private Elegant.Ui.TextBox valueX;
		private Elegant.Ui.Label label3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private Elegant.Ui.NumericUpDown numFontSize;
		private Elegant.Ui.Label label4;
		private Elegant.Ui.Label label6;
		private Elegant.Ui.Label label5;
		public Elegant.Ui.TextBox txtYTitle;
		public Elegant.Ui.TextBox txtXTitle;
		private Elegant.Ui.Label label7;
		public Elegant.Ui.TextBox txtTitle;
		public Elegant.Ui.CheckBox checkBox1;
		public Elegant.Ui.CheckBox showEnvelope;
		public Elegant.Ui.CheckBox fillEnvelope;
		public Elegant.Ui.CheckBox chkShowMarkers;
		public Elegant.Ui.ComboBox cmbCurves;
		public System.Windows.Forms.TabControl tabsOptions;
		public System.Windows.Forms.TabPage tabSettings;
		public System.Windows.Forms.TabPage tabOptions;
		private System.Windows.Forms.Panel panelCoordinates;
		private System.Windows.Forms.Panel panel5;
		private System.ComponentModel.IContainer components = null;

		#region GETTER-SETTER
		/// <summary>
		/// Title of the ZedGraphControl
		/// </summary>
		public String GraphTitle
		{
			get { return graphTitle; }
			// Writes the field, the pane and the text box. The text box's TextChanged handler, if
			// raised, writes the same value back, so the three stay equal.
			set {
					graphTitle = value;
					graph.GraphPane.Title.Text = graphTitle;
					txtTitle.Text = graphTitle;
					graph.Invalidate();
				}
		}

		/// <summary>
		/// Title of X Axis
		/// </summary>
		public String XAxisTitle
		{
			get { return xAxisTitle; }
			set {
					xAxisTitle = value;
					graph.GraphPane.XAxis.Title.Text = xAxisTitle;
					txtXTitle.Text = xAxisTitle;
					graph.Invalidate();
				}
		}

		/// <summary>
		/// Title of Y Axis
		/// </summary>
		public String YAxisTitle
		{
			get { return yAxisTitle; }
			set {
					yAxisTitle = value;
					graph.GraphPane.YAxis.Title.Text = yAxisTitle;
					txtYTitle.Text = yAxisTitle;
					graph.Invalidate();
				}
		}

		/// <summary>
		/// Symbol's Size of the drawn curves 
		/// </summary>
		public int SymbolSize
		{
			get { return symbolSize; }
			set {
					symbolSize = value;
				}
		}
		/// <summary>
		/// X Value of the selected point
		/// </summary>
		public double SelectedXValue
		{
			get { return selX; }
		}

		/// <summary>
		/// Y Value of the selected point
		/// </summary>
		public double SelectedYValue
		{
			get { return selY; }
		}

		/// <summary>
		/// Get ZedGraph Control
		/// </summary>
		public ZedGraphControl GraphControl
		{
			get { return graph; }
		}

		/// <summary>
		/// Hides or shows the combo box and its label together; the getter reports the combo box
		/// only.
		/// </summary>
		public bool CurveSelectorVisible
		{
			get { return cmbCurves.Visible; }
			set { cmbCurves.Visible = value;
				  label1.Visible = value;
				}

		}

		#endregion

		#region Constructor

		/// <summary>
		/// Leaves all three titles as empty strings, turns on the major grids, and builds the print
		/// objects.
		/// </summary>
		public CorrelationValuePicker()
		{
			InitializeComponent();

			//X axis settings...Major grid always true; Format Auto always true
			graph.GraphPane.XAxis.MajorGrid.IsVisible = true;
			graph.GraphPane.XAxis.Scale.FormatAuto = true;
	
			//Y axis settings...Major grid always true; Format Auto always true
			graph.GraphPane.YAxis.MajorGrid.IsVisible = true;
			graph.GraphPane.YAxis.Scale.FormatAuto = true;
			
			graph.GraphPane.XAxis.Scale.FormatAuto = true;
			graph.GraphPane.YAxis.Scale.FormatAuto = true;
						
			// One PrinterSettings object is shared by the page setup dialog, the document and the
			// print dialog, so a printer chosen in any of them applies to the others. Landscape is
			// forced and the orientation choice is locked.
			pageSetup = new System.Windows.Forms.PageSetupDialog();
			pageSetup.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
			pageSetup.PageSettings = new System.Drawing.Printing.PageSettings(pageSetup.PrinterSettings);
			pagePreview = new System.Windows.Forms.PrintPreviewDialog();
			document = new System.Drawing.Printing.PrintDocument();
			document.PrinterSettings = pageSetup.PrinterSettings;
			document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printHandler);
			pageSetup.Document = document;
			pageSetup.PageSettings.Landscape = true;
			pageSetup.AllowOrientation = false;
			printDialog = new PrintDialog();
			printDialog.PrinterSettings = pageSetup.PrinterSettings;
		}

		/// <summary>
		/// Same setup as the default constructor, but the titles are first written to the fields,
		/// the pane and the text boxes.
		/// </summary>
		public CorrelationValuePicker(String graphTitle, String xAxisTitle, String yAxisTitle)
		{
			InitializeComponent();
			this.graphTitle = graphTitle;
			this.xAxisTitle = xAxisTitle;
			this.yAxisTitle = yAxisTitle;

			graph.GraphPane.Title.Text = graphTitle;
			graph.GraphPane.XAxis.Title.Text = xAxisTitle;
			graph.GraphPane.YAxis.Title.Text = yAxisTitle;

			txtTitle.Text = graphTitle;
			txtXTitle.Text = xAxisTitle;
			txtYTitle.Text = yAxisTitle;
			
			//X axis settings...Major grid always true; Format Auto always true
			graph.GraphPane.XAxis.MajorGrid.IsVisible = true;
			graph.GraphPane.XAxis.Scale.FormatAuto = true;
	
			//Y axis settings...Major grid always true; Format Auto always true
			graph.GraphPane.YAxis.MajorGrid.IsVisible = true;
			graph.GraphPane.YAxis.Scale.FormatAuto = true;
			
			graph.GraphPane.XAxis.Scale.FormatAuto = true;
			graph.GraphPane.YAxis.Scale.FormatAuto = true;
			graph.Invalidate();
			
			pageSetup = new System.Windows.Forms.PageSetupDialog();
			pageSetup.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
			pageSetup.PageSettings = new System.Drawing.Printing.PageSettings(pageSetup.PrinterSettings);
			pagePreview = new System.Windows.Forms.PrintPreviewDialog();
			document = new System.Drawing.Printing.PrintDocument();
			document.PrinterSettings = pageSetup.PrinterSettings;
			document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printHandler);
			pageSetup.Document = document;
			pageSetup.PageSettings.Landscape = true;
			pageSetup.AllowOrientation = false;
			printDialog = new PrintDialog();
			printDialog.PrinterSettings = pageSetup.PrinterSettings;
		}
		#endregion Constructor

		/// <summary>
		/// Returns the selected curve's own array, or null when no curve is selected, for example
		/// before any selectable curve is added, after clearCurves or while a bar is selected.
		/// </summary>
		public double[] selectedCurveXValues()
		{
			if (cmbCurves.SelectedItem is GraphCurve)
			{
				GraphCurve g = (GraphCurve) cmbCurves.SelectedItem;
				return g.xValues;
			}
			return null;
			
		}

		public double[] selectedCurveYValues()
		{
			if (cmbCurves.SelectedItem is GraphCurve)
			{
				GraphCurve g = (GraphCurve) cmbCurves.SelectedItem;
				return g.yValues;
			}
			return null;
			
		}

	

		/// <summary>
		/// Moves the crosshair to the point of the selected curve nearest the pointer, then handles
		/// the legend drag and the zoom-button switch. Both parts run on every mouse move.
		/// </summary>
		private void graph_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			PointF mousePointCurrentPosition = new PointF(e.X, e.Y);
			double x1, y1, x3, y3 ;
			int index = -1;
			CurveItem found_curve;
			if (cmbCurves.SelectedItem is GraphCurve)
			{
				// The search is limited to the selected curve's LineItem; index stays -1 when
				// ZedGraph finds no point.
				graph.GraphPane.FindNearestPoint(mousePointCurrentPosition,((GraphCurve)cmbCurves.SelectedItem).myCurve, out found_curve, out index);
				if (index > -1)
				{
					// Converts the point's values to screen pixels; only X is used next, so the
					// choice of Y axis does not affect the test.
					nuovo = graph.GraphPane.GeneralTransform(found_curve.Points[index], ZedGraph.CoordType.AxisXY2Scale);
					// Example: pointer at x=305 and point at pixel 312 gives a distance of 7, so
					// the crosshair moves. A point at pixel 320 gives 15, so nothing changes and
					// the previous crosshair stays.
					if (Math.Abs(e.X - (int)(nuovo.X)) < 10)
					{
						// The scan starts over after each removal because removing from the list
						// while foreach walks it throws. The loop ends when a full pass finds no
						// LineObj.
						Boolean remove = true;
						while (remove)
						{
							remove = false;
							foreach (GraphObj g in graph.GraphPane.GraphObjList)
								if (g is LineObj)
								{
									graph.GraphPane.GraphObjList.Remove(g);
									remove = true;
									break;
								}
						}
						// Converts the control's bottom-right corner (x1, y1) and top-left corner
						// (x3, y3) to data values, so both lines span the whole visible area.
						graph.GraphPane.ReverseTransform(new PointF(graph.Size.Width, graph.Size.Height), out x1, out y1);
						graph.GraphPane.ReverseTransform(new PointF(0, 0), out x3, out y3);

						// A vertical line at the point's X and a horizontal line at its Y. The
						// AxisXYScale frame keeps them at data positions on redraw, and A_InFront
						// draws them above the curves.
						incrocioX = new LineObj(Color.DarkGray, found_curve.Points[index].X, y3,found_curve.Points[index].X, y1);
						incrocioX.Location.CoordinateFrame = CoordType.AxisXYScale;
						incrocioX.ZOrder = ZOrder.A_InFront;
							
						incrocioY = new LineObj(Color.DarkGray, x3,found_curve.Points[index].Y, x1, found_curve.Points[index].Y);
						incrocioY.Location.CoordinateFrame = CoordType.AxisXYScale;
						incrocioY.ZOrder = ZOrder.A_InFront;

						graph.GraphPane.GraphObjList.Add(incrocioY);
						graph.GraphPane.GraphObjList.Add(incrocioX);
		
						graph.Invalidate();

						// Two decimals are shown, for example 3.14159 becomes "3.14", while selX
						// and selY keep full precision.
						valueX.Text = found_curve.Points[index].X.ToString("f2");
						valueY.Text = found_curve.Points[index].Y.ToString("f2");

						selX = found_curve.Points[index].X;
						selY = found_curve.Points[index].Y;
						
						// Raised on every qualifying mouse move, so subscribers may receive the
						// same point many times in a row.
						EventArgs eventArgs = new EventArgs();
						if (OnSelectPoint!=null)
							OnSelectPoint(this,eventArgs,new PointD(selX,selY));
					}
				}
			}
			#region Legend

			// While dragging, the legend follows the pointer, anchored at its right and top.
			// Example: width 700, e.X 350 and legXStart 0.1 give legX 0.4, so the legend's right
			// edge sits at 40% of the pane width.
			if (legMoveStart == true)
			{
				Single legX = (Single) e.X/graph.Width - legXStart;
				Single legY = (Single) e.Y/graph.Height - legYStart;

				graph.GraphPane.Legend.Position = LegendPos.Float;
				graph.GraphPane.Legend.Location = new ZedGraph.Location(legX, legY, CoordType.PaneFraction, AlignH.Right, AlignV.Top);

				graph.Invalidate();
			}

			// Left-button zoom is turned off while the pointer is inside the legend, so a press
			// there starts a drag instead of a zoom box.
			int index2 = -1;
			if (graph.GraphPane.Legend.FindPoint(new PointF(e.X, e.Y),graph.GraphPane, graph.GraphPane.CalcScaleFactor(),out index2))			
			// mouse pointer is inside legend..avoid to zoom
					graph.ZoomButtons = MouseButtons.None;
			else
				graph.ZoomButtons = MouseButtons.Left;
			#endregion Legend
		}
		/// <summary>
		/// Shows or hides the bottom strip and resizes the graph panel to fill either the space
		/// above the strip or all of panel1.
		/// </summary>
		public void showPanel(bool show)
		{
			if (show == true)
			{
				panel2.Visible = true;
				panel3.Height = panel2.Top;
			}
			else
			{
				panel2.Visible = false;
				panel3.Height = panel1.Height;
			}
		}

		/// <summary>
		/// Rearranges the strip into a compact selector: the tabs are hidden, the coordinates panel
		/// fills the strip, and the strip is 60 pixels high. Passing false changes nothing, so the
		/// compact layout is not undone.
		/// </summary>
		public void showSelectorOnly(bool show)
		{
			if (show == true)
			{
				tabsOptions.Visible = false;
				panelCoordinates.Dock = DockStyle.Fill;
				panelCoordinates.Visible = true;				
				panel5.Visible = true;
				panel5.Dock = DockStyle.Left;
				panel5.Width = 200;
				groupBox2.Visible = true;
				groupBox2.Dock = DockStyle.Right;
				groupBox2.Width = 170;
				panel2.Height = 60;
			}
			else
			{

			}
		}

		/// <summary>
		/// Each of these show and enable methods sets Visible or Enabled of its boxes to the
		/// argument. InitializeComponent starts the envelope and markers boxes disabled.
		/// </summary>
		public void showCheckEnvelopeFill(bool show)
		{
			if (show == true)
			{
				showEnvelope.Visible = true;
				fillEnvelope.Visible = true;
			}
			else
			{
				showEnvelope.Visible = false;
				fillEnvelope.Visible = false;
			}
		}

		public void showCheckShowMarkers(bool show)
		{
			if (show == true)
			{
				chkShowMarkers.Visible = true;
			}
			else
			{
				chkShowMarkers.Visible = false;
			}
		}


		public void showCheckMinMax(bool show)
		{
			if (show == true)
			{
				checkBox1.Visible = true;
			}
			else
			{
				checkBox1.Visible = false;
			}
		}

		public void showCheckVisible(bool show)
		{
			if (show == true)
			{
				visibility.Visible = true;
			}
			else
			{
				visibility.Visible = false;
			}
		}

		public void enableCheckEnvelopeFill(bool enable)
		{
			if (enable == true)
			{
				showEnvelope.Enabled = true;
				fillEnvelope.Enabled = true;
			}
			else
			{
				showEnvelope.Enabled = false;
				fillEnvelope.Enabled = false;
			}
		}

		public void enableCheckShowMarkers(bool enable)
		{
			if (enable == true)
			{
				chkShowMarkers.Enabled = true;
			}
			else
			{
				chkShowMarkers.Enabled = false;
			}
		}


		public void enableCheckMinMax(bool enable)
		{
			if (enable == true)
			{
				checkBox1.Enabled = true;
			}
			else
			{
				checkBox1.Enabled = false;
			}
		}

		public void enableCheckVisible(bool enable)
		{
			if (enable == true)
			{
				visibility.Enabled = true;
			}
			else
			{
				visibility.Enabled = false;
			}
		}

		/// <summary>
		/// The setter applies to all three title boxes; the getter reads the main title box only.
		/// </summary>
		public bool titleReadOnly
		{
			get { return txtTitle.ReadOnly; }
			set { txtTitle.ReadOnly = value; 
				  txtXTitle.ReadOnly = value; 
				  txtYTitle.ReadOnly = value; 
				}
		}
		/// <summary>
		/// add curve
		/// </summary>
		/// <param name="curve"></param>
		public void addCurve(GraphCurve curve)
		{
			// Curves added this way are selectable.
			addCurve(curve, true);
		}

		/// <summary>
		/// add curve
		/// </summary>
		/// <param name="curve"></param>
		/// <param name="selectable"></param>
		public void addCurve(GraphCurve curve, bool selectable)
		{
			// Selectable curves are added to graphCurves before the combo box is rebuilt from it.
			if (selectable)
				graphCurves.Add(curve);
			// The curve is added without a symbol. The symbol type then comes from curve.Symbol
			// and its size from SymbolSize, and ShowMarker is set only when that symbol is not None.
			curve.myCurve = graph.GraphPane.AddCurve(curve.CurveName, curve.Values, curve.CurveColor,SymbolType.None);
			curve.myCurve.Line.Width = curve.Width;
				
			if (!(curve.Symbol == SymbolType.None))
				curve.ShowMarker = true;
			curve.myCurve.Symbol.Type = curve.Symbol;
			curve.myCurve.Symbol.Size = symbolSize;

			if (selectable)
			{
				// The combo box is rebuilt from graphCurves and reset to its first item, so each
				// new selectable curve moves the selection back to the first one.
				cmbCurves.Items.Clear();
				foreach (object g in graphCurves)
				{
					cmbCurves.Items.Add(g);
				}
				cmbCurves.SelectedItem = cmbCurves.Items[0];
			}
			else
				curve.myCurve.Label.IsVisible = false;

			// AxisChange recomputes the scale ranges to include the new data. The Min/Max box
			// state is then applied again to every TextObj on the pane.
			graph.GraphPane.AxisChange();
			foreach (GraphObj o in graph.GraphPane.GraphObjList)
				if (o is TextObj)
					o.IsVisible = this.checkBox1.Checked;
			graph.Invalidate ();
		}

		/// <summary>
		/// add bar
		/// </summary>
		/// <param name="bar"></param>
		public void addBar(GraphBar bar)
		{
			addBar(bar, true);
		}


		int IntColor = 0;

		/// <summary>
		/// add bar
		/// </summary>
		/// <param name="bar"></param>
		/// <param name="selectable"></param>
		public void addBar(GraphBar bar, bool selectable)
		{
			// Selectable bars join graphCurves, but the combo box is not rebuilt here, so a bar
			// appears in the selector only when a later addCurve call rebuilds it.
			if (selectable)
				graphCurves.Add(bar);
			
			graph.GraphPane.AddBar(bar.BarName,bar.Values,bar.BarColor);
			IntColor++;
			
			graph.GraphPane.AxisChange();
			graph.Invalidate();

		}


		/// <summary>
		/// clear all curves
		/// </summary>
		public void clearCurves()
		{			
			// Clears every item in the pane's CurveList, bars included. Crosshair lines, text
			// objects, selX and selY are kept.
			graphCurves.Clear();
			graph.GraphPane.CurveList.Clear();
			cmbCurves.Items.Clear();			
			graph.GraphPane.AxisChange();
			graph.Invalidate();
		}

		public void clearBars()
		{
			// Bars leave graphCurves, the combo box and the pane; curves stay.
			for (int i = graphCurves.Count - 1; i >= 0; i--)
				if (graphCurves[i] is GraphBar)
				{
					cmbCurves.Items.Remove(graphCurves[i]);
					graphCurves.RemoveAt(i);
				}
			graph.GraphPane.CurveList.RemoveAll(c => c is BarItem);
			graph.GraphPane.AxisChange();
			graph.Invalidate();
		}
		/// <summary>
		/// show curve
		/// </summary>
		/// <param name="name"></param>
		/// <param name="visible"></param>
		/// <returns></returns>
		public bool showCurve(String name, bool visible)
		{
			// Uses the first case-sensitive match of a curve or bar name in the pane's CurveList,
			// selectable or not. It returns false when no item has that name.
			CurveItem cur = findCurveItem(name);
			if (cur == null)
				return false;

			cur.IsVisible = visible;
			graph.Invalidate();
			return true;
		}

		/// <summary>
		/// check if curve is visible or not
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool isCurveVisible(String name)
		{
			// Same lookup as showCurve; false also means "not found", so a missing name cannot be
			// told apart from a hidden curve.
			CurveItem cur = findCurveItem(name);
			if (cur == null)
				return false;
			return cur.IsVisible;
		}

		/// <summary>
		/// First curve or bar in the pane's CurveList whose label is name, or null.
		/// </summary>
		private CurveItem findCurveItem(String name)
		{
			foreach (CurveItem c in graph.GraphPane.CurveList)
				if (c.Label.Text.Equals(name))
					return c;
			return null;
		}


		#region Buttons&Checkbox handlers

		/// <summary>
		/// Only calls RaisePaintEvent with null arguments; nothing on the pane is changed here.
		/// </summary>
		private void chkShowMarkers_CheckedChanged(object sender, System.EventArgs e)
		{
			RaisePaintEvent(null,null);
		}

		private void cmbCurves_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Forwards clicks on the chart as this control's own Click event.
		/// </summary>
		private void graph_Click(object sender, System.EventArgs e)
		{
			OnClick(e);	
		}
		private void visibility_CheckedChanged(object sender, System.EventArgs e)
		{
			RaisePaintEvent(null,null);
		}

		/// <summary>
		/// Any failure is swallowed, leaving the clipboard unchanged and showing no message.
		/// </summary>
		private void copy_Click(object sender, System.EventArgs e)
		{
			try
			{
				Image image = getDiagramImage();
				Clipboard.SetImage(image);
			}
			catch (Exception)
			{}                
		}
		
		/// <summary>
		/// The image is rendered before the dialog opens, so it is built even when the user
		/// cancels. Paths of four characters or fewer, such as ".bmp", are not saved, while "a.bmp"
		/// is. A failure is shown in a message box.
		/// </summary>
		private void save_Click(object sender, System.EventArgs e)
		{
			try
			{
				Image image = getDiagramImage();

				SaveFileDialog dlg = new SaveFileDialog();
                
				dlg.AddExtension = true;        
				dlg.Filter = "Bitmap Files (*.bmp)|*.bmp";
				dlg.FilterIndex = 0;
				dlg.DefaultExt = "bmp";
                    
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					if (dlg.FileName.Length > 4)
						image.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
				}
				image.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// document.Print raises PrintPage once per page, which calls printHandler. Errors from the
		/// dialog or printer are shown in a message box.
		/// </summary>
		private void print_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					document.Print();
				}
			}
				catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}  
		}

		

		/// <summary>
		/// Renders a fresh image for each page, so title or curve changes made after the last
		/// preview are included.
		/// </summary>
		private void printHandler(object sender, System.Drawing.Printing.PrintPageEventArgs args)
		{
			
			Image img = getDiagramImage();
			args.Graphics.DrawImage(img, (int)rect.X, (int)rect.Y);
			img.Dispose();
		}

		/// <summary>
		/// A new preview dialog is built for each click, bound to the shared document and its
		/// settings.
		/// </summary>
		private void preview_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				System.Windows.Forms.PrintPreviewDialog previewDialog = new System.Windows.Forms.PrintPreviewDialog();
				previewDialog.Document = document;
				previewDialog.ShowDialog();
			}
			catch (Exception)
			{}
		
		}
        
		/// <summary>
		/// Edits the shared PageSettings; their bounds later set the size of every rendered image.
		/// </summary>
		private void setup_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				pageSetup.ShowDialog();
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Returning false lets ZedGraph carry on with its own mouse handling after the legend
		/// check.
		/// </summary>
		private Boolean graph_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			int pos = -1;
	
			if (graph.GraphPane.Legend.FindPoint(new PointF(e.X, e.Y), graph.GraphPane, graph.GraphPane.CalcScaleFactor(), out pos))
			{
				legMoveStart = true;
				// e.X/graph.Width  -- This converts the pixel coordinate to 
				// fraction of the control width which is of type SINGLE.
				// The right edge of the legend (rect.Right - graph.Left)  needs
				// to be subtracted so you don't "grab" the right edge when positioning
				// the legend.
			
				legXStart = (Single)e.X/graph.Width - (graph.GraphPane.Legend.Rect.Right - graph.Left) / graph.Width;
				legYStart = (Single)e.Y/graph.Height - (graph.GraphPane.Legend.Rect.Top - graph.Top)/ graph.Height;
			}
			
			return false;
		}

		/// <summary>
		/// Places the legend with the same formula as the move handler and ends the drag.
		/// </summary>
		private Boolean graph_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
		{
			if (legMoveStart == true)
			{
				Single legX = (Single) e.X/graph.Width - legXStart;
				Single legY = (Single) e.Y/graph.Height - legYStart;

				graph.GraphPane.Legend.Position = LegendPos.Float;
				graph.GraphPane.Legend.Location = new ZedGraph.Location(legX, legY, CoordType.PaneFraction, AlignH.Right, AlignV.Top);

				graph.Invalidate();
				legMoveStart = false;
			}
			
			return false;
		}


		/// <summary>
		/// The box allows 5 to 20 with one decimal, so 10.5 gives a 10.5-point legend font. Refresh
		/// repaints at once.
		/// </summary>
		private void numFontSize_ValueChanged(object sender, System.EventArgs e)
		{
			graph.GraphPane.Legend.FontSpec.Size = (float) numFontSize.Value;
			graph.Invalidate();
			graph.Refresh();
		}

		/// <summary>
		/// Each title handler keeps its field in step with what the user types, so the title
		/// getters return the edited text.
		/// </summary>
		private void txtXTitle_TextChanged(object sender, System.EventArgs e)
		{
			xAxisTitle = txtXTitle.Text;
			graph.GraphPane.XAxis.Title.Text = xAxisTitle;
			graph.Invalidate();
		}

		private void txtYTitle_TextChanged(object sender, System.EventArgs e)
		{
			yAxisTitle = txtYTitle.Text;
			graph.GraphPane.YAxis.Title.Text = yAxisTitle;
			graph.Invalidate();
		}

		private void txtTitle_TextChanged(object sender, System.EventArgs e)
		{
			graphTitle = txtTitle.Text;
			graph.GraphPane.Title.Text = graphTitle;
			graph.Invalidate();
		}

		/// <summary>
		/// Shows or hides every TextObj on the pane, not only min and max labels.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			foreach (GraphObj o in graph.GraphPane.GraphObjList)
				if (o is TextObj)
					o.IsVisible = this.checkBox1.Checked;
			graph.Invalidate ();
		}

		private void valueY_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if ((cmbCurves.SelectedItem is GraphCurve) 	//a curve is selected
					&& ((e.KeyCode == Keys.Return ) 	// the enter key is pressed...
					|| (e.KeyCode == Keys.Enter)))
				{					
					GraphCurve g = (GraphCurve) cmbCurves.SelectedItem;
					double toSearch = System.Convert.ToDouble(valueY.Text);
					double lastValue = 99999999999999;
					int index = 0;
					// Linear search; on equal distances the first index wins. Example: yValues {1,
					// 4, 9} and typed 5 give distances 4, 1, 4, so index 1 and Y 4 are chosen.
					for (int cnt=0;cnt<g.xValues.Length;cnt++)
					{
						if (Math.Abs(g.yValues[cnt]-toSearch)<lastValue)
						{
							lastValue = Math.Abs(g.yValues[cnt]-toSearch);
							index = cnt;
						}
					}
					toSearch = g.yValues[index];
					double xToSearch = g.xValues[index];

					// These full-precision texts are replaced below by the two-decimal form, which
					// is what the boxes finally show.
					valueY.Text = System.Convert.ToString(toSearch);
					valueX.Text = System.Convert.ToString(xToSearch);

					//now...start the mouse_move magic;... 
				

					Boolean remove = true;
					// Same crosshair drawing as graph_MouseMove; the vertical line is drawn top to
					// bottom instead, which gives the same line.
					while (remove)
					{
						remove = false;
						foreach (GraphObj go in graph.GraphPane.GraphObjList)
							if (go is LineObj)
							{
								graph.GraphPane.GraphObjList.Remove(go);
								remove = true;
								break;
							}
					}
					double x1, y1, x3, y3;

					graph.GraphPane.ReverseTransform(new PointF(graph.Size.Width, graph.Size.Height), out x1, out y1);
					graph.GraphPane.ReverseTransform(new PointF(0,0), out x3, out y3);

					incrocioX = new LineObj(Color.DarkGray, xToSearch, y1, xToSearch, y3);
					incrocioX.Location.CoordinateFrame = CoordType.AxisXYScale;
					incrocioX.ZOrder = ZOrder.A_InFront;
							
					incrocioY = new LineObj(Color.DarkGray, x3, toSearch, x1, toSearch);
					incrocioY.Location.CoordinateFrame = CoordType.AxisXYScale;
					incrocioY.ZOrder = ZOrder.A_InFront;

					graph.GraphPane.GraphObjList.Add(incrocioY);
					graph.GraphPane.GraphObjList.Add(incrocioX);
		
					graph.Invalidate();

					valueX.Text = xToSearch.ToString("f2");
					valueY.Text = toSearch.ToString("f2");

					selX = xToSearch;
					selY = toSearch;

					if (OnSelectPoint!=null)
						OnSelectPoint(this,new EventArgs(),new PointD(selX,selY));

				}
			}
			catch (Exception)
			{}
		}

		private void showEnvelope_CheckedChanged(object sender, System.EventArgs e)
		{
			RaisePaintEvent(null,null);
		}


		private void fillEnvelope_CheckedChanged(object sender, System.EventArgs e)
		{
			RaisePaintEvent(null,null);
		}
		#endregion Buttons&Checkbox handlers

		#region image making part
		/// <summary>
		/// draw info reactangle
		/// </summary>
		/// <param name="gr"> Graphics where draw rect</param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public void drawInfoRect(ref Graphics gr, int width, int height)
		{
			// Draws a 2-pixel frame around width by height, plus divider lines measured from the
			// bottom-right. Example: 800 by 600 gives a full-width line at y=500, a thin line at
			// y=550 from the left to x=600, a vertical at x=600 from y=500 down, and another at
			// x=400 from y=550 down.
			int infoHeight = 100;
			int dataHeight = 50;
			int rightWidth = 200;
			int rightCol = 200;

			Pen pen = new Pen(Color.Black,2);
			gr.DrawLine(pen,1,1,1,height-1);
			gr.DrawLine(pen,1,1,width-1,1);
			gr.DrawLine(pen,1,height-1,width-1,height-1);
			gr.DrawLine(pen,width-1,1,width-1,height-1);

			// right bottom internal rectangle
			
			gr.DrawLine(pen,1,height-infoHeight,width-1,height-infoHeight);
			gr.DrawLine(Pens.Black,1,height-dataHeight,width-rightWidth,height-dataHeight);
			gr.DrawLine(Pens.Black,width-rightWidth,height-infoHeight,width-rightWidth,height-1);
			gr.DrawLine(Pens.Black,width-rightWidth-rightCol,height-dataHeight,width-rightWidth-rightCol,height-1);
						
		}

		
		/// <summary>
		/// Return graph image as a bitmap with borders & title.
		/// </summary>
		/// <returns></returns>
		public Image getDiagramImage()
		{
			// PageSettings.Bounds is in hundredths of an inch. Example: landscape bounds of 1100
			// by 850 give 1057.1 by 816.85.
			rect = pageSetup.PageSettings.Bounds;
			rect.Width = rect.Width*0.961f;
			rect.Height = rect.Height*0.961f;
			
			// 60 pixels are left off the height because insertInfoRectangle adds a 60-pixel
			// footer. In the example the bitmap is 1057 by 756, and the final image is 1057 by
			// 816.
			Bitmap bmp = new Bitmap((int) rect.Width, (int) rect.Height - 60, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			Graphics gr = Graphics.FromImage(bmp);
			gr.Clear(Color.White);
			
			// A separate off-screen control renders a copy of the pane, so the on-screen chart
			// keeps its own size. It is drawn at -3,-3 and stretched, which pushes its outer edge
			// off the bitmap.
			ZedGraph.ZedGraphControl gph = new ZedGraphControl();
			gph.GraphPane = new GraphPane(graph.GraphPane);
			gph.Width = (int) rect.Width;
			gph.Height = (int) rect.Height;
			gph.Refresh ();
			gph.Update ();
			Image chart = gph.GetImage ();
			gr.DrawImage(chart,-3,-3,rect.Width+3,rect.Height-57);
			chart.Dispose();
			gr.Dispose();
			gph.Dispose();
		
	 		// The footer gets the pane's current title, the shared static fields and the current
	 		// time in the current culture's format.
	 		Bitmap appoggio = insertInfoRectangle(bmp, graph.GraphPane.Title.Text, author, company, owner, version, fileName,DateTime.Now.ToString(),logo);
			bmp.Dispose();
			return appoggio;
			
		}


		/// <summary>
		/// Insert info footer and title in Bitmap
		/// </summary>
		/// <param name="bmp"></param>
		/// <param name="title"></param>
		/// <param name="author"></param>
		/// <param name="company"></param>
		/// <param name="owner"></param>
		/// <param name="version"></param>
		/// <param name="fileName"></param>
		/// <param name="time"></param>
		/// <param name="logo"></param>
		/// <returns></returns>
		public static Bitmap insertInfoRectangle(Bitmap bmp, String title, String author, String company, String owner, String version, String fileName, String time, Bitmap logo)
		{

			// Builds a bitmap 60 pixels taller, draws the source at the top and frames the whole
			// image. A footer band of 60 pixels is split into a left area with a column at x=200,
			// a 20-pixel file-name row at the bottom, and a right column 150 pixels wide in three
			// rows. The right column's dividers sit 39 and 19 pixels above the bottom, because
			// 60*0.666 and 60*0.333 are truncated.
			int leftColumnWidth = 200;
			int internalRectangleWidth = 150;
			int blueHeight = 60;
			int dataRectangleHeight = 20;

			// Get the current width and height of the image.
			int finalBitmapWidth = bmp.Width;
			int finalBitmapHeight = bmp.Height + blueHeight;

			// Create a new image with room for the footer.
			Bitmap b = new Bitmap(finalBitmapWidth, finalBitmapHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// Get a graphics object from the image.
			Graphics g = Graphics.FromImage(b);
			// Adding white to background.
			
			Pen pen = new Pen(Color.Black,1);
			g.Clear(Color.White);
			g.DrawImage(bmp, 0, 0);
			g.DrawLine(pen,1,1,finalBitmapWidth-1,1);
			g.DrawLine(pen,1,1,1,finalBitmapHeight-1);
			g.DrawLine(pen,1,finalBitmapHeight-1,finalBitmapWidth-1,finalBitmapHeight-1);
			g.DrawLine(pen,finalBitmapWidth-1,1,finalBitmapWidth-1,finalBitmapHeight-1);
						
			// right bottom internal rectangle
			
			g.DrawLine(pen,1,finalBitmapHeight-blueHeight,finalBitmapWidth-1,finalBitmapHeight-blueHeight);
			g.DrawLine(pen,1,finalBitmapHeight-dataRectangleHeight,finalBitmapWidth-internalRectangleWidth,finalBitmapHeight-dataRectangleHeight);
			g.DrawLine(pen,finalBitmapWidth-internalRectangleWidth,finalBitmapHeight-(int)(blueHeight*0.666),finalBitmapWidth-1,finalBitmapHeight-(int)(blueHeight*0.666));
			g.DrawLine(pen,finalBitmapWidth-internalRectangleWidth,finalBitmapHeight-(int)(blueHeight*0.333),finalBitmapWidth-1,finalBitmapHeight-(int)(blueHeight*0.333));
			g.DrawLine(pen,leftColumnWidth,finalBitmapHeight-blueHeight,leftColumnWidth,finalBitmapHeight-dataRectangleHeight);
			g.DrawLine(pen,finalBitmapWidth-internalRectangleWidth,finalBitmapHeight-blueHeight,finalBitmapWidth-internalRectangleWidth,finalBitmapHeight-1);
			
	

			//footer's rows
			Font font = new Font("Times New Roman", 9, FontStyle.Regular);
			// Company sits in the band's top row and Engineer 20 pixels lower; owner, version and
			// time go in the right column's rows in a 7-point font.
			g.DrawString("Engineer: "+author, font, Brushes.Black, 6,finalBitmapHeight-blueHeight+22);
			g.DrawString("Company: "+company, font, Brushes.Black, 6,finalBitmapHeight-blueHeight+2);
			
			g.DrawString(fileName, font, Brushes.Black, 6,finalBitmapHeight-dataRectangleHeight+2);
			Font fontEst = new Font("Times New Roman", 7, FontStyle.Regular);
			//right column
			g.DrawString(owner, fontEst, Brushes.Black,finalBitmapWidth-internalRectangleWidth+5,finalBitmapHeight-blueHeight+3);
			g.DrawString(version, fontEst, Brushes.Black, finalBitmapWidth-internalRectangleWidth+5,finalBitmapHeight-(int)(blueHeight*0.666)+3);
			g.DrawString(time, fontEst, Brushes.Black, finalBitmapWidth-internalRectangleWidth+5,finalBitmapHeight-(int)(blueHeight*0.333)+3);

			
				//title
				Font fontTitle = new Font("Times New Roman", 18, FontStyle.Regular);
				// X is the midpoint between the 200-pixel column and the right column, less half
				// the title's width in its own font. Example: width 1057 gives (200+907)/2 = 553
				// before that subtraction.
				g.DrawString(title, fontTitle, Brushes.Black, (leftColumnWidth+finalBitmapWidth-internalRectangleWidth)/2 - (int)g.MeasureString(title, fontTitle).Width/2,finalBitmapHeight-blueHeight+8);

			fontTitle.Dispose();
			fontEst.Dispose();
			font.Dispose();
			pen.Dispose();
			g.Dispose();
			return b;
		}
		#endregion image making part

		protected override void Dispose(bool disposing)
		{
			// Disposes the components container only on an explicit dispose; child controls are
			// released by the base call.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the graph fills the area above a 93-pixel bottom strip, which holds
		/// the coordinates panel on the left and the option tabs. This method also wires every
		/// event handler. valueX is disabled and read-only, so only code sets it, while valueY
		/// takes input. numFontSize gets its value of 10 before its ValueChanged handler is
		/// attached, so that first value does not change the legend font.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.graph = new ZedGraph.ZedGraphControl();
			this.panel2 = new Elegant.Ui.Panel();
			this.tabsOptions = new System.Windows.Forms.TabControl();
			this.tabSettings = new System.Windows.Forms.TabPage();
			this.label7 = new Elegant.Ui.Label();
			this.label5 = new Elegant.Ui.Label();
			this.txtTitle = new Elegant.Ui.TextBox();
			this.txtXTitle = new Elegant.Ui.TextBox();
			this.txtYTitle = new Elegant.Ui.TextBox();
			this.label6 = new Elegant.Ui.Label();
			this.tabOptions = new System.Windows.Forms.TabPage();
			this.fillEnvelope = new Elegant.Ui.CheckBox();
			this.print = new Elegant.Ui.Button();
			this.showEnvelope = new Elegant.Ui.CheckBox();
			this.save = new Elegant.Ui.Button();
			this.checkBox1 = new Elegant.Ui.CheckBox();
			this.visibility = new Elegant.Ui.CheckBox();
			this.preview = new Elegant.Ui.Button();
			this.chkShowMarkers = new Elegant.Ui.CheckBox();
			this.copy = new Elegant.Ui.Button();
			this.setup = new Elegant.Ui.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.numFontSize = new Elegant.Ui.NumericUpDown();
			this.label4 = new Elegant.Ui.Label();
			this.panelCoordinates = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.valueX = new Elegant.Ui.TextBox();
			this.lblSelectedPoint = new Elegant.Ui.Label();
			this.label2 = new Elegant.Ui.Label();
			this.valueY = new Elegant.Ui.TextBox();
			this.label3 = new Elegant.Ui.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cmbCurves = new Elegant.Ui.ComboBox();
			this.label1 = new Elegant.Ui.Label();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tabsOptions.SuspendLayout();
			this.tabSettings.SuspendLayout();
			this.tabOptions.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFontSize)).BeginInit();
			this.panelCoordinates.SuspendLayout();
			this.panel5.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(700, 500);
			this.panel1.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.graph);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(700, 407);
			this.panel3.TabIndex = 1;
			// 
			// graph
			// 
			this.graph.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.graph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.graph.IsAutoScrollRange = true;
			this.graph.IsSynchronizeXAxes = true;
			this.graph.IsSynchronizeYAxes = true;
			this.graph.IsShowPointValues = true;
			this.graph.EditButtons = System.Windows.Forms.MouseButtons.None;
			this.graph.Location = new System.Drawing.Point(0, 0);
			this.graph.Name = "graph";
			this.graph.ScrollGrace = 0;
			this.graph.ScrollMaxX = 0;
			this.graph.ScrollMaxY = 0;
			this.graph.ScrollMaxY2 = 0;
			this.graph.ScrollMinX = 0;
			this.graph.ScrollMinY = 0;
			this.graph.ScrollMinY2 = 0;
			this.graph.Size = new System.Drawing.Size(700, 407);
			this.graph.TabIndex = 1;
			this.graph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.graph_MouseMove);
			this.graph.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.graph_MouseDownEvent);
			this.graph.Click += new System.EventHandler(this.graph_Click);
			this.graph.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.graph_MouseUpEvent);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
			this.panel2.Controls.Add(this.tabsOptions);
			this.panel2.Controls.Add(this.panelCoordinates);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Id = "b8ee651d-6c2c-4566-b903-a33ee265fe02";
			this.panel2.Location = new System.Drawing.Point(0, 407);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(700, 93);
			this.panel2.TabIndex = 0;
			// 
			// tabsOptions
			// 
			this.tabsOptions.Controls.Add(this.tabOptions);
			this.tabsOptions.Controls.Add(this.tabSettings);
			this.tabsOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabsOptions.Location = new System.Drawing.Point(315, 0);
			this.tabsOptions.Name = "tabsOptions";
			this.tabsOptions.SelectedIndex = 0;
			this.tabsOptions.Size = new System.Drawing.Size(385, 93);
			this.tabsOptions.TabIndex = 20;
			// 
			// tabSettings
			// 
			this.tabSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
			this.tabSettings.Controls.Add(this.label7);
			this.tabSettings.Controls.Add(this.label5);
			this.tabSettings.Controls.Add(this.txtTitle);
			this.tabSettings.Controls.Add(this.txtXTitle);
			this.tabSettings.Controls.Add(this.txtYTitle);
			this.tabSettings.Controls.Add(this.label6);
			this.tabSettings.Location = new System.Drawing.Point(4, 22);
			this.tabSettings.Name = "tabSettings";
			this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tabSettings.Size = new System.Drawing.Size(377, 67);
			this.tabSettings.TabIndex = 0;
			this.tabSettings.Text = "Title";
			// 
			// label7
			// 
			this.label7.Id = "1080364b-8e69-44e5-a464-0fbba3cfe01a";
			this.label7.Location = new System.Drawing.Point(3, 6);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(21, 16);
			this.label7.TabIndex = 7;
			this.label7.Text = "Title";
			// 
			// label5
			// 
			this.label5.Id = "3f54050b-b5ee-4047-a5b6-f14c32058901";
			this.label5.Location = new System.Drawing.Point(3, 26);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(33, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "X Title";
			// 
			// txtTitle
			// 
			this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.txtTitle.BackColor = System.Drawing.SystemColors.Control;
			this.txtTitle.Id = "dc1e51fc-00cf-4097-bd68-bd77fa7e80b9";
			this.txtTitle.LabelText = "";
			this.txtTitle.Location = new System.Drawing.Point(36, 1);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(426, 21);
			this.txtTitle.TabIndex = 6;
			this.txtTitle.TextEditorWidth = 420;
			this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
			// 
			// txtXTitle
			// 
			this.txtXTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.txtXTitle.BackColor = System.Drawing.SystemColors.Control;
			this.txtXTitle.Id = "a2db24da-4954-43dc-acf0-a5ec816a1087";
			this.txtXTitle.LabelText = "";
			this.txtXTitle.Location = new System.Drawing.Point(36, 21);
			this.txtXTitle.Name = "txtXTitle";
			this.txtXTitle.Size = new System.Drawing.Size(426, 21);
			this.txtXTitle.TabIndex = 3;
			this.txtXTitle.TextEditorWidth = 420;
			this.txtXTitle.TextChanged += new System.EventHandler(this.txtXTitle_TextChanged);
			// 
			// txtYTitle
			// 
			this.txtYTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.txtYTitle.BackColor = System.Drawing.SystemColors.Control;
			this.txtYTitle.Id = "73cea4f7-215b-4399-adba-fcef3fa6aa99";
			this.txtYTitle.LabelText = "";
			this.txtYTitle.Location = new System.Drawing.Point(36, 41);
			this.txtYTitle.Name = "txtYTitle";
			this.txtYTitle.Size = new System.Drawing.Size(426, 21);
			this.txtYTitle.TabIndex = 4;
			this.txtYTitle.TextEditorWidth = 420;
			this.txtYTitle.TextChanged += new System.EventHandler(this.txtYTitle_TextChanged);
			// 
			// label6
			// 
			this.label6.Id = "0b052638-bc42-47b2-a822-7a100f9fed93";
			this.label6.Location = new System.Drawing.Point(3, 46);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(33, 13);
			this.label6.TabIndex = 5;
			this.label6.Text = "Y Title";
			// 
			// tabOptions
			// 
			this.tabOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
			this.tabOptions.Controls.Add(this.fillEnvelope);
			this.tabOptions.Controls.Add(this.print);
			this.tabOptions.Controls.Add(this.showEnvelope);
			this.tabOptions.Controls.Add(this.save);
			this.tabOptions.Controls.Add(this.checkBox1);
			this.tabOptions.Controls.Add(this.visibility);
			this.tabOptions.Controls.Add(this.preview);
			this.tabOptions.Controls.Add(this.chkShowMarkers);
			this.tabOptions.Controls.Add(this.copy);
			this.tabOptions.Controls.Add(this.setup);
			this.tabOptions.Controls.Add(this.groupBox3);
			this.tabOptions.Location = new System.Drawing.Point(4, 22);
			this.tabOptions.Name = "tabOptions";
			this.tabOptions.Padding = new System.Windows.Forms.Padding(3);
			this.tabOptions.Size = new System.Drawing.Size(377, 67);
			this.tabOptions.TabIndex = 1;
			this.tabOptions.Text = "Options";
			// 
			// fillEnvelope
			// 
			this.fillEnvelope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fillEnvelope.Enabled = false;
			this.fillEnvelope.Id = "7e4f4e9a-56f1-4c66-bbfa-dca5ad76e5db";
			this.fillEnvelope.Location = new System.Drawing.Point(214, 48);
			this.fillEnvelope.Name = "fillEnvelope";
			this.fillEnvelope.Size = new System.Drawing.Size(39, 16);
			this.fillEnvelope.TabIndex = 20;
			this.fillEnvelope.Text = "Fill";
			this.fillEnvelope.CheckedChanged += new System.EventHandler(this.fillEnvelope_CheckedChanged);
			// 
			// print
			// 
			this.print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.print.Id = "13c18ea5-4da9-48c7-8055-a941c999e321";
			this.print.Location = new System.Drawing.Point(315, 40);
			this.print.Name = "print";
			this.print.Size = new System.Drawing.Size(56, 18);
			this.print.TabIndex = 8;
			this.print.Text = "Print";
			this.print.Click += new System.EventHandler(this.print_Click);
			// 
			// showEnvelope
			// 
			this.showEnvelope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.showEnvelope.Enabled = false;
			this.showEnvelope.Id = "ec8beecc-e6bf-4a82-8954-50306a239575";
			this.showEnvelope.Location = new System.Drawing.Point(141, 48);
			this.showEnvelope.Name = "showEnvelope";
			this.showEnvelope.Size = new System.Drawing.Size(65, 16);
			this.showEnvelope.TabIndex = 19;
			this.showEnvelope.Text = "Envelope";
			this.showEnvelope.CheckedChanged += new System.EventHandler(this.showEnvelope_CheckedChanged);
			// 
			// save
			// 
			this.save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.save.Id = "4e202180-8db1-48aa-92a1-1eb89d73ba6e";
			this.save.Location = new System.Drawing.Point(263, 4);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(45, 27);
			this.save.TabIndex = 4;
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBox1.Id = "a186f52f-4add-4b8e-afbd-5efa5ff4f314";
			this.checkBox1.Location = new System.Drawing.Point(141, 0);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(94, 16);
			this.checkBox1.TabIndex = 18;
			this.checkBox1.Text = "Show Min/Max";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// visibility
			// 
			this.visibility.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.visibility.Checked = true;
			this.visibility.CheckState = System.Windows.Forms.CheckState.Checked;
			this.visibility.Id = "f9047208-592f-4814-9733-aab50ee72320";
			this.visibility.Location = new System.Drawing.Point(141, 16);
			this.visibility.Name = "visibility";
			this.visibility.Size = new System.Drawing.Size(56, 16);
			this.visibility.TabIndex = 2;
			this.visibility.Text = "Visible";
			this.visibility.CheckedChanged += new System.EventHandler(this.visibility_CheckedChanged);
			// 
			// preview
			// 
			this.preview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.preview.Id = "df72fefe-235e-4a3c-b407-d14debed8dc8";
			this.preview.Location = new System.Drawing.Point(315, 22);
			this.preview.Name = "preview";
			this.preview.Size = new System.Drawing.Size(56, 18);
			this.preview.TabIndex = 7;
			this.preview.Text = "Preview";
			this.preview.Click += new System.EventHandler(this.preview_Click);
			// 
			// chkShowMarkers
			// 
			this.chkShowMarkers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chkShowMarkers.Enabled = false;
			this.chkShowMarkers.Id = "cf3a43b1-8c8d-4ca9-bef3-a1270004755e";
			this.chkShowMarkers.Location = new System.Drawing.Point(141, 32);
			this.chkShowMarkers.Name = "chkShowMarkers";
			this.chkShowMarkers.Size = new System.Drawing.Size(94, 16);
			this.chkShowMarkers.TabIndex = 3;
			this.chkShowMarkers.Text = "Show Markers";
			this.chkShowMarkers.CheckedChanged += new System.EventHandler(this.chkShowMarkers_CheckedChanged);
			// 
			// copy
			// 
			this.copy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.copy.Id = "081b9f7e-c2f7-46af-b25f-f9958dd3d9d3";
			this.copy.Location = new System.Drawing.Point(263, 31);
			this.copy.Name = "copy";
			this.copy.Size = new System.Drawing.Size(45, 27);
			this.copy.TabIndex = 5;
			this.copy.Text = "Copy";
			this.copy.Click += new System.EventHandler(this.copy_Click);
			// 
			// setup
			// 
			this.setup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.setup.Id = "3a887f2a-9c4d-41aa-8ee7-570f224ab953";
			this.setup.Location = new System.Drawing.Point(315, 4);
			this.setup.Name = "setup";
			this.setup.Size = new System.Drawing.Size(56, 18);
			this.setup.TabIndex = 6;
			this.setup.Text = "Setup";
			this.setup.Click += new System.EventHandler(this.setup_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
			this.groupBox3.Controls.Add(this.numFontSize);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.groupBox3.Location = new System.Drawing.Point(6, 1);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(128, 57);
			this.groupBox3.TabIndex = 17;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Legend";
			// 
			// numFontSize
			// 
			this.numFontSize.BackColor = System.Drawing.SystemColors.Window;
			this.numFontSize.DecimalPlaces = 1;
			this.numFontSize.EditorImage = null;
			this.numFontSize.EditorImageSize = new System.Drawing.Size(0, 0);
			this.numFontSize.Id = "c4ae925f-f799-44e8-a970-8b008f9b93b1";
			this.numFontSize.LabelText = "";
			this.numFontSize.Location = new System.Drawing.Point(7, 28);
			this.numFontSize.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.numFontSize.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numFontSize.Name = "numFontSize";
			this.numFontSize.Size = new System.Drawing.Size(48, 21);
			this.numFontSize.TabIndex = 1;
			this.numFontSize.TextEditorWidth = 25;
			this.numFontSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numFontSize.ValueChanged += new System.EventHandler(this.numFontSize_ValueChanged);
			// 
			// label4
			// 
			this.label4.Id = "3f60f7b0-9da7-4b7e-ba7d-18cce1f2e179";
			this.label4.Location = new System.Drawing.Point(7, 15);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(44, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Font Size";
			// 
			// panelCoordinates
			// 
			this.panelCoordinates.Controls.Add(this.panel5);
			this.panelCoordinates.Controls.Add(this.groupBox2);
			this.panelCoordinates.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelCoordinates.Location = new System.Drawing.Point(0, 0);
			this.panelCoordinates.Name = "panelCoordinates";
			this.panelCoordinates.Size = new System.Drawing.Size(315, 93);
			this.panelCoordinates.TabIndex = 21;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.valueX);
			this.panel5.Controls.Add(this.lblSelectedPoint);
			this.panel5.Controls.Add(this.label2);
			this.panel5.Controls.Add(this.valueY);
			this.panel5.Controls.Add(this.label3);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(315, 30);
			this.panel5.TabIndex = 17;
			// 
			// valueX
			// 
			this.valueX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.valueX.BackColor = System.Drawing.SystemColors.Control;
			this.valueX.Enabled = false;
			this.valueX.Id = "ce35678d-3bc0-49d8-ac2b-f3c95188bf83";
			this.valueX.LabelText = "";
			this.valueX.Location = new System.Drawing.Point(56, 2);
			this.valueX.Name = "valueX";
			this.valueX.ReadOnly = true;
			this.valueX.Size = new System.Drawing.Size(63, 21);
			this.valueX.TabIndex = 12;
			this.valueX.Text = "0";
			this.valueX.TextEditorWidth = 57;
			// 
			// lblSelectedPoint
			// 
			this.lblSelectedPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblSelectedPoint.Id = "ca63baff-7d03-431a-a9cc-5e9a27f4c0ad";
			this.lblSelectedPoint.Location = new System.Drawing.Point(6, 5);
			this.lblSelectedPoint.Name = "lblSelectedPoint";
			this.lblSelectedPoint.Size = new System.Drawing.Size(38, 18);
			this.lblSelectedPoint.TabIndex = 0;
			this.lblSelectedPoint.Text = "Current";
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.Id = "40f4fd1f-2f22-4e8f-a851-ca77c32429f3";
			this.label2.Location = new System.Drawing.Point(131, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(10, 16);
			this.label2.TabIndex = 14;
			this.label2.Text = "Y";
			// 
			// valueY
			// 
			this.valueY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.valueY.BackColor = System.Drawing.SystemColors.Window;
			this.valueY.Id = "a88a26e3-113d-4b69-a96b-844a56ef212e";
			this.valueY.LabelText = "";
			this.valueY.Location = new System.Drawing.Point(142, 2);
			this.valueY.Name = "valueY";
			this.valueY.Size = new System.Drawing.Size(63, 21);
			this.valueY.TabIndex = 13;
			this.valueY.Text = "0";
			this.valueY.TextEditorWidth = 57;
			this.valueY.KeyUp += new System.Windows.Forms.KeyEventHandler(this.valueY_KeyUp);
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.Id = "3c5905f6-d646-42cf-9a10-979b0e655a2c";
			this.label3.Location = new System.Drawing.Point(45, 5);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(10, 16);
			this.label3.TabIndex = 16;
			this.label3.Text = "X";
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(228)))), ((int)(((byte)(242)))));
			this.groupBox2.Controls.Add(this.cmbCurves);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.groupBox2.Location = new System.Drawing.Point(0, 39);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(315, 54);
			this.groupBox2.TabIndex = 15;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Curve";
			// 
			// cmbCurves
			// 
			this.cmbCurves.BackColor = System.Drawing.SystemColors.Window;
			this.cmbCurves.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbCurves.DrawMode = System.Windows.Forms.DrawMode.Normal;
			this.cmbCurves.DroppedDown = false;
			this.cmbCurves.FormatInfo = null;
			this.cmbCurves.FormatString = "";
			this.cmbCurves.FormattingEnabled = true;
			this.cmbCurves.Id = "ef9ad3c7-e8b3-4361-b0b4-b4de22af51dd";
			this.cmbCurves.LabelText = "";
			this.cmbCurves.Location = new System.Drawing.Point(3, 29);
			this.cmbCurves.Name = "cmbCurves";
			this.cmbCurves.Size = new System.Drawing.Size(309, 21);
			this.cmbCurves.Sorted = false;
			this.cmbCurves.TabIndex = 1;
			this.cmbCurves.TextEditorWidth = 175;
			this.cmbCurves.SelectedIndexChanged += new System.EventHandler(this.cmbCurves_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Id = "eb76ffc7-5c0a-4311-8c20-77c7a31a557e";
			this.label1.Location = new System.Drawing.Point(3, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(309, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Select a curve";
			// 
			// CorrelationValuePicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "CorrelationValuePicker";
			this.Size = new System.Drawing.Size(700, 500);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.tabsOptions.ResumeLayout(false);
			this.tabSettings.ResumeLayout(false);
			this.tabSettings.PerformLayout();
			this.tabOptions.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFontSize)).EndInit();
			this.panelCoordinates.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
	}

}
