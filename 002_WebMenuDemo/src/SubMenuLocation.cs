/*
 * Moves the first top-level item's submenu to the location chosen in a radio list. For each choice
 * the handler sets both the Location and a matching AnimationDirection, so the submenu unrolls
 * away from its parent: Right with LeftToRight, Left with RightToLeft, Up with BottomToTop, Down
 * with TopToBottom, and Auto with Auto.
 */
namespace WebMenuDemo
{
	using Microsoft.VisualBasic;
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using solroRio.WebMenu;
	
	/// <summary>
	///		Summary description for SubMenuLocation.
	/// </summary>
	public class SubMenuLocation : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RadioButtonList rbLocation;
		protected solroRio.WebMenu.WebMenu WebMenu1;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.rbLocation.SelectedIndexChanged += new System.EventHandler(this.rbLocation_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void rbLocation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Values are compared exactly and case-sensitively; a value that matches none of the
			// five branches leaves both Location and direction unchanged.
			if (this.rbLocation.SelectedValue == "Auto")
			{
				// Items[0] must exist; only the first top-level item's submenu changes.
				this.WebMenu1.Items[0].SubMenuSettings.Location = Location.Auto;
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.Auto;
			}
			else if (this.rbLocation.SelectedValue == "Right")
			{
				this.WebMenu1.Items[0].SubMenuSettings.Location = Location.Right;
				// Pairing the direction with the location keeps the animation growing outward; for
				// example, a submenu placed to the right opens from its left edge.
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.LeftToRight;
			}
			else if (this.rbLocation.SelectedValue == "Left")
			{
				this.WebMenu1.Items[0].SubMenuSettings.Location = Location.Left;
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.RightToLeft;
			}
			else if (this.rbLocation.SelectedValue == "Up")
			{
				this.WebMenu1.Items[0].SubMenuSettings.Location = Location.Up;
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.BottomToTop;
			}
			else if (this.rbLocation.SelectedValue == "Down")
			{
				this.WebMenu1.Items[0].SubMenuSettings.Location = Location.Down;
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.TopToBottom;
			}
		}
	}
}
