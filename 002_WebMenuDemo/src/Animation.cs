/*
 * Sets the submenu animation duration, time scale and type on the whole menu when the Apply button
 * is clicked. cbApply_Click reads the three values from the form controls and writes them to the
 * menu's own SubMenuSettings. SetSubMenuAnimation then walks every item depth-first and writes the
 * same values to each item's SubMenuSettings, so no submenu keeps its old animation.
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
	using MenuItem = solroRio.WebMenu.MenuItem;
	
	/// <summary>
	///		Summary description for Animation.
	/// </summary>
	public class Animation : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox tbxAniDuration;
		protected System.Web.UI.WebControls.Button cbApply;
		protected System.Web.UI.WebControls.DropDownList ddlAniType;
		protected System.Web.UI.WebControls.DropDownList ddlAniTimeScale;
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
			this.cbApply.Click += new System.EventHandler(this.cbApply_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cbApply_Click(object sender, System.EventArgs e)
		{
			// Nothing changes unless validation passed; Convert.ToInt32 below throws
			// FormatException on an empty or non-numeric duration.
			if (this.Page.IsValid)
			{
				int aniDuration = System.Convert.ToInt32(this.tbxAniDuration.Text);
				// Enum.Parse matches the dropdown's display text, not its value, against the enum
				// member names case-sensitively; text that matches no member throws
				// ArgumentException.
				AniTimeScale aniTimeScale = (AniTimeScale)Enum.Parse(typeof(AniTimeScale),this.ddlAniTimeScale.SelectedItem.Text);
				AniType aniType = (AniType)Enum.Parse(typeof(AniType),this.ddlAniType.SelectedItem.Text);
			
				SubMenuSettings subMenuSettings = this.WebMenu1.SubMenuSettings;
				subMenuSettings.AnimationDuration  = aniDuration;
				subMenuSettings.AnimationTimeScale = aniTimeScale;
				subMenuSettings.AnimationType      = aniType;

				SetSubMenuAnimation(this.WebMenu1.Items,aniDuration,aniTimeScale,aniType);
			}
		}

		/// <summary>
		/// Recursion ends at leaf items, whose empty Items collection skips the loop. For example,
		/// 2 top items with 3 children each give 8 item updates, plus the root update done by the
		/// caller.
		/// </summary>
		private void SetSubMenuAnimation(MenuItems mItems, int aniDuration, AniTimeScale aniTimeScale, AniType aniType)
		{
			int menuItemsCount = mItems.Count;
			for (int i= 0;i<menuItemsCount;i++)
			{
				MenuItem mItem = mItems[i];
				SubMenuSettings subMenuSettings = mItems[i].SubMenuSettings;
				subMenuSettings.AnimationDuration  = aniDuration;
				subMenuSettings.AnimationTimeScale = aniTimeScale;
				subMenuSettings.AnimationType      = aniType;
				SetSubMenuAnimation(mItem.Items,aniDuration,aniTimeScale,aniType);
			}
		}
	}
}
