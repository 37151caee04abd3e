namespace WebMenuDemo
{
	using Microsoft.VisualBasic;
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using solroRio.WebMenu;
	using MenuItem = solroRio.WebMenu.MenuItem;
	
	/// <summary>
	///		Summary description for ServerEvent.
	/// </summary>
	public class ServerEvent : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal literalSelectItem;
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

		private void WebMenu1_MenuItemClick(object sender, MenuItemClickEventArgs e)
		{
			this.literalSelectItem.Text = GetPath(e.MenuItem);
		}

		/// <summary>
		/// Collects the item and its ancestors from leaf to root, then emits them in reverse so the
		/// path reads root first. For example, File &gt; Open &gt; Recent. Only the last entry, at
		/// i == 0, has no separator. Item text is inserted into the HTML without encoding.
		/// </summary>
		private string GetPath(MenuItem menuItem)
		{
			ArrayList paths = new ArrayList();
			while (menuItem != null)
			{
				paths.Add(menuItem);
				menuItem = menuItem.ParentMenu;
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("<table style=\"width:100%;\"><tr><td style='font-size: 12px; font-family: Verdana, Arial, Helvetica, sans-serif;'>");
			for (int i = paths.Count-1;i>=0;i--)
			{
				sb.Append("<span style='color: #009933'><b>" + ((MenuItem)paths[i]).Text + ((i!=0)?"</b>&nbsp;>&nbsp;</span>":"</b></span>"));
			}
			sb.Append("</td></tr></table>");

			return sb.ToString();
		}
	}
}
