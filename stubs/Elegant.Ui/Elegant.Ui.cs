/*
 * Stand-in for the commercial Elegant.Ui WinForms control library, which no package registry
 * serves. Each class is the WinForms control of the same name, which does the real work, plus the
 * members that CorrelationValuePicker.InitializeComponent sets.
 */
using System.Drawing;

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
