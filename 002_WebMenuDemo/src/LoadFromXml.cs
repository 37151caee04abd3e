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
	///		Summary description for LoadFromXml.
	/// </summary>
	public class LoadFromXml : System.Web.UI.Page
	{
		protected solroRio.WebMenu.WebMenu WebMenu1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set menu layout from XML file
			if (!IsPostBack)
			{
				// The layout is loaded only on the first request. On postbacks the menu keeps its
				// loaded items instead of being reloaded from the file.
				this.WebMenu1.LoadLayout("MenuLayout.xml");
			}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
