/*
 * Changes the expand animation direction of the first top-level item's submenu when the radio list
 * selection changes. The handler compares the selected value with five fixed strings and sets the
 * matching AniDirection; the other top-level items keep their own direction.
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
	///		Summary description for ExpandDirection.
	/// </summary>
	public class ExpandDirection : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RadioButtonList rbExpandDirection;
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
			this.rbExpandDirection.SelectedIndexChanged += new System.EventHandler(this.rbExpandDirection_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void rbExpandDirection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// String comparison is exact and case-sensitive, so a list value such as "auto" or an
			// empty selection matches no branch and leaves the direction unchanged.
			if (this.rbExpandDirection.SelectedValue == "Auto")
			{
				// Items[0] requires the menu to have at least one top-level item; only that item's
				// submenu is affected.
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.Auto;
			}
			else if (this.rbExpandDirection.SelectedValue == "TopToBottom")
			{
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.TopToBottom;
			}
			else if (this.rbExpandDirection.SelectedValue == "BottomToTop")
			{
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.BottomToTop;
			}
			else if (this.rbExpandDirection.SelectedValue == "LeftToRight")
			{
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.LeftToRight;
			}
			else if (this.rbExpandDirection.SelectedValue == "RightToLeft")
			{
				this.WebMenu1.Items[0].SubMenuSettings.AnimationDirection = AniDirection.RightToLeft;
			}
		}
}
}
