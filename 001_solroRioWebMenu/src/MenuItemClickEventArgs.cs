using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace solroRio.WebMenu
{
	/// <summary>
	/// Provides data of MenuItem Click.
	/// </summary>
	public class MenuItemClickEventArgs : System.EventArgs
	{
		/// <summary>
		/// The item whose click raised the event; it is stored as passed, including null.
		/// </summary>
		private MenuItem _menuItem;
		/// <summary>
		/// Constructor 
		/// </summary>
		public MenuItemClickEventArgs(MenuItem menuItem)
		{
			_menuItem=menuItem; 
		}

		/// <summary>
		/// Gets MenuItem object on which click occurred.
		/// </summary>
		public MenuItem MenuItem
		{
			get
			{
				return _menuItem;
			}
		}
	}
}
