/*
 * Builds a menu entirely in code on each load: a horizontal top row holding "Current Date" and
 * "Current Time", each with three indented child items. All six child captions come from one
 * DateTime snapshot, so the values shown belong to the same moment.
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
	///		Summary description for RunTimeCreate.
	/// </summary>
	public class RunTimeCreate : System.Web.UI.Page
	{
		protected solroRio.WebMenu.WebMenu WebMenu1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Reading DateTime.Now once keeps the fields consistent; reading it per field near
			// midnight could, for example, pair the old day with the new month.
			DateTime dtToday = DateTime.Now;
			// WebMenu properties
			this.WebMenu1.Height = Unit.Empty;
			this.WebMenu1.Width = Unit.Pixel(200);

			// Submenu properties
			SubMenuSettings subMenuSettings = this.WebMenu1.SubMenuSettings;
			// The root SubMenuSettings govern the top-level row, so the two top items sit side by
			// side within the 200 pixel width.
			subMenuSettings.ItemFlow = Flow.Horizontal;
			subMenuSettings.cssClass = "TopGroup";
			
			// MenuItem
			MenuItem mItemDate = new MenuItem();
			mItemDate.Text = "Current Date";
			this.WebMenu1.Items.Add(mItemDate);

			MenuItem mItemDay = new MenuItem();
			// Numbers are not zero-padded: on the 5th this shows "Day : 5", and a time of 09:05:07
			// later gives "Hour : 9", "Minute : 5", "Second : 7".
			mItemDay.Text = "Day : " + dtToday.Day.ToString();
			// The 25 pixel left padding indents each child caption under its parent.
			mItemDay.TextPadding.Left = Unit.Pixel(25);
			// Children are appended in order, giving Day, Month, Year beneath the date item.
			mItemDate.Items.Add(mItemDay);

			MenuItem mItemMonth = new MenuItem();
			mItemMonth.Text = "Month : " + dtToday.Month.ToString();
			mItemMonth.TextPadding.Left = Unit.Pixel(25);
			mItemDate.Items.Add(mItemMonth);

			MenuItem mItemYear = new MenuItem();
			mItemYear.Text = "Year : " + dtToday.Year.ToString();
			mItemYear.TextPadding.Left = Unit.Pixel(25);
			mItemDate.Items.Add(mItemYear);

			MenuItem mItemTime = new MenuItem();
			mItemTime.Text = "Current Time";
			this.WebMenu1.Items.Add(mItemTime);

			MenuItem mItemHour = new MenuItem();
			mItemHour.Text = "Hour : " + dtToday.Hour.ToString();
			mItemHour.TextPadding.Left = Unit.Pixel(25);
			mItemTime.Items.Add(mItemHour);

			MenuItem mItemMinute = new MenuItem();
			mItemMinute.Text = "Minute : " + dtToday.Minute.ToString();
			mItemMinute.TextPadding.Left = Unit.Pixel(25);
			mItemTime.Items.Add(mItemMinute);

			MenuItem mItemSecond = new MenuItem();
			mItemSecond.Text = "Second : " + dtToday.Second.ToString();
			mItemSecond.TextPadding.Left = Unit.Pixel(25);
			mItemTime.Items.Add(mItemSecond);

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
