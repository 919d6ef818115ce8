using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;



namespace GraphicControls
{
	//This button class is designed to be bound to a multi-button panel in which switching functionality
	//within a button panel is desired that is done in a mutually exclusive fashion
	public class GraphicMultiButtonPanelButton : GraphicToggleButton
	{


		#region Constructors (1)

		/// <summary>
		/// Panel buttons listen to each other's Toggled events. When one becomes Active, every
		/// other Active one switches itself off, so at most one stays active.
		/// </summary>
		public GraphicMultiButtonPanelButton() : base()
		{
			//Set the button so that upon becoming 'unselected' notification is triggered to panel events
			//handlers (GraphicToggleButton::NotifyButtonToggled)
			notifyOnInactive = true;
		}



		#endregion Constructors



		#region Methods (4)

		//Handles a notification of an instance GraphicMultiButtonPanelButton to detect whether a new button in
		//the panel has been toggled to 'Selected' state. If the new browsing mode button has toggled to 'Selected'
		//status, unselect the other buttons in the panel by setting their active status to "false"

		protected void OnPanelButtonToggledHandler(object sender, EventArgs e)
		{
			//Instance a protoype button instance on a button instance for referencing
			GraphicToggleButton button = (GraphicToggleButton)sender;

			//Check that the button triggering the toggled event is the same button as the subscriber button
			//and check that the button in the panel being toggled is being 'activated' and set it accordingly
			if ((ReferenceEquals(this, button)==false) && (button.Active == true) && (Active == true))
			{
				//Unselect the old panel button
				Active = false;
			}

		}


		/// <summary>
		/// One-way: this button starts following the given button. For full exclusivity every
		/// button must add all the others. Adding itself is ignored; adding the same button twice
		/// subscribes twice.
		/// </summary>
		public void AddPanelButton(GraphicMultiButtonPanelButton button)
		{
			//Subscribe a multi-button panel instance to the menu item control events
			if (ReferenceEquals(this, button)==false)
				button.Toggled += new EventHandler(OnPanelButtonToggledHandler);
		}


		/// <summary>
		/// A null array throws at the foreach.
		/// </summary>
		public void AddPanelButtons(GraphicMultiButtonPanelButton[] buttons)
		{
			//Subscribe a multi-button panel instance to the menu item control events for all buttons in the panel
			foreach(GraphicMultiButtonPanelButton button in buttons)
			{
				AddPanelButton(button);
			}
		}


		public void RemovePanelButton(GraphicMultiButtonPanelButton button)
		{
			//Unsubscribe a multi-button panel instance to the menu item control events
			if (ReferenceEquals(this, button)==false)
				button.Toggled -= new EventHandler(OnPanelButtonToggledHandler);
		}


		public void RemovePanelButtons(GraphicMultiButtonPanelButton[] buttons)
		{
			//unsubscribe a multi-button panel instance to the menu item control events for all buttons in the panel
			foreach(GraphicMultiButtonPanelButton button in buttons)
			{
				RemovePanelButton(button);
			}
		}



		#endregion Methods


	}


}
