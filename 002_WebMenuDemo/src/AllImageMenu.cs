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
	///		Summary description for AllImageMenu.
	/// </summary>
	public class AllImageMenu : System.Web.UI.Page
	{
		protected solroRio.WebMenu.WebMenu WebMenu1;

		/// <summary>
		/// Preloading these background images lets the menu's hover and focus states show without a
		/// delay on first use. The paths are app-relative, so renaming or moving the image files
		/// means updating this list.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Preload all of the images that the menu uses
			this.WebMenu1.AddPreloadImage("~/images/TopGroupBg.gif", 
										  "~/images/TopItemBg.gif",
										  "~/images/TopItemFocusBg.gif",
										  "~/images/ItemBg.gif",
										  "~/images/ItemFocusBg.gif");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before the base OnInit so the Load handler is attached
			// before any page lifecycle event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
}

}
