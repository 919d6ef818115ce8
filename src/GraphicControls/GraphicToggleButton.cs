using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;



namespace GraphicControls
{


	/// <summary>
	/// Toggles Active on mouse up inside the click region; Click is suppressed. A pressed image is
	/// mandatory. Several handlers throw ArgumentException when it is missing, after they have done
	/// their work.
	/// </summary>
	public class GraphicToggleButton : GraphicButton
	{


		#region Fields (1)

		/// <summary>
		/// Written directly by OnGraphicButtonToggleEchoHandler, bypassing the setter's events and
		/// image update.
		/// </summary>
		bool active;
		[
			Category("Action"),
			Description("Occurs when the control is toggled to/from \'Active\'")
		]
		public event EventHandler Toggled;
		[
			Category("Echo"),
			Description("Notifies subscribers that a GraphicToggleButton toggle state has been changed, typically another GraphicToggleButton")
		]
		public event EventHandler GraphicButtonToggleEcho;

		//Notify of toggled state 
		protected bool notifyOnInactive;

		#endregion Fields



		#region Constructors (1)


		public GraphicToggleButton() : base()
		{
			//Set default for the toggle state to false
			active = false;

			//Set the button to default to trigger a notification when becoming inactive, from
			//active toggle-state 
			notifyOnInactive = true;
		}



		#endregion Constructors



		#region Properties (2)


		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool Active
		{
			get { return (active); }
			// Events fire only when the button is enabled and the value really changes: Toggled
			// first, then the toggle echo. While disabled the value is stored silently and
			// OnEnabledChanged shows it later.
			set
			{
				//Remember the old toggle state (so that a toggled event called only when the toggle changes is sent)
				bool oldActive = active;

				//Set the toggle state
				active = value;

				//Check if the method caller has effectively set a new toggle state
				if ((Enabled == true) && (active != oldActive))
				{
					//NotifyOnInactive is not set or button is toggled being toggled to Active state
					//Notify toggle event subscribers of the incoming event
					if (((active == false) && (notifyOnInactive == true)) || (active == true))
					{
						// With notifyOnInactive false, going inactive skips Toggled but still
						// sends the toggle echo.
						NotifyButtonToggled();
					}

					//Notify the toggle-echo subscribers (typically other GraphicToggleButton controls) of the event
					NotifyButtonToggleEcho();
				}

				//Change the button image to the pressed image as specified in
				//the GraphicButton class to indicate the button being 'Active'
				if (Enabled == true && pressedImageSet == true)
				{
					// The image and buttonState change only after the events above. The partner
					// therefore receives the toggle echo before the state echo.
					if (active == true)
					{
						//Check the current button state to see if it is already pressed
						if (buttonState != eButtonState.Pressed)
						{
							//Do not fire any mouse events; just have the button 'click' down

							//Set the displaying image for the button to the image specified during 'mouse down'
							this.Image = pressedImage;

							//Update the button state in use
							buttonState = eButtonState.Pressed;

							//Notify all subscribers (typically other GraphicControls button(s) in
							//a button pair) that the button state has changed to be 'Pressed' to
							//facilitate echo state behavior for a mouse down event
							NotifyButtonStateEcho(this, eButtonState.Pressed);

							// ButtonItem is this button here, since no handler sender exists.
							Invalidate();
						}
					}
					else
					{
						//Check the currently set state, to see if the normal image is already set or not
						if (buttonState != eButtonState.Normal)
						{
							//Set the displaying image for the button to the image specified during 'mouse up'
							this.Image = normalImage;

							//Update the buttonStateValue that is triggered by 'mouse up'
							buttonState = eButtonState.Normal;

							//Notify all subscribers (typically other GraphicControls button(s) in
							//a button pair) that the button state has changed to be 'Normal' to
							//facilitate echo state behavior for a mouse down event
							NotifyButtonStateEcho(this, eButtonState.Normal);

							Invalidate();
						}
					}
				}

				//A pressed image is mandatory for toggle buttons
				if (pressedImageSet == false)
					throw new System.ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");
			}
		}


		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Image ActiveImage
		{
			// Same field as PressedImage. Neither setter on this class refreshes an image that is
			// already shown.
			get { return (pressedImage); }
			set
			{
				if (value == null)
					throw new System.ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "ActiveImage");

				//Set the flag to indicate that the control has the image - check this upon use of
				//setting the mouse
				pressedImageSet = true;

				pressedImage = value;
			}
		}


		[
			Category("Appearance"),
			Description("Image displayed when the user presses the button or it is toggled 'Active'"),
		]
		public new Image PressedImage
		{
			get { return (pressedImage); }
			// This hides the base property. Through a GraphicButtonBase reference, the base setter
			// runs and accepts null.
			set
			{
				if (value == null)
					throw new System.ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");

				//Set the flag to indicate that the control has the image - check this upon use of
				//setting the mouse
				pressedImageSet = true;

				pressedImage = value;
			}
		}



		#endregion Properties



		#region Methods (9)

		// Protected Methods 

		//Notify all subscribers of the button that it has been selected or not selected, if told to so
		protected void NotifyButtonToggleEcho()
		{
			if (GraphicButtonToggleEcho != null)
			{
				GraphicButtonToggleEcho(this, EventArgs.Empty);
			}
		}


		//Notify all subscribers of the button that it has been toggled from Active to InActive and vice versa
		protected void NotifyButtonToggled()
		{
			if (Toggled != null)
			{
				Toggled(this, EventArgs.Empty);
			}
		}


		/// <summary>
		/// Base OnClick is not called, so Click subscribers are never called for this button.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			//GraphicToggleButton::OnMouseUp procedure handles the causal toggling to/from Active state
		}


		//Utlitity function for using this class in button pairs to optimize mode
		//toggling
		protected void OnGraphicButtonToggleEchoHandler(object sender, EventArgs e)
		{
			//Instance a proxy GraphicToggleButton variable for referencing the control object being passed in
			GraphicToggleButton buttonItem = (GraphicToggleButton)sender;

			//Set the toggle state of the button instance (subscribed as a GraphicButtonToggleEcho echo on another button)
			//to be activate - no event fires on this, so need not worry about throwing event loops
			active = buttonItem.active;
		}


		/// <summary>
		/// While active, leaving keeps the pressed image. OnMouseMove calls this repeatedly outside
		/// the click region, so the active look must survive it.
		/// </summary>
		protected override void OnMouseLeave(object sender, EventArgs e)
		{
			//Button is enabled, so check to see if it's in the 'active' state
			if (Enabled == true)
			{
				//If the button is in a toggled 'Active' state then display it as pressed
				if (active == true)
				{
					//Check to see if the 'pressed'-state image is set on this button and display accordingly
					if (pressedImageSet == true)
					{
						if (buttonState != eButtonState.Pressed)
						{
							this.Image = pressedImage; //Set the image to the mouse-inside image
							buttonState = eButtonState.Pressed; //Note that the control is now 'pressed'

							//Notify all subscribers (typically other GraphicControls button(s) in
							//a button pair) that the button state has changed to be 'Pressed' to
							//facilitate echo state behavior for a mouse down event
							NotifyButtonStateEcho(sender, eButtonState.Pressed);

							//Invalidate the control to cause the redisplay of the image & unhighlight
							Invalidate();
						}
					}
				}
					//The button is not active, so revert to the normal image
				else
				{
					//Check if the state of the button is not in the unpressed (mouse-outside) state and change it if so
					if (buttonState != eButtonState.Normal)
					{
						this.Image = normalImage; //Reset the main image to the normal presentation
						buttonState = eButtonState.Normal; //Note that the control is in normal state

						//Set active cursor back to default
						Cursor = Cursors.Default;

						//Notify all subscribers (typically other GraphicControls button(s) in
						//a button pair) that the button state has changed to be 'Normal' to
						//facilitate echo state behavior for a mouse down event
						NotifyButtonStateEcho(sender, eButtonState.Normal);

						//Invalidate the control to cause the redisplay of the image & unhighlight
						Invalidate();
					}
				}
			}
				//Button is disabled, so change the button image if a disabled button is set
			else if (disabledImageSet)
			{
				//Check if the state of the button is not in the disabled (meo) state and change it if so
				if (buttonState != eButtonState.Disabled)
				{
					this.Image = disabledImage; //Set the image to the mouse-outside image
					buttonState = eButtonState.Disabled; //Note that the control is now 'disabled'

					//Invalidate the control to cause the redisplay of the image
					Invalidate();
				}
			}
				//Since a 'disabled'-state image is not set for this button, so revert to normal
			else
			{
				//Check if the state of the button is not in the unpressed (mouse-outside) state and change it if so
				if (buttonState != eButtonState.Normal)
				{
					this.Image = normalImage; //Reset the main image to the normal presentation
					buttonState = eButtonState.Normal; //Note that the control is in normal state

					//Set active cursor back to default
					Cursor = Cursors.Default;

					//Notify all subscribers (typically other GraphicControls button(s) in
					//a button pair) that the button state has changed to be 'Normal' to
					//facilitate echo state behavior for a mouse down event
					NotifyButtonStateEcho(sender, eButtonState.Normal);

					//Invalidate the control to cause the redisplay of the image & unhighlight
					Invalidate();
				}
			}

			// Runs after the state updates, so the display has already changed when this throws.
			if (pressedImageSet == false)
				throw new System.ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");

			//Set active cursor back to default
			Cursor = Cursors.Default;
		}


		/// <summary>
		/// While active, hover effects are skipped so the pressed image is not replaced by the over
		/// image.
		/// </summary>
		protected override void OnMouseEnter(object sender, EventArgs e)
		{
			//Call the base class handler to see see if caller is to be awarded the specified image (if 'pressedImageSet = true', 
			//and has set an overImage in the base class GraphicButton instance's 'OnMouseEnter' handler
			//Change the image of the window if requested and Set the cursor to symbol of hand, etc.
			if (Active != true)
				base.OnMouseEnter(sender, e);

			if (pressedImageSet == false)
				throw new System.ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");
		}


		/// <summary>
		/// While active, the base press handling is skipped. Dragging with a held button cannot
		/// re-press an active button, and the release then toggles it off.
		/// </summary>
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			//Call the base class handler to see see if caller is to be awarded the specified image (if 'pressedImageSet = true', 
			//and has set an overImage in the base class GraphicButton instance's 'OnMouseDown' handler
			if (Active != true)
				base.OnMouseDown(sender, e);

			// The state above is already applied when this throws.
			if (pressedImageSet == false)
				throw new System.ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");
		}


		/// <summary>
		/// The base OnMouseUp is not called. The Active setter sends its own state echo when the
		/// image changes.
		/// </summary>
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			//Button is enabled and click occurred within the custom/system click region
			if (Enabled == true && IsPointInClickRegion(new Point(e.X, e.Y)) == true)
			{
				//Button has just been upclicked an is toggled being toggled in that it is entering/exiting
				//shared 'Selected' state
				Active = !Active;
			}
		}


		//Handle the changing of the 'enabled' property of the button
		protected override void OnEnabledChanged(object sender, EventArgs e)
		{
			//Button is now disabled, so change image to the disabled version
			if (!base.Enabled && disabledImageSet)
			{
				//Check if the state of the button is not in the disabled (meo) state and change it if so
				if (buttonState != eButtonState.Disabled)
				{
					this.Image = disabledImage; //Set the image to the mouse-outside image
					buttonState = eButtonState.Disabled; //Note that the control is now 'disabled'

					//Invalidate the control to cause the redisplay of the image
					Invalidate();
				}
			}
				//Since a 'disabled'-state image is not set for this button, so revert to normal but also check the
				//'Active' toggle-state of the button state.  If the toggle is on, then set the image back to an on
				//state
			else
			{
				// Re-enabling, or disabling without a disabled image, restores the pressed image
				// while active, so the toggle look survives a disable. No toggle events are raised
				// here.
				if (active == true)
				{
					if (pressedImageSet == true && buttonState != eButtonState.Pressed)
					{
						this.Image = pressedImage; //Set the image to the mouse-inside image
						buttonState = eButtonState.Pressed; //Note that the control is now 'pressed'

						//Invalidate the control to cause the redisplay of the image & unhighlight
						Invalidate();
					}
				}
				else
				{
					//Check if the state of the button is not in the unpressed (mouse-outside) state and change it if so
					if (buttonState != eButtonState.Normal)
					{
						//Replace the enabled state (systemset at the time a button instance is created to buttonImage) to 'buttonImageOff'
						this.Image = normalImage;
						buttonState = eButtonState.Normal;

						//Invalidate the control to reset the system image of the control
						Invalidate();
					}
				}
			}
		}


		/// <summary>
		/// Hides the base static for toggle buttons and also links the toggle echo. The base
		/// version called on toggle buttons would leave Active unshared.
		/// </summary>
		public static void EnableEchoButtonPair(GraphicToggleButton buttonA, GraphicToggleButton buttonB)
		{
			//Set buttonA to listen to state changes of buttonB & buttonB to listen to state changes of buttonA
			buttonA.GraphicButtonStateEcho += new GraphicButtonStateChangedHandler(buttonB.OnGraphicButtonStateEchoHandler);
			buttonB.GraphicButtonStateEcho += new GraphicButtonStateChangedHandler(buttonA.OnGraphicButtonStateEchoHandler);

			//Set buttonA to echo enabled changes in buttonB, and vice versa
			buttonA.EnabledChanged += new EventHandler(buttonB.OnGraphicButtonEnabledChangedEchoHandler);
			buttonB.EnabledChanged += new EventHandler(buttonA.OnGraphicButtonEnabledChangedEchoHandler);

			//Set buttonA to echo toggle changes in buttonB, and vice versa
			buttonA.GraphicButtonToggleEcho += new EventHandler(buttonB.OnGraphicButtonToggleEchoHandler);
			buttonB.GraphicButtonToggleEcho += new EventHandler(buttonA.OnGraphicButtonToggleEchoHandler);
		}


		/// <summary>
		/// Must mirror EnableEchoButtonPair for the same pair, or the toggle echo handlers stay
		/// attached.
		/// </summary>
		public static void DisableEchoButtonPair(GraphicToggleButton buttonA, GraphicToggleButton buttonB)
		{
			//Set buttonA to stop listening to state changes of buttonB & buttonB to stop listening 
			//to state changes of buttonA
			buttonA.GraphicButtonStateEcho -= new GraphicButtonStateChangedHandler(buttonB.OnGraphicButtonStateEchoHandler);
			buttonB.GraphicButtonStateEcho -= new GraphicButtonStateChangedHandler(buttonA.OnGraphicButtonStateEchoHandler);

			//Set buttonA to stop echoing enabled changes in buttonB, and vice versa
			buttonA.EnabledChanged -= new EventHandler(buttonB.OnGraphicButtonEnabledChangedEchoHandler);
			buttonB.EnabledChanged -= new EventHandler(buttonA.OnGraphicButtonEnabledChangedEchoHandler);

			//Set buttonA to stop echoing toggle changes in buttonB, and vice versa
			buttonA.GraphicButtonToggleEcho -= new EventHandler(buttonB.OnGraphicButtonToggleEchoHandler);
			buttonB.GraphicButtonToggleEcho -= new EventHandler(buttonA.OnGraphicButtonToggleEchoHandler);

		}



		#endregion Methods


	}


}
