namespace WebMenuDemo
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using solroRio.WebMenu;
	using MenuItem = solroRio.WebMenu.MenuItem;
	
	/// <summary>
	///		Summary description for AddRemoveDisable.
	/// </summary>
	public class AddRemoveDisable : System.Web.UI.Page
	{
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
			this.WebMenu1.MenuItemClick += new MenuItemClickHandler(this.WebMenu1_MenuItemClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Top-level items have no ParentMenu, so clicks on them do nothing. The action is chosen
		/// by the parent's text, so the labels in the menu markup must match these cases exactly.
		/// </summary>
		private void WebMenu1_MenuItemClick(object sender, MenuItemClickEventArgs e)
		{
			if (e.MenuItem.ParentMenu != null)
			{
				switch (e.MenuItem.ParentMenu.Text)
				{
				case "Add Item":
					MenuItem mItem = new MenuItem();
					mItem.Text = "New " + e.MenuItem.Text;
					mItem.TextPadding.Left = Unit.Pixel(20);
					// The new item is added to the same submenu as the clicked item, so "X" gains
					// a sibling "New X".
					e.MenuItem.ParentMenu.Items.Add(mItem);
					break;
				case "Remove Item":
					// The clicked item removes itself from its parent's collection.
					e.MenuItem.ParentMenu.Items.Remove(e.MenuItem);
					break;
				case "Disable Item":
					e.MenuItem.Enabled = false;
					break;
				default:
					break;
				}
			}
		}
	}
}
