using System;
using System.Drawing;
using System.Windows.Forms;



namespace GraphicControls
{

	/// <summary>
	/// Event data for GraphicButtonStateEcho. The event's sender is the button that raised it.
	/// ButtonItem is the sender that was passed into that button's handler, which is the button
	/// itself for the wired mouse events and for Active changes.
	/// </summary>
	public class GraphicButtonStateEventArgs : EventArgs
	{
		#region Fields (3)

		private object buttonItem;
		private eButtonState buttonState;
		private EventArgs triggerEventArgs;

		#endregion Fields



		#region Constructors (1)


		public GraphicButtonStateEventArgs(object buttonItem, eButtonState buttonState, EventArgs args) : base()
		{
			this.buttonItem = buttonItem;
			this.triggerEventArgs = args;
			this.buttonState = buttonState;
		}



		#endregion Constructors



		#region Properties (3)


		public eButtonState ButtonState
		{
			get { return buttonState; }
		}


		public object ButtonItem
		{
			get { return buttonItem; }
		}


		/// <summary>
		/// Typed as object even though the field is EventArgs. NotifyButtonStateEcho always passes
		/// EventArgs.Empty here.
		/// </summary>
		public object TriggerEventArgs
		{
			get { return triggerEventArgs; }
		}

		#endregion Properties
	}

	/// <summary>
	/// Image button whose state goes Normal, Over on enter, Pressed on down, and Normal on up or
	/// leave. Each change is echoed to paired buttons. Over and Pressed are shown only when their
	/// images are set; otherwise the button stays on the normal image.
	/// </summary>
	public class GraphicButton : GraphicButtonBase
	{


		#region Constructors (1)

		public GraphicButton() : base()
		{
		}



		#endregion Constructors



		#region Methods (6)


		// Protected Methods 

		//Override click event to refuse events occurring in a safe-space around
		protected override void OnClick(EventArgs e)
		{
			// EventArgs carries no point, so the cursor position is read when the click is raised.
			// With no click region, IsPointInClickRegion returns true and every click passes.
			if (ClickRegionEnabled == true && IsPointInClickRegion(this.PointToClient(Cursor.Position)) == false)
				return;

			//Give all the events handled a chance to do their job 
			base.OnClick(e);
		}


		/// <summary>
		/// OnMouseMove also calls this on every move outside the click region while no button is
		/// held. The state check stops the image being reset each time. The partner's
		/// EchoButtonState raises no echo of its own, so repeated Normal echoes do not bounce back.
		/// </summary>
		protected override void OnMouseLeave(object sender, EventArgs e)
		{
			//Button is enabled, so change the button to the unselected state if needbe
			if (this.Enabled == true)
			{
				//Check if the state of the button is not in the unpressed (mouse-outside) state and change it if so
				if (buttonState != eButtonState.Normal)
				{
					this.Image = normalImage; //Reset the main image to the normal presentation
					buttonState = eButtonState.Normal; //Note that the control is in normal state

					//Set active cursor back to default
					Cursor = Cursors.Default;

					//Invalidate the control to cause the redisplay of the image & unhighlight
					Invalidate();
				}

				//Notify all subscribers (typically other GraphicControls button(s) in
				//a button pair) that the button state has changed to be 'Normal' to
				//facilitate echo state behavior for a mouse down event
				NotifyButtonStateEcho(sender, eButtonState.Normal);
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
					//Replace the enabled state (systemset at the time a button instance is created to buttonImage) to 'buttonImageOff'
					this.Image = normalImage;
					buttonState = eButtonState.Normal;

					//Set active cursor back to default
					this.Cursor = Cursors.Default;

					//Invalidate the control to reset the system image of the control
					Invalidate();

					//Notify all subscribers (typically other GraphicControls button(s) in
					//a button pair) that the button state has changed to be 'Normal' to
					//facilitate echo state behavior for a mouse down event
					NotifyButtonStateEcho(sender, eButtonState.Normal);
				}
			}
		}


		/// <summary>
		/// OnMouseMove calls this on every move while any mouse button is held, so dragging back
		/// into the region presses again. Without a pressed image nothing changes and no echo is
		/// sent.
		/// </summary>
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			//Button is enabled, so change the button to the selected state
			if (this.Enabled == true && pressedImageSet == true)
			{
				//Evaluate the point where the mouse click has occured to see if it is in the selectable region
				if (IsPointInClickRegion(new Point(e.X, e.Y)) == false)
				{
					//The point is outside the selectable region so just set the cursor back to the default
					Cursor = Cursors.Default;
				}
					//The point is within the custom selectable region, so 'draw' the button in 'selected' state
				else
				{
					//Check if the state of the button is not in the pressed (mouse-inside) state and change it if so
					if (buttonState != eButtonState.Pressed)
					{
						this.Image = pressedImage; //Set the image to the mouse-inside image
						buttonState = eButtonState.Pressed; //Note that the control is now 'pressed'

						//Invalidate the control to cause the redisplay of the image
						Invalidate();
					}

					//Notify all subscribers (typically other GraphicControls button(s) in
					//a button pair) that the button state has changed to be 'Pressed' to
					//facilitate echo state behavior for a mouse up event
					NotifyButtonStateEcho(sender, eButtonState.Pressed);
				}
			}

			// This is a separate test, not an else. A disabled button always gets the default
			// cursor, whether or not a pressed image is set.
			if (this.Enabled == false)
			{
				//Set back to normal (such as a potential mouse-over image hmm)
				Cursor = Cursors.Default;
			}
		}


		/// <summary>
		/// The Normal echo is sent outside the Enabled check, so a disabled button still tells its
		/// partner to return to Normal. The partner applies it only if it is enabled itself.
		/// </summary>
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			//Button is enabled, so change the button to the unselected state if needbe
			if (this.Enabled == true)
			{
				//Check if the state of the button is not in the unpressed (mouse-outside) state and change it if so
				if (buttonState != eButtonState.Normal)
				{
					//Set the image to the un-pressed state (this works for normal or mouseover images)
					this.Image = normalImage;
					buttonState = eButtonState.Normal;

					//Invalidate the control to cause the redisplay of the image
					Invalidate();
				}
			}

			//Notify all subscribers (typically other GraphicControls button(s) in
			//a button pair) that the button state has changed to be 'Normal' to
			//facilitate echo state behavior for a mouse down event
			NotifyButtonStateEcho(sender, eButtonState.Normal);
		}


		/// <summary>
		/// Also reached from OnMouseMove, so moving from outside into a non-rectangular region
		/// inside the bounds switches to Over. Without an over image, the cursor and state are left
		/// alone and no echo is sent.
		/// </summary>
		protected override void OnMouseEnter(object sender, EventArgs e)
		{
			//Button is enabled, so change the button to the HIGHLIGHTED state
			if (this.Enabled == true && overImageSet == true)
			{
				//Evalute if the point where the mouse is currently located is within the custom circular region
				//for this user-selectable item
				if (IsPointInClickRegion(this.PointToClient(Cursor.Position)) == true)
				{
					//Check if the state of the button is not in the Highlighted (mouse inside) state and change it if so
					if (buttonState != eButtonState.Over)
					{
						this.Image = overImage; //Set the image to the mouse-inside image
						buttonState = eButtonState.Over; //Note that the control is now 'highlighted'

						//Invalidate the control to cause the redisplay of the image & highlight
						Invalidate();
					}
					//Change the cursor to display the target hand graphic
					Cursor = Cursors.Hand;

					//Notify all subscribers (typically other GraphicControls button(s) in
					//a button pair) that the button state has changed to be 'highlighted' to
					//facilitate echo state behavior for a mouse down event
					NotifyButtonStateEcho(sender, eButtonState.Over);
				}
					//The point where the mouse currently is located is just outside the selectable region so 
					//just set the cursor back to the default
				else
				{
					Cursor = Cursors.Default;
				}
			}

			if (this.Enabled == false)
			{
				//Set cursor back to normal
				Cursor = Cursors.Default;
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
				//Since a 'disabled'-state image is not set for this button, so revert to normal
			else
			{
				//Check if the state of the button is not in the unpressed (mouse-outside) state and change it if so
				if (buttonState != eButtonState.Normal)
				{
					//Replace the enabled state (systemset at the time a button instance is created to buttonImage) to 'buttonImageOff'
					this.Image = normalImage;
					// Re-enabling, or disabling without a disabled image, always lands here as
					// Normal, even with the pointer over the button. Over returns only on the next
					// enter or move.
					buttonState = eButtonState.Normal;

					//Invalidate the control to reset the system image of the control
					Invalidate();
				}
			}
		}



		#endregion Methods
	}

}
