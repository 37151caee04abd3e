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
	///		Summary description for ItemFlow.
	/// </summary>
	public class ItemFlow : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RadioButtonList rblItemFlow;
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
			this.rblItemFlow.SelectedIndexChanged += new System.EventHandler(this.rblItemFlow_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Vertical flow needs a narrower control than horizontal flow. The widths are paired with
		/// the flow: 264 px across for horizontal, 150 px for a vertical column.
		/// </summary>
		private void rblItemFlow_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.rblItemFlow.SelectedValue == "Horizontal")
			{
				this.WebMenu1.SubMenuSettings.ItemFlow = Flow.Horizontal;
				this.WebMenu1.Width = Unit.Pixel(264);
			}
			else if (this.rblItemFlow.SelectedValue == "Vertical")
			{
				this.WebMenu1.SubMenuSettings.ItemFlow = Flow.Vertical;
				this.WebMenu1.Width = Unit.Pixel(150);
			}
		}
}
}
