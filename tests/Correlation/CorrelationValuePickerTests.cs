/*
 * Tests the chart picker control through a PickerHost that exposes its graph pane, reaches
 * controls and fields by name, simulates mouse events at the pixel of a data point and answers
 * dialogs through callbacks. Each test builds its own host in a using block, so the form is
 * disposed even when an assert fails. Curves come from Squares, where y is x squared for x from 0
 * to 3, so every picked value can be checked by hand. Saved images, printed pages and footers are
 * checked by sampling single pixels with IsDark.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using correlationControl;
using Xunit;
using ZedGraph;

namespace ScientificComputing.Tests.Correlation
{
	public class CorrelationValuePickerTests
	{
		/// <summary>
		/// Four points (0,1), (1,4), (2,9) and (3,16); each y is the square of its x.
		/// </summary>
		static GraphCurve Squares(string name)
		{
			return new GraphCurve(name, Color.Red, new double[] { 0, 1, 2, 3 }, new double[] { 1, 4, 9, 16 });
		}

		/// <summary>
		/// All three channels must be below 100, so black lines count as dark and the white
		/// background does not.
		/// </summary>
		static bool IsDark(Color c)
		{
			return c.R < 100 && c.G < 100 && c.B < 100;
		}

		[Fact]
		public void CurvesAndBarsShowWithTheirTitles()
		{
			// The constructor's three strings are the chart title, the x axis title and the y axis
			// title, checked through the pane and txtXTitle.
			using (var host = new PickerHost(new CorrelationValuePicker("Settlement", "Time", "Depth")))
			{
				var p = host.Picker;
				Assert.Equal("Settlement", host.Pane.Title.Text);
				Assert.Equal("Time", p.txtXTitle.Text);
				p.addCurve(Squares("A"));
				// Passing false adds the curve to the pane but not to the selector and hides its
				// legend label, as the checks below show.
				p.addCurve(Squares("Hidden"), false);
				p.addBar(new GraphBar("Bars", Color.Blue, new double[] { 3, 5 }), false);
				// Three pane items: two curves and the bar, which is appended last as a BarItem.
				Assert.Equal(3, host.Pane.CurveList.Count);
				Assert.IsType<BarItem>(host.Pane.CurveList[2]);
				Assert.Equal(new object[] { "A" }, p.cmbCurves.Items.Cast<object>().Select(o => o.ToString()).ToArray());
				Assert.False(host.Pane.CurveList[1].Label.IsVisible);

				Assert.True(p.showCurve("A", false));
				Assert.False(p.isCurveVisible("A"));
				// A name not found in the pane makes showCurve return false.
				Assert.False(p.showCurve("Missing", true));

				p.GraphTitle = "Heave";
				Assert.Equal("Heave", p.txtTitle.Text);
				// Typing in the y title box updates both the YAxisTitle property and the pane's y
				// axis title.
				p.txtYTitle.Text = "Level";
				Assert.Equal("Level", p.YAxisTitle);
				Assert.Equal("Level", host.Pane.YAxis.Title.Text);

				// clearCurves empties the pane and the selector together.
				p.clearCurves();
				Assert.Empty(host.Pane.CurveList);
				Assert.Empty(p.cmbCurves.Items);
			}
		}

		[Fact]
		public void MouseMoveNearAPointPicksItAndDrawsTheCrosshair()
		{
			using (var host = new PickerHost())
			{
				var p = host.Picker;
				p.addCurve(Squares("A"));
				var picked = new List<PointD>();
				p.OnSelectPoint += (s, e, pt) => picked.Add(pt);

				// Moving onto the pixel of (2, 9) selects that point, fills the value boxes with
				// two decimals and raises OnSelectPoint once.
				host.Mouse("OnMouseMove", host.PixelOf(2, 9));

				Assert.Equal(2, p.SelectedXValue);
				Assert.Equal(9, p.SelectedYValue);
				Assert.Equal("2.00", host.Field<TextBox>("valueX").Text);
				Assert.Equal("9.00", host.Field<TextBox>("valueY").Text);
				Assert.Equal(2, picked.Single().X);
				// selectedCurveYValues returns every y value of the selected curve, not only the
				// picked one.
				Assert.Equal(new double[] { 1, 4, 9, 16 }, p.selectedCurveYValues());

				// A second pick replaces the crosshair instead of adding to it.
				host.Mouse("OnMouseMove", host.PixelOf(1, 4));
				// The crosshair is two lines; a count of two after the second pick shows the first
				// pair was removed.
				Assert.Equal(2, host.Pane.GraphObjList.OfType<LineObj>().Count());
				Assert.Equal(4, p.SelectedYValue);
			}
		}

		[Fact]
		public void MouseMoveFarFromEveryPointKeepsThePick()
		{
			using (var host = new PickerHost())
			{
				var p = host.Picker;
				p.addCurve(Squares("A"));
				host.Mouse("OnMouseMove", host.PixelOf(3, 16));
				// (1.5, 14) lies between the curve's points and on none of them, so the earlier
				// pick of (3, 16) must stay.
				Point far = host.PixelOf(1.5, 14);
				host.Mouse("OnMouseMove", far);
				Assert.Equal(3, p.SelectedXValue);
				Assert.Equal(16, p.SelectedYValue);
			}
		}

		[Fact]
		public void EnterInTheYBoxPicksTheFirstNearestY()
		{
			using (var host = new PickerHost())
			{
				var p = host.Picker;
				p.addCurve(Squares("A"));
				var picked = new List<PointD>();
				p.OnSelectPoint += (s, e, pt) => picked.Add(pt);
				// 6.5 lies 2.5 from both 4 and 9: the first one wins.
				host.EnterY("6.5");
				// The x comes from the chosen y: 4 belongs to x = 1.
				Assert.Equal(1, p.SelectedXValue);
				Assert.Equal(4, p.SelectedYValue);
				Assert.Equal(new[] { 1.0, 4.0 }, new[] { picked.Single().X, picked.Single().Y });
				Assert.Equal("4.00", host.Field<TextBox>("valueY").Text);
				// Entering a y draws the same two-line crosshair as a mouse pick.
				Assert.Equal(2, host.Pane.GraphObjList.OfType<LineObj>().Count());
			}
		}

		[Fact]
		public void SaveWritesTheChartWithItsFooter()
		{
			using (var host = new PickerHost(new CorrelationValuePicker("Settlement", "Time", "Depth")))
			{
				host.Picker.addCurve(Squares("A"));
				// A random name in the temp folder keeps repeated runs from finding an old file.
				string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
				host.ClickAnswering("save", "Save As", dialog =>
				{
					// The first combo box with empty text is taken as the dialog's file-name field
					// before Save is pressed.
					PickerHost.All(dialog).OfType<ComboBox>().First(c => c.Text == "").Text = file;
					PickerHost.PressButton(dialog, "Save");
				});
				// A BMP file begins with the bytes "BM", so this proves the file was written as a
				// bitmap.
				Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 2));
				using (var saved = new Bitmap(file))
				{
					// The saved size equals getDiagramImage's size, so the image that method
					// returns already holds the footer.
					Size expected = host.Picker.getDiagramImage().Size;
					Assert.Equal(expected, saved.Size);
					// The footer's top line spans the width 60 pixels above the bottom.
					Assert.True(IsDark(saved.GetPixel(saved.Width / 2, saved.Height - 60)));
				}
				// The file is deleted only when every assert above has passed.
				File.Delete(file);
			}
		}

		[Fact]
		public void CopyPutsTheChartOnTheClipboard()
		{
			using (var host = new PickerHost())
			{
				host.Picker.addCurve(Squares("A"));
				// Clearing first means the image found afterwards can only have come from the copy
				// button.
				Clipboard.Clear();
				host.Field<Button>("copy").PerformClick();
				Assert.True(Clipboard.ContainsImage());
			}
		}

		/// <summary>
		/// Stands in for a printer: each page is drawn on a bitmap.
		/// </summary>
		class BitmapPrintController : PrintController
		{
			/// <summary>
			/// One bitmap per printed page, in print order.
			/// </summary>
			public readonly List<Bitmap> Pages = new List<Bitmap>();

			public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
			{
				// Each page is a white 1200 by 900 bitmap; the returned Graphics is what the
				// document's page handler draws on.
				var page = new Bitmap(1200, 900);
				Pages.Add(page);
				Graphics g = Graphics.FromImage(page);
				g.Clear(Color.White);
				return g;
			}
		}

		[Fact]
		public void PrintDrawsTheChartOnThePage()
		{
			using (var host = new PickerHost())
			{
				host.Picker.addCurve(Squares("A"));
				var printer = new BitmapPrintController();
				// With this controller the print goes to bitmaps instead of a printer.
				host.Field<PrintDocument>("document").PrintController = printer;
				// Pressing OK in the Print dialog starts printing; exactly one page is expected.
				host.ClickAnswering("print", "Print", dialog => PickerHost.PressButton(dialog, "OK"));
				Bitmap page = printer.Pages.Single();
				Size image = host.Picker.getDiagramImage().Size;
				// The image sits at the page-setup offset; its footer's top line crosses the middle.
				RectangleF at = host.Field<RectangleF>("rect");
				Assert.True(IsDark(page.GetPixel((int)at.X + image.Width / 2, (int)at.Y + image.Height - 60)));
				// Twenty pixels below the image the page is still light, so nothing is drawn past
				// the image.
				Assert.False(IsDark(page.GetPixel((int)at.X + image.Width / 2, (int)at.Y + image.Height + 20)));
			}
		}

		[Fact]
		public void PreviewRendersThePageAndPageSetupKeepsLandscape()
		{
			using (var host = new PickerHost())
			{
				host.Picker.addCurve(Squares("A"));
				int pages = 0;
				// Counting PrintPage events shows whether the preview rendered a page.
				host.Field<PrintDocument>("document").PrintPage += (s, e) => pages++;
				host.ClickAnswering("preview", f => f is PrintPreviewDialog, dialog =>
				{
					// The preview renders its page once the dialog has painted.
					for (int i = 0; i < 100 && pages == 0; i++)
					{
						// DoEvents lets the dialog paint; at most 100 tries of 50 ms, about five
						// seconds, before giving up.
						Application.DoEvents();
						System.Threading.Thread.Sleep(50);
					}
					// Closing the dialog hands control back to the test.
					dialog.Close();
				});
				Assert.Equal(1, pages);

				// Accepting Page Setup with OK must keep the image wider than high.
				host.ClickAnswering("setup", "Page Setup", dialog => PickerHost.PressButton(dialog, "OK"));
				Size image = host.Picker.getDiagramImage().Size;
				Assert.True(image.Width > image.Height);
			}
		}

		[Fact]
		public void FooterIsLaidOutBelowTheImage()
		{
			// A white 600 by 100 source; the footer adds 60 pixels, giving the 600 by 160 result.
			var source = new Bitmap(600, 100);
			using (Graphics g = Graphics.FromImage(source)) g.Clear(Color.White);
			Bitmap b = CorrelationValuePicker.insertInfoRectangle(source, "T", "a", "c", "o", "v", "f", "now", null);
			Assert.Equal(new Size(600, 160), b.Size);
			Assert.True(IsDark(b.GetPixel(300, 100)));      // band top
			Assert.True(IsDark(b.GetPixel(100, 140)));      // file-name row, left of the right column
			Assert.False(IsDark(b.GetPixel(500, 140)));
			Assert.True(IsDark(b.GetPixel(200, 120)));      // left column divider
			Assert.True(IsDark(b.GetPixel(450, 130)));      // right column edge
			Assert.True(IsDark(b.GetPixel(520, 121)));      // right column rows, 39 and 19 above the bottom
			Assert.True(IsDark(b.GetPixel(520, 141)));
		}

		[Fact]
		public void LegendDragsToAFloatingPlaceAndTakesTheFontSize()
		{
			using (var host = new PickerHost())
			{
				host.Picker.addCurve(Squares("A"));
				host.Picker.GraphControl.Refresh();
				// The refresh draws the chart first, so the legend's Rect holds its drawn place
				// before it is grabbed.
				RectangleF legend = host.Pane.Legend.Rect;
				var grab = new Point((int)(legend.Left + legend.Width / 2), (int)(legend.Top + legend.Height / 2));
				host.Mouse("OnMouseMove", grab);
				// Over the legend ZoomButtons becomes None, so the drag that follows is not taken
				// as a zoom.
				Assert.Equal(MouseButtons.None, host.Picker.GraphControl.ZoomButtons);
				host.Mouse("OnMouseDown", grab);
				host.Mouse("OnMouseMove", new Point(grab.X - 100, grab.Y + 50));
				// The release point, 200 left and 100 down, sets the legend's final place; the
				// move halfway there is only intermediate.
				host.Mouse("OnMouseUp", new Point(grab.X - 200, grab.Y + 100));
				Assert.Equal(LegendPos.Float, host.Pane.Legend.Position);
				float width = host.Picker.GraphControl.Width;
				// Location.X is a fraction of the control width: the old right edge less 200
				// pixels, divided by the width, compared to two decimals.
				Assert.Equal((legend.Right - 200) / width, host.Pane.Legend.Location.X, 2);

				// The font size box feeds the legend's FontSpec directly.
				host.Field<NumericUpDown>("numFontSize").Value = 12.5m;
				Assert.Equal(12.5f, host.Pane.Legend.FontSpec.Size);
			}
		}

		[Fact]
		public void StripOptionsShowAndHideTheirParts()
		{
			using (var host = new PickerHost())
			{
				var p = host.Picker;
				// Hiding the panel hides panel2 and gives panel3 the height of panel1.
				p.showPanel(false);
				Assert.False(host.Field<Control>("panel2").Visible);
				Assert.Equal(host.Field<Control>("panel1").Height, host.Field<Control>("panel3").Height);
				p.showPanel(true);
				// Selector-only mode hides the option tabs and shrinks panel2 to 60 pixels.
				p.showSelectorOnly(true);
				Assert.False(p.tabsOptions.Visible);
				Assert.Equal(60, host.Field<Control>("panel2").Height);

				p.showCheckEnvelopeFill(false);
				p.enableCheckShowMarkers(true);
				p.showCheckVisible(false);
				p.enableCheckMinMax(false);
				Assert.False(p.fillEnvelope.Visible);
				Assert.True(p.chkShowMarkers.Enabled);
				Assert.False(host.Field<Control>("visibility").Visible);
				Assert.False(p.checkBox1.Enabled);

				// titleReadOnly locks the y title box.
				p.titleReadOnly = true;
				Assert.True(p.txtYTitle.ReadOnly);
				p.CurveSelectorVisible = false;
				Assert.False(host.Field<Control>("label1").Visible);

				// checkBox1 shows and hides text objects on the pane, so one added by hand follows
				// it.
				var text = new TextObj("max", 1, 1);
				host.Pane.GraphObjList.Add(text);
				p.checkBox1.Checked = true;
				Assert.True(text.IsVisible);
				p.checkBox1.Checked = false;
				Assert.False(text.IsVisible);
			}
		}

		[Fact]
		public void NormalizeClampsAndTrimsBarValues()
		{
			// With Normalize(0, 10, 2), -5 is raised to 0 and 50 lowered to 10; only three values
			// remain, so 3 and 4 are dropped.
			var bar = new GraphBar("B", Color.Blue, new double[] { -5, 2, 50, 3, 4 });
			bar.Normalize(0, 10, 2);
			Assert.Equal(new double[] { 0, 2, 10 }, bar.Values.Select(v => v.Y).ToArray());
		}

		[Fact]
		public void BarsShareTheSelectorWithCurves()
		{
			using (var host = new PickerHost())
			{
				var p = host.Picker;
				p.addBar(new GraphBar("Bars", Color.Blue, new double[] { 3, 5 }));
				p.addCurve(Squares("A"));
				// Bars and curves share the selector in the order they were added.
				Assert.Equal(new[] { "Bars", "A" }, p.cmbCurves.Items.Cast<object>().Select(o => o.ToString()).ToArray());
				Assert.True(p.showCurve("Bars", false));
				Assert.False(p.isCurveVisible("Bars"));

				// The bar is selected: picking does nothing.
				host.Mouse("OnMouseMove", host.PixelOf(1, 4));
				host.EnterY("4");
				// While the bar is selected SelectedXValue stays 0 and selectedCurveXValues
				// returns null.
				Assert.Equal(0, p.SelectedXValue);
				Assert.Null(p.selectedCurveXValues());
			}
		}

		[Fact]
		public void ShowCurveFindsANonSelectableCurveAndALaterBarByName()
		{
			using (var host = new PickerHost())
			{
				var p = host.Picker;
				p.addCurve(Squares("Measured"));
				p.addCurve(Squares("Predicted"));
				p.addCurve(Squares("Limit"), false);
				p.addBar(new GraphBar("Readings", Color.Gray, new double[] { 2, 5 }));
				// The bar's name hides pane item 3, the bar, and leaves item 2, the Limit curve,
				// visible: names are matched over the pane, not the selector.
				Assert.True(p.showCurve("Readings", false));
				Assert.True(host.Pane.CurveList[2].IsVisible);
				Assert.False(host.Pane.CurveList[3].IsVisible);
				Assert.False(p.isCurveVisible("Readings"));
				// Limit is absent from the selector yet showCurve still finds it by name.
				Assert.True(p.showCurve("Limit", false));
				Assert.False(p.isCurveVisible("Limit"));
			}
		}

		[Fact]
		public void SymbolSizeReachesTheNextCurve()
		{
			using (var host = new PickerHost())
			{
				// A symbol size set before adding a curve applies to that curve.
				host.Picker.SymbolSize = 9;
				host.Picker.addCurve(Squares("A"));
				Assert.Equal(9, ((LineItem)host.Pane.CurveList[0]).Symbol.Size);
			}
		}

		[Fact]
		public void ClearBarsKeepsTheCurves()
		{
			using (var host = new PickerHost())
			{
				var p = host.Picker;
				p.addCurve(Squares("A"));
				p.addBar(new GraphBar("Bars", Color.Blue, new double[] { 3, 5 }));
				p.addCurve(Squares("C"));
				// clearBars removes only the bar, so C moves to pane index 1, where showCurve("C")
				// then hides it.
				p.clearBars();
				Assert.Equal(new[] { "A", "C" }, host.Pane.CurveList.Select(c => c.Label.Text).ToArray());
				Assert.Equal(new[] { "A", "C" }, p.cmbCurves.Items.Cast<object>().Select(o => o.ToString()).ToArray());
				Assert.True(p.showCurve("C", false));
				Assert.False(host.Pane.CurveList[1].IsVisible);
			}
		}
	}
}
