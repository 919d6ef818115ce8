using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;



namespace GraphicControls.Tests
{

	//Drives the real controls as a form does: mouse input arrives through the Control's own protected On... methods
	public class GraphicControlsTests
	{


		#region Helpers (3)

		//Raise the control's own protected mouse method (OnMouseEnter, OnMouseDown, OnMouseUp, OnMouseLeave)
		static void Mouse(Control control, string method, EventArgs args)
		{
			// The overload is picked by the exact runtime type of args: EventArgs for OnMouseEnter
			// and OnMouseLeave, MouseEventArgs for OnMouseDown and OnMouseUp. Any other type finds
			// no method, and the call then throws a NullReferenceException.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { args.GetType() }, null)
				.Invoke(control, new object[] { args });
		}


		//Left mouse button at a point of the control
		static MouseEventArgs Left(int x, int y)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
		}


		//A 40x40 button with a small Bitmap of its own for each image
		static T Create<T>() where T : GraphicButtonBase, new()
		{
			// Each image is a separate Bitmap, so the Assert.Same checks tell the states apart. A
			// single shared bitmap would let wrong images pass.
			T button = new T();
			button.Size = new Size(40, 40);
			button.NormalImage = new Bitmap(40, 40);
			button.OverImage = new Bitmap(40, 40);
			button.PressedImage = new Bitmap(40, 40);
			button.DisabledImage = new Bitmap(40, 40);
			return button;
		}

		#endregion Helpers



		#region Tests (8)

		//GraphicButton follows the mouse through its images and raises Click
		[Fact]
		public void GraphicButtonShowsMouseStatesAndRaisesClick()
		{
			GraphicButton button = Create<GraphicButton>();
			Assert.Same(button.NormalImage, button.Image);
			Assert.Equal(eButtonState.Normal, button.ButtonState);

			Mouse(button, "OnMouseEnter", EventArgs.Empty);
			Assert.Same(button.OverImage, button.Image);
			Assert.Equal(eButtonState.Over, button.ButtonState);

			Mouse(button, "OnMouseDown", Left(5, 5));
			Assert.Same(button.PressedImage, button.Image);
			Assert.Equal(eButtonState.Pressed, button.ButtonState);

			Mouse(button, "OnMouseUp", Left(5, 5));
			Assert.Same(button.NormalImage, button.Image);
			Assert.Equal(eButtonState.Normal, button.ButtonState);

			// The handler is attached after the mouse sequence, so the expected count of 1 covers
			// PerformClick alone.
			int clicks = 0;
			button.Click += delegate { clicks++; };
			button.PerformClick();
			Assert.Equal(1, clicks);
		}


		//Enabled = false shows the disabled image, Enabled = true the normal one again
		[Fact]
		public void DisablingShowsDisabledImage()
		{
			GraphicButton button = Create<GraphicButton>();

			button.Enabled = false;
			Assert.Same(button.DisabledImage, button.Image);
			Assert.Equal(eButtonState.Disabled, button.ButtonState);

			button.Enabled = true;
			Assert.Same(button.NormalImage, button.Image);
			Assert.Equal(eButtonState.Normal, button.ButtonState);
		}


		//A circular click region answers inside only, until ClickRegionEnabled = false removes it
		[Fact]
		public void ClickRegionLimitsWhereTheButtonIsPressed()
		{
			GraphicButton button = Create<GraphicButton>();
			button.SetClickRegion(new Point(20, 20), 10);
			Assert.True(button.ClickRegionEnabled);

			// (1, 1) lies about 26.9 pixels from the centre (20, 20), which is beyond the radius
			// of 10, so the press must leave the button Normal.
			Mouse(button, "OnMouseDown", Left(1, 1));
			Assert.Equal(eButtonState.Normal, button.ButtonState);
			Mouse(button, "OnMouseDown", Left(20, 20));
			Assert.Equal(eButtonState.Pressed, button.ButtonState);
			Mouse(button, "OnMouseUp", Left(20, 20));

			button.ClickRegionEnabled = false;
			Mouse(button, "OnMouseDown", Left(1, 1));
			Assert.Equal(eButtonState.Pressed, button.ButtonState);

			// With the region removed, it cannot be switched back on without calling
			// SetClickRegion again.
			Assert.Throws<InvalidOperationException>(() => button.ClickRegionEnabled = true);
		}


		//An echo pair mirrors state and Enabled from one button to the other until it is disabled
		[Fact]
		public void EchoPairMirrorsStateAndEnabled()
		{
			GraphicButton a = Create<GraphicButton>();
			GraphicButton b = Create<GraphicButton>();
			GraphicButtonBase.EnableEchoButtonPair(a, b);

			Mouse(a, "OnMouseEnter", EventArgs.Empty);
			Assert.Same(b.OverImage, b.Image);
			Assert.Equal(eButtonState.Over, b.ButtonState);
			Mouse(a, "OnMouseDown", Left(5, 5));
			Assert.Same(b.PressedImage, b.Image);
			Assert.Equal(eButtonState.Pressed, b.ButtonState);
			Mouse(a, "OnMouseUp", Left(5, 5));
			Assert.Equal(eButtonState.Normal, b.ButtonState);

			a.Enabled = false;
			Assert.False(b.Enabled);
			Assert.Same(b.DisabledImage, b.Image);
			a.Enabled = true;
			Assert.True(b.Enabled);

			GraphicButtonBase.DisableEchoButtonPair(a, b);
			// After the pair is disabled, neither the state nor Enabled reaches b any more.
			Mouse(a, "OnMouseEnter", EventArgs.Empty);
			Mouse(a, "OnMouseDown", Left(5, 5));
			Assert.Equal(eButtonState.Normal, b.ButtonState);
			a.Enabled = false;
			Assert.True(b.Enabled);
		}


		//A mouse up toggles Active, raising Toggled each time; an Active button stays pressed
		[Fact]
		public void ToggleButtonTogglesActiveOnMouseUp()
		{
			GraphicToggleButton toggle = Create<GraphicToggleButton>();
			int toggled = 0;
			toggle.Toggled += delegate { toggled++; };

			// A mouse up with no mouse down before it is enough to toggle.
			Mouse(toggle, "OnMouseUp", Left(5, 5));
			Assert.True(toggle.Active);
			Assert.Equal(1, toggled);
			// Leaving the button must not take an Active button out of its pressed image.
			Mouse(toggle, "OnMouseLeave", EventArgs.Empty);
			Assert.Same(toggle.PressedImage, toggle.Image);
			Assert.Equal(eButtonState.Pressed, toggle.ButtonState);

			Mouse(toggle, "OnMouseUp", Left(5, 5));
			Assert.False(toggle.Active);
			Assert.Equal(2, toggled);
			Assert.Same(toggle.NormalImage, toggle.Image);

			// This button has no PressedImage, and setting Active then throws.
			GraphicToggleButton unpressed = new GraphicToggleButton();
			unpressed.NormalImage = new Bitmap(40, 40);
			Assert.Throws<ArgumentException>(() => unpressed.Active = true);
		}


		//A toggle echo pair carries Active and the pressed image to the partner
		[Fact]
		public void ToggleEchoPairMirrorsActive()
		{
			GraphicToggleButton a = Create<GraphicToggleButton>();
			GraphicToggleButton b = Create<GraphicToggleButton>();
			GraphicToggleButton.EnableEchoButtonPair(a, b);

			Mouse(a, "OnMouseUp", Left(5, 5));
			Assert.True(b.Active);
			Assert.Same(b.PressedImage, b.Image);
			Assert.Equal(eButtonState.Pressed, b.ButtonState);
		}


		//In a panel only one button is Active; RemovePanelButtons ends that
		[Fact]
		public void PanelKeepsOneButtonActive()
		{
			GraphicMultiButtonPanelButton[] panel = { Create<GraphicMultiButtonPanelButton>(), Create<GraphicMultiButtonPanelButton>(), Create<GraphicMultiButtonPanelButton>() };
			int toggled = 0;
			foreach (GraphicMultiButtonPanelButton button in panel)
			{
				button.AddPanelButtons(panel);
				button.Toggled += delegate { toggled++; };
			}

			// Activating panel[1] also deactivates panel[0], which raises two more Toggled events
			// and brings the count from 1 to 3.
			Mouse(panel[0], "OnMouseUp", Left(5, 5));
			Assert.Equal(1, toggled);
			Mouse(panel[1], "OnMouseUp", Left(5, 5));
			Assert.True(panel[1].Active);
			Assert.False(panel[0].Active);
			Assert.Same(panel[0].NormalImage, panel[0].Image);
			Assert.Equal(3, toggled);

			foreach (GraphicMultiButtonPanelButton button in panel)
			{
				button.RemovePanelButtons(panel);
			}
			// Once the panel is dissolved, panel[2] turns on without turning panel[1] off.
			Mouse(panel[2], "OnMouseUp", Left(5, 5));
			Assert.True(panel[1].Active);
			Assert.True(panel[2].Active);
		}


		//NormalImage is mandatory; a button painted before it is set draws no image and does not throw
		[Fact]
		public void NullNormalImageThrows()
		{
			Assert.Throws<ArgumentException>(() => new GraphicButton().NormalImage = null);

			GraphicButton unset = new GraphicButton();
			unset.Size = new Size(40, 40);
			// This only has to paint without throwing while NormalImage is unset.
			unset.DrawToBitmap(new Bitmap(40, 40), new Rectangle(0, 0, 40, 40));
		}

		#endregion Tests


	}

}
