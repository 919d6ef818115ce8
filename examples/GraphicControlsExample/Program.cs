using System;
using System.Drawing;
using System.Windows.Forms;
using GraphicControls;



namespace GraphicControlsExample
{

	//One form, built in code, that shows each GraphicControls button at work
	static class Program
	{


		#region Methods (3)

		//Draw a plain coloured image (a disc when round) with the button's name and state written on it
		static Bitmap Picture(string name, string state, Color color, Size size, bool round)
		{
			// The bitmap is not in a using block because it is returned; the button that receives
			// it keeps it.
			Bitmap bitmap = new Bitmap(size.Width, size.Height);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (Brush brush = new SolidBrush(color))
			{
				// Round images are cleared to the form's control colour so the corners outside the
				// disc blend with the form, while square ones are filled edge to edge with the
				// state colour. The ellipse uses Width - 1 and Height - 1 so its right and bottom
				// edge stay inside the bitmap.
				graphics.Clear(round ? SystemColors.Control : color);
				if (round)
					graphics.FillEllipse(brush, 0, 0, size.Width - 1, size.Height - 1);

				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				graphics.DrawString(name + "\n" + state, SystemFonts.DefaultFont, Brushes.Black, new RectangleF(0, 0, size.Width, size.Height), format);
			}
			return bitmap;
		}


		//Place a button on the form and give it a drawn image for each state
		static T Add<T>(Form form, string name, int x, int y, int width, int height, bool round) where T : GraphicButtonBase, new()
		{
			T button = new T();
			button.Name = name;
			button.SetBounds(x, y, width, height);
			// The images take their size from button.Size, so SetBounds must run first or they
			// would be drawn at the default control size.
			button.NormalImage = Picture(name, "Normal", Color.LightGray, button.Size, round);
			button.OverImage = Picture(name, "Over", Color.LightSkyBlue, button.Size, round);
			button.PressedImage = Picture(name, "Pressed", Color.SteelBlue, button.Size, round);
			button.DisabledImage = Picture(name, "Disabled", Color.DarkGray, button.Size, round);
			form.Controls.Add(button);
			return button;
		}


		//Build the form and run it
		[STAThread]
		static void Main()
		{
			Form form = new Form();
			form.Text = "GraphicControls example";
			form.ClientSize = new Size(370, 290);

			Label status = new Label();
			status.SetBounds(10, 255, 350, 25);
			status.BorderStyle = BorderStyle.Fixed3D;
			form.Controls.Add(status);

			//A GraphicButton, and a second one that echoes its state and Enabled
			GraphicButton button = Add<GraphicButton>(form, "Button", 10, 10, 110, 50, false);
			button.Click += delegate { status.Text = "Button clicked"; };
			GraphicButton echo = Add<GraphicButton>(form, "Echo", 130, 10, 110, 50, false);
			// Echo follows Button's state and Enabled, so the Enable / disable button below greys
			// out both.
			GraphicButtonBase.EnableEchoButtonPair(button, echo);

			//A standard Button that flips the first GraphicButton's Enabled
			Button enable = new Button();
			enable.Text = "Enable / disable";
			enable.SetBounds(250, 10, 110, 50);
			enable.Click += delegate { button.Enabled = !button.Enabled; };
			form.Controls.Add(enable);

			//A toggle button
			GraphicToggleButton toggle = Add<GraphicToggleButton>(form, "Toggle", 10, 80, 110, 50, false);
			toggle.Toggled += delegate { status.Text = "Toggle Active: " + toggle.Active; };

			//A button that answers only inside the circle drawn on it
			GraphicButton circle = Add<GraphicButton>(form, "Circle", 130, 70, 90, 90, true);
			// Centre (45, 45) and radius 45 match the disc that Picture draws on this 90x90
			// button, so presses in the corners are ignored.
			circle.SetClickRegion(new Point(45, 45), 45);
			circle.Click += delegate { status.Text = "Circle clicked"; };

			//Three panel buttons of which one at a time is Active
			GraphicMultiButtonPanelButton[] panel = new GraphicMultiButtonPanelButton[3];
			for (int i = 0; i < panel.Length; i++)
			{
				panel[i] = Add<GraphicMultiButtonPanelButton>(form, "Panel " + (i + 1), 10 + 120 * i, 180, 110, 50, false);
			}
			// All three buttons must exist before this loop, because each one is handed the whole
			// array, itself included.
			foreach (GraphicMultiButtonPanelButton panelButton in panel)
			{
				panelButton.AddPanelButtons(panel);
				panelButton.Toggled += delegate
				{
					// Stays "none" when no button is Active. If several were Active, the last one
					// in array order would be shown.
					string active = "none";
					foreach (GraphicMultiButtonPanelButton other in panel)
					{
						if (other.Active)
							active = other.Name;
					}
					status.Text = "Active panel button: " + active;
				};
			}

			Application.Run(form);
		}

		#endregion Methods


	}

}
