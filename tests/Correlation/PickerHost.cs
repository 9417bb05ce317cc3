/*
 * A test helper that places a CorrelationValuePicker, docked to fill, in a visible 800 by 600 form
 * and drives it the way a user would. It calls the protected event-raising methods of Control and
 * reads the picker's private fields by name through reflection. PixelOf turns axis values into
 * pixel points so that mouse events can land on given data coordinates. Strip buttons that open a
 * modal dialog are clicked while a timer polls the open forms and answers the dialog. Dispose
 * closes and disposes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using correlationControl;
using ZedGraph;

namespace ScientificComputing.Tests.Correlation
{
	/// <summary>
	/// Hosts a CorrelationValuePicker in a shown form and raises the events a user would.
	/// </summary>
	public sealed class PickerHost : IDisposable
	{
		public readonly Form Form = new Form { Width = 800, Height = 600 };
		public readonly CorrelationValuePicker Picker;

		public PickerHost() : this(new CorrelationValuePicker()) { }

		public PickerHost(CorrelationValuePicker picker)
		{
			Picker = picker;
			Picker.Dock = DockStyle.Fill;
			Form.Controls.Add(Picker);
			Form.Show();
			// Pumps pending messages so the shown form and the docked picker are laid out before
			// any pixel conversion or raised event.
			Application.DoEvents();
		}

		public GraphPane Pane { get { return Picker.GraphControl.GraphPane; } }

		public T Field<T>(string name)
		{
			// If the name matches no field, GetField returns null and the call throws. A field of
			// another type fails the cast.
			return (T)typeof(CorrelationValuePicker).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Picker);
		}

		public static void Raise(Control control, string method, EventArgs args)
		{
			// Looks the method up on Control, so names such as OnMouseDown resolve. Invoke still
			// runs the picker's override, because the call dispatches virtually.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
		}

		public Point PixelOf(double x, double y)
		{
			PointF p = Pane.GeneralTransform(x, y, CoordType.AxisXYScale);
			// Rounds to the nearest pixel rather than truncating, so a point maps to the pixel
			// that contains it.
			return new Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
		}

		public void Mouse(string method, Point p)
		{
			Raise(Picker.GraphControl, method, new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0));
		}

		public void EnterY(string text)
		{
			var valueY = Field<TextBox>("valueY");
			valueY.Text = text;
			// Setting Text alone commits nothing; the value is taken when a Return key-up is
			// raised.
			Raise(valueY, "OnKeyUp", new KeyEventArgs(Keys.Return));
		}

		public static IEnumerable<Control> All(Control c)
		{
			// Depth-first in pre-order: each control is yielded before all of its descendants.
			foreach (Control k in c.Controls)
			{
				yield return k;
				foreach (var x in All(k)) yield return x;
			}
		}

		/// <summary>
		/// Clicks a button of the strip while a timer answers the modal dialog it opens.
		/// </summary>
		public void ClickAnswering(string button, string dialogTitle, Action<Form> answer)
		{
			ClickAnswering(button, f => f.Text == dialogTitle, answer);
		}

		public void ClickAnswering(string button, Func<Form, bool> isDialog, Action<Form> answer)
		{
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible && isDialog(f));
				if (dialog != null)
				{
					// The timer is stopped before answering so that the answer runs once, even if
					// the answer itself pumps messages.
					timer.Stop();
					answer(dialog);
				}
			};
			timer.Start();
			// If the click shows a modal dialog, PerformClick returns only after the dialog
			// closes. The dialog's message loop is what delivers the Tick events meanwhile.
			Field<Button>(button).PerformClick();
			// Also covers the case where no dialog appeared and the timer is still running.
			timer.Stop();
			timer.Dispose();
		}

		public static void PressButton(Form dialog, string text)
		{
			// First throws when the dialog has no button with exactly this text.
			All(dialog).OfType<Button>().First(b => b.Text == text).PerformClick();
		}

		public void Dispose()
		{
			Form.Close();
			Form.Dispose();
		}
	}
}
