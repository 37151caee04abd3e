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
	///		Summary description for Office2007.
	/// </summary>
	public class Office2007 : System.Web.UI.Page
	{
		protected solroRio.WebMenu.WebMenu WebMenu1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The same five background images as the all-image demo are preloaded, so the Office
			// 2007 look needs no fetch when an item first gets focus.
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
			// The handler must be wired before base.OnInit, or Page_Load would never run.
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
