/*
 * Stand-in for the commercial Elegant.Ui WinForms control library, which no package registry
 * serves. Each class is the WinForms control of the same name, which does the real work, plus the
 * members that CorrelationValuePicker.InitializeComponent sets; Button also draws its own caption.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui
{
	public class Panel : System.Windows.Forms.Panel
	{
		public string Id { get; set; }
	}

	public class Label : System.Windows.Forms.Label
	{
		public string Id { get; set; }
	}

	public class CheckBox : System.Windows.Forms.CheckBox
	{
		public string Id { get; set; }
	}

	public class Button : System.Windows.Forms.Button
	{
		public string Id { get; set; }

		// Mono's button theme leaves no room for a caption on the strip's 18-pixel buttons, so the
		// face inside the border is painted again and the caption drawn on it, at every size.
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Brush face = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(face, Rectangle.Inflate(ClientRectangle, -3, -3));
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle,
				Enabled ? ForeColor : SystemColors.GrayText,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
		}
	}

	public class TextBox : System.Windows.Forms.TextBox
	{
		public string Id { get; set; }
		public string LabelText { get; set; }
		public int TextEditorWidth { get; set; }
	}

	public class NumericUpDown : System.Windows.Forms.NumericUpDown
	{
		public string Id { get; set; }
		public string LabelText { get; set; }
		public int TextEditorWidth { get; set; }
		public Image EditorImage { get; set; }
		public Size EditorImageSize { get; set; }
	}

	public class ComboBox : System.Windows.Forms.ComboBox
	{
		public string Id { get; set; }
		public string LabelText { get; set; }
		public int TextEditorWidth { get; set; }
	}
}
