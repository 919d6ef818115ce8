using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;



namespace GraphicControls
{

	//Define the eButtonState enum for defining display states of a button
	public enum eButtonState
	{
		Normal,
		Disabled,
		Over,
		Pressed
	}



	/// <summary>
	/// Signature for GraphicButtonStateEcho; e.ButtonState is the state the raising button moved
	/// to.
	/// </summary>
	public delegate void GraphicButtonStateChangedHandler(object sender, GraphicButtonStateEventArgs e);


	//Define the GraphicButtonBase control to all graphic-based buttons that inherit the Button class
	public abstract class GraphicButtonBase : Button
	{


		#region Fields (9)

		//Define and instance a delegate and event to subscribers that something has happened involving button state
		[
			Category("Echo"),
			Description("Notifies subscribers that a state change in the button has occurred, typically another GraphicControls button")
		]
		public event GraphicButtonStateChangedHandler GraphicButtonStateEcho;

		/// <summary>
		/// Changed together with Image. The image setters below compare against it to decide
		/// whether a new image must show at once.
		/// </summary>
		protected eButtonState buttonState;
		/// <summary>
		/// Becomes true only through SetClickRegion. While true, pathData and graphics exist and
		/// are disposed when it goes back to false.
		/// </summary>
		protected bool clickRegionEnabled;
		protected GraphicsPath pathData;
		protected Image disabledImage;
		protected bool disabledImageSet;
		/// <summary>
		/// Window graphics from Handle, used only as the context for IsVisible hit tests. Reading
		/// Handle creates the window handle if it does not yet exist.
		/// </summary>
		protected Graphics graphics;
		protected Image normalImage;
		protected Image overImage;
		protected bool overImageSet;
		protected Image pressedImage;
		protected bool pressedImageSet;

		#endregion Fields



		#region Constructors (1)

		public GraphicButtonBase()
		{
			// Flat style with UserPaint lets the Paint handler stretch the current image over the
			// whole control.
			FlatStyle = FlatStyle.Flat;

			clickRegionEnabled = false;

			//Handlers of events local to the button
			MouseLeave += new EventHandler(OnMouseLeave);
			MouseDown += new MouseEventHandler(OnMouseDown);
			MouseUp += new MouseEventHandler(OnMouseUp);
			MouseEnter += new EventHandler(OnMouseEnter);
			// MouseMove re-tests the click region on every move. The control's own MouseEnter and
			// MouseLeave fire at the rectangular bounds, not at the region.
			MouseMove += new MouseEventHandler(OnMouseMove); 

			EnabledChanged += new EventHandler(OnEnabledChanged);
			Paint += new PaintEventHandler(OnPaint);

			//The button starts in enabled and unpressed, and no setting 'PushButton' style
			buttonState = eButtonState.Normal;

			// UserPaint makes the control paint itself, so the Paint handler below decides what
			// appears.
			SetStyle(ControlStyles.UserPaint, true);
		}



		#endregion Constructors



		#region Properties (7)


		[
			Browsable(false)
		]
		public eButtonState ButtonState
		{
			get { return (this.buttonState); }
		}


		[
			Category("Appearance"),
			DefaultValue(null),
			Description("Image displayed when the user places the mouse over the button")
		]
		public Image OverImage
		{
			get { return overImage; }
			set
			{
				// Setting null clears the flag so handlers fall back to the normal image. An over
				// image already on screen stays until the next state change.
				if (value != null)
				{
					overImage = value;

					//If the image was null, set the flag so that it might be displayed upon a mouse enter
					overImageSet = true;

					//If upon updating the 'over' image, the button is supposed to be displaying this new image,
					//then update the image
					if (buttonState == eButtonState.Over)
					{
						//Read the container.Image property and cause it to become the overImage, and change the buttonState also to Over
						this.Image = overImage;
					}
				}
				else
				{
					overImage = null;
					overImageSet = false;
				}
			}
		}



		[
			Category("Appearance"),
			DefaultValue(null),
			Description("Image displayed when the button is disabled")
		]
		public Image DisabledImage
		{
			get { return disabledImage; }
			set
			{
				if (value != null)
				{
					disabledImage = value;
					//If the image was null, set the flag so that it might be displayed upon a mouse enter
					disabledImageSet = true;

					//If upon updating the 'disabled' image, the button is supposed to be displaying this new image,
					//then update the image
					if (buttonState == eButtonState.Disabled)
					{
						//Read the container.Image property and cause it to become the disabledImage, and change the buttonState also to Disabled
						this.Image = disabledImage;
					}
				}
				else
				{
					disabledImage = null;
					disabledImageSet = false;
				}

			}
		}



		[
			Category("Appearance"),
			DefaultValue(null),
			Description("Image displayed when the user presses the button")
		]
		public Image PressedImage
		{
			get { return pressedImage; }
			set
			{
				if (value != null)
				{
					pressedImage = value;
					//If the image was null, set the flag so that it might be displayed upon a mouse enter
					pressedImageSet = true;

					//If upon updating the 'pressed' image, the button is supposed to be displaying this new image,
					//then update the image
					if (buttonState == eButtonState.Pressed)
					{
						//Read the container.Image property and cause it to become the pressedImage, and change the buttonState also to Pressed
						this.Image = pressedImage;
					}
				}
				else
				{
					pressedImage = null;
					pressedImageSet = false;
				}
			}
		}



		//Control base class 'Image' shadow property
		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new Image Image
		{
			// Hidden from the designer and not serialized; the state images drive it at run time.
			get { return base.Image; }
			set { base.Image = value; }
		}


		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new FlatStyle FlatStyle
		{
			get { return base.FlatStyle;}
			set { base.FlatStyle = value; }
		}


		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new ImageList ImageList
		{
			get { return base.ImageList; }
			set { base.ImageList = value; }
		}
 

		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new int ImageIndex
		{
			get { return base.ImageIndex; }
			set { base.ImageIndex = value;}
		}

 
		[
		 Browsable(false),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}



		[
			Category("Appearance"),
			Description("Image displayed when the button is enabled or other images are not set")
		]
		public Image NormalImage
		{
			get { return normalImage; }
			set
			{
				// The normal image is the fallback for every missing state image, so null is
				// refused.
				if (value == null)
 					throw new ArgumentException("Mandatory image property 'NormalImage' for GraphicButton can not be null");

				normalImage = value;

				//If the button is meant to be displaying the normal image, upon 'setting' this
				//image, display the image
				if (buttonState == eButtonState.Normal)
				{
					// A disabled button without a disabled image also sits in Normal, so it picks
					// up the new image here too.
					this.Image = normalImage;
				}
				// The image is the whole face, so any existing Text is cleared.
				if (Text != null && Text.Length > 0)
				{
					Text = null;
				}
			}
		}



		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool ClickRegionEnabled
		{
			get { return clickRegionEnabled; }
			set
			{
				// Only false is accepted; a region can only be turned on through SetClickRegion.
				// Setting false while already false does nothing and disposes nothing.
				if (value == true)
					throw new System.InvalidOperationException("ClickRegionEnabled can only be set to true by calling setClickRegion");

				if (clickRegionEnabled == true)
				{
					//Destroy the graphics - GDI object used for enabling click regions, since the property is being set to 'false'
					DestroyClickRegion();
				}
				
				//Set the flag (assume the caller is satisfactory unsetting the click region)
				clickRegionEnabled = false;

			}
		}



		#endregion Properties



		#region Methods (26)

		// Public Methods 

		//Method provides button image change based upon other 
		public virtual void EchoButtonState(eButtonState newButtonState)
		{
			// Steps run in the order Pressed, Over, Normal. A state with no image falls through to
			// Normal. For example, an Over echo to a button without an over image ends on the
			// normal image. Disabled echoes are never applied, a disabled receiver ignores all
			// echoes, and nothing is re-raised.
			if (this.Enabled == true)
			{
				//Check that the buttonstate is pressed
				if (newButtonState == eButtonState.Pressed)
				{
					//Button is pressed, so check that there is a pressed image
					if (pressedImageSet == true)
					{
						//Check the current button state to see if it is already pressed
						if (buttonState != eButtonState.Pressed)
						{
							//Set the displaying image for the button to the image specified during 'mouse down'
							this.Image = pressedImage;

							//Update the button state in use
							buttonState = eButtonState.Pressed;

							this.Invalidate();
						}
					}
					//No image for pressed state was set, so set the the button state to normal image from here
					else
					{
						newButtonState = eButtonState.Normal;
					}
				}

				//Check that the buttonstate is over
				if (newButtonState == eButtonState.Over)
				{
					//Button is hovered, so check that there is an over image
					if (overImageSet == true)
					{
						//Check the current button state to see if it is already over
						if (buttonState != eButtonState.Over)
						{
							//Set the displaying image for the button to the image specified during 'mouse enter'
							this.Image = overImage;

							//Update the button state in use
							buttonState = eButtonState.Over;

							this.Invalidate();
						}
					}
					//No image for over state was set, so set the the button state to normal image from here
					else
					{
						newButtonState = eButtonState.Normal;
					}
				}


				//Check that the new desired buttonstate is normal
				if (newButtonState == eButtonState.Normal)
				{
					//Check the currently set state, to see if the normal image is already set or not
					if (buttonState != eButtonState.Normal)
					{
						//Set the displaying image for the button to the image specified during 'mouse up'
						this.Image = normalImage;

						//Update the buttonStateValue that is triggered by 'mouse up'
						buttonState = eButtonState.Normal;

						this.Invalidate();
					}
				}
			}
		}


		//Notify all subscribers of the button that a state change has occurred, typically another GraphicControls button
		//to facilitate parallel button-click feedback in multiple controls.  Note that the synchronous button-state
		//echo capability is being front-ended in GraphicButtonBase through the echo events - thrown in GraphicButtonBase's
		//onMouse procedures; button-state handler procedure   
		protected void NotifyButtonStateEcho(object sender, eButtonState buttonStateEcho)
		{
			// Handlers see this button as the sender; the handler's sender goes into ButtonItem.
			if (GraphicButtonStateEcho != null)
			{
				GraphicButtonStateEcho(this, new GraphicButtonStateEventArgs(sender, buttonStateEcho, EventArgs.Empty));
			}
		}


		// Protected Methods

		//allocate a new GraphicPath, set FillType from setClickRegion calls, set size of the
		//click region using the setClickRegion call, set the clickRegionEnabled flag (and check the
		//validity of setClickRegion calls)
		private void CreateClickRegion()
		{
			// Winding fill counts overlapping loops of a self-crossing polygon as inside.
			// Alternate fill would leave holes. The window graphics created next serve only as the
			// hit-test context.
			pathData = new GraphicsPath();
			pathData.FillMode = FillMode.Winding;

			//Create GDI+ Graphics object to facilitate enabling the use of GraphicsPath(s) for testing whether
			//points are within containing path-based objects; i.e. test - is this point within the circle that
			//the parameters supplied described(x,y,width,height)
			graphics = Graphics.FromHwnd(Handle);
		}


		//Performs 'teardown' only necessary for clickRegionEnabled button groups, disposes objects allocated to enable click-region calculation
		private void DestroyClickRegion()
		{
			//Dispose objects allocated to enabled use of a clickRegion
			pathData.Dispose();
			graphics.Dispose();
		}


		//Determine whether a graphics point lands within the click region of the object; in the case of a null click-region, always return 'true' to
		//allow the system to work without false positive filtering
		protected bool IsPointInClickRegion(System.Drawing.Point point)
		{
			// With no region, every point counts as inside, so the mouse handlers and OnClick
			// filter nothing.
			if (clickRegionEnabled == false)
				return (true);
			else
				return (pathData.IsVisible(point, graphics));
		}


		// Public Methods


		//set the size of the clickRegion in which the button is to respond to mouse events (creates system GraphicsPath uptree)
		public void SetClickRegion(Point center, int radius)
		{
			// Circle given by its centre and radius, in client coordinates like all regions,
			// because the handlers test e.X, e.Y or PointToClient values.
			SetClickRegion(center.X, center.Y, radius);
		}


		//set the size of the clickRegion in which the button is to respond to mouse events (creates GraphicsPath uptree)
		public void SetClickRegion(int x, int y, int width, int height)
		{
			// Axis-aligned rectangle in client coordinates.
			SetClickRegion(new Rectangle(x, y, width, height));
		}


		//set the size of the clickRegion in which the button is to respond to mouse events (creates GraphicsPath uptree)
		public void SetClickRegion(int x, int y, int radius)
		{
			//Create (initialize) GraphicsPath, to be able to define click-region under the control
			CreateClickRegion();

			//Add an ellipse to the GraphicsPath using DrawEllipse method to define a double-offset
			//with which to define the circle radius about
			pathData.AddEllipse(x-radius, y-radius, radius * 2, radius * 2);

			// The ellipse above sits in a square of side 2 × radius around the centre. For
			// example, centre (50,40) with radius 20 gives a box at (30,20) that is 40 by 40.
			pathData.CloseFigure();

			// Set only once the path is complete; from here on, mouse handlers and OnClick filter
			// by the region.
			clickRegionEnabled = true;
		}


		//set the size of the clickRegion in which the button is to respond to mouse events (creates system GraphicsPath uptree)
		public void SetClickRegion(Rectangle rectangle)
		{
			CreateClickRegion();

			//Add a rectangle using the received dimensions as a default
			pathData.AddRectangle(rectangle);

			pathData.CloseFigure();

			clickRegionEnabled = true;
		}


		//set the size of the clickRegion in which the button is to respond to mouse events (creates GraphicsPath uptree)
		public void SetClickRegion(Point[] points)
		{
			// Polygon vertices in client coordinates, joined in array order.
			CreateClickRegion();

			//Add points to the GraphicsPath using AddPolygon method (points defining the region/polygon's boundaries)
			pathData.AddPolygon(points);

			pathData.CloseFigure();

			clickRegionEnabled = true;
		}


		protected virtual void OnPaint(object sender, PaintEventArgs e)
		{
			// The image is stretched to the full size, so it follows the control's aspect ratio.
			// It is not drawn in the designer.
			if(!DesignMode && this.Image != null)
				e.Graphics.DrawImage(this.Image, 0, 0, this.Size.Width, this.Size.Height);
            
			// The focus rectangle is inset 4 pixels on each side; a 100×30 button gets (4,4) at
			// 92×22. It is not drawn once a click region is set.
			if (this.Focused && !ClickRegionEnabled)
				ControlPaint.DrawFocusRectangle(e.Graphics,  new Rectangle(4,4, this.Size.Width-8, this.Size.Height-8));
		}


		/// <summary>
		/// With no button held, moving in or out of the region drives Over or Normal. With any
		/// button held, the press is re-applied. The calls go through the abstract handlers, so
		/// subclass overrides apply.
		/// </summary>
		protected virtual void OnMouseMove(object sender, MouseEventArgs e)
		{
			if(this.Enabled == true)
			{
				if(e.Button == MouseButtons.None)
				{
					if(IsPointInClickRegion(new Point(e.X, e.Y)))
					{
						OnMouseEnter(sender, e);	
					}
					else
					{
						OnMouseLeave(sender, e);
					}
				}
				else
				{
					OnMouseDown(sender, e);
				}
			}
		}


		//Utility function to process an incoming echo-state event
		protected void OnGraphicButtonStateEchoHandler(object sender, GraphicButtonStateEventArgs e)
		{
			EchoButtonState(e.ButtonState);
		}


		//Handles echoing the Enabled property between buttons subscribed as an echo target
		protected void OnGraphicButtonEnabledChangedEchoHandler(object sender, EventArgs e)
		{
			// The sender must be a GraphicButtonBase or the cast throws. The equality check ends
			// the ping-pong: setting Enabled raises EnabledChanged here, and the partner then
			// finds the values equal and stops.
			GraphicButtonBase button = (GraphicButtonBase)sender;
			if(this.Enabled != button.Enabled)
				this.Enabled = button.Enabled;
		}


		//Utility function to release the button of resources held
		protected override void Dispose(bool disposing)
		{
			// The button owns its state images and disposes them, including any image that is also
			// used elsewhere. The normal image has no flag, so it is tested for null.
			if (disposing == true)
			{
				//Dispose the main control Image objects when the control is destroyed
				if (normalImage != null)
					normalImage.Dispose();

				if (pressedImageSet == true)
					pressedImage.Dispose();

				if (disabledImageSet == true)
					disabledImage.Dispose();

				if (overImageSet == true)
					overImage.Dispose();

				//Destroy the graphics context used in region-click specification/IsVisible subroutine if it was enabled
				if (clickRegionEnabled == true)
					DestroyClickRegion();
			}

			//Call the base class's Dispose - must make this call
			base.Dispose(disposing);
		}


		/// <summary>
		/// Each call adds the handlers again. Calling it twice for the same pair delivers every
		/// echo twice until Disable is called twice.
		/// </summary>
		public static void EnableEchoButtonPair(GraphicButtonBase buttonA, GraphicButtonBase buttonB)
		{
        
			//Set buttonA to listen to state changes of buttonB & buttonB to listen to state changes of buttonA
			buttonA.GraphicButtonStateEcho += new GraphicButtonStateChangedHandler(buttonB.OnGraphicButtonStateEchoHandler);
			buttonB.GraphicButtonStateEcho += new GraphicButtonStateChangedHandler(buttonA.OnGraphicButtonStateEchoHandler);

			//Set buttonA to echo enabled changes in buttonB, and vice versa
			buttonA.EnabledChanged += new EventHandler(buttonB.OnGraphicButtonEnabledChangedEchoHandler);
			buttonB.EnabledChanged += new EventHandler(buttonA.OnGraphicButtonEnabledChangedEchoHandler);
		}


		/// <summary>
		/// Removal matches by target and method, so freshly built delegates still remove the ones
		/// added by EnableEchoButtonPair.
		/// </summary>
		public static void DisableEchoButtonPair(GraphicButtonBase buttonA, GraphicButtonBase buttonB)
		{
			//Set buttonA to stop listening to state changes of buttonB & buttonB to stop listening to state changes of buttonA
			buttonA.GraphicButtonStateEcho -= new GraphicButtonStateChangedHandler(buttonB.OnGraphicButtonStateEchoHandler);
			buttonB.GraphicButtonStateEcho -= new GraphicButtonStateChangedHandler(buttonA.OnGraphicButtonStateEchoHandler);

			//Set buttonA to stop echoing enabled changes in buttonB, and vice versa
			buttonA.EnabledChanged -= new EventHandler(buttonB.OnGraphicButtonEnabledChangedEchoHandler);
			buttonB.EnabledChanged -= new EventHandler(buttonA.OnGraphicButtonEnabledChangedEchoHandler);
		}



		//define and instance a delegate for mouse-leave events
		protected abstract void OnMouseLeave(object sender, EventArgs e);

		//define and instance a delegate for mouse-enter events
		protected abstract void OnMouseEnter(object sender, EventArgs e);

		//define and instance a delegate for mouse-down events
		protected abstract void OnMouseDown(object sender, MouseEventArgs e);

		//define and instance a delegate for mouse-up events
		protected abstract void OnMouseUp(object sender, MouseEventArgs e);

		//Handles 'enabled' change event
		protected abstract void OnEnabledChanged(object sender, EventArgs e);



		#endregion Methods


	}

}
