/*
 * Example: a form hosting the chart control with two curves and one bar; every point picked on the
 * selected curve, with the mouse or with Enter in the Y box, is written to the console.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using correlationControl;

namespace CorrelationExample
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			var picker = new CorrelationValuePicker("Settlement against depth", "Depth [m]", "Settlement [mm]") { Dock = DockStyle.Fill };
			picker.addCurve(new GraphCurve("Measured", Color.Red, new double[] { 0, 2, 4, 6, 8 }, new double[] { 0, 3, 7, 9, 10 }));
			picker.addCurve(new GraphCurve("Predicted", Color.Blue, new double[] { 0, 2, 4, 6, 8 }, new double[] { 0, 4, 6, 10, 12 }));
			picker.addBar(new GraphBar("Readings", Color.Gray, new double[] { 2, 5, 4, 6 }));
			picker.OnSelectPoint += (sender, e, p) => Console.WriteLine("Picked {0} {1}", p.X, p.Y);

			var form = new Form { Text = "Correlation example", Width = 800, Height = 600 };
			form.Controls.Add(picker);
			Application.Run(form);
		}
	}
}
