/*
 * Renders a hierarchical menu server control as nested HTML tables with matching client script
 * calls, and reads the client-side menu state back on postback. OnInit detects the browser and
 * sets the client id and resource folder. OnPreRender registers the shared embedded script and a
 * stylesheet loader. Render walks the item tree through RenderMenu and writeContentForSubMenu,
 * filling an HTML builder and a script builder in step with wmAddMenu, wmAddPanel and wmAddItem
 * calls. On postback LoadPostData parses the hidden _Data field to restore item flags and resolves
 * the clicked item from __EVENTARGUMENT, so RaisePostBackEvent can raise MenuItemClick; properties
 * and items persist through view state.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using solroRio.WebMenu;
using solroRio.WebMenu.Design;

namespace solroRio.WebMenu
{
	/// <summary>
	/// Create hierarchic navigation menu
	/// </summary> 
	[Designer(typeof(MenuDesigner))]
	[ToolboxData("<{0}:WebMenu runat=server></{0}:WebMenu>")]
	[PersistChildren(false), ParseChildren(true)]
	public class WebMenu : MenuBase, IPostBackEventHandler, IPostBackDataHandler
	{
		/// <summary>
		/// CSS position values; writeContentForSubMenu uses absolute for context menus and for
		/// every nested submenu panel, and relative for an inline root.
		/// </summary>
		private const string absolute = "absolute";
		private const string relative = "relative";
		/// <summary>
		/// Default class names, already quoted and encoded by scriptStr, so toItemStyle can compare
		/// an item's encoded styles against them directly and send null when an item uses only the
		/// defaults.
		/// </summary>
		private static string ItemStyle = scriptStr("Item");
		private static string ItemStyleFocus = scriptStr("ItemFocus");
		private static string ItemStyleClick = scriptStr("ItemClick");
		private static string SelectedItemStyle = scriptStr("SelectedItem");
		private static string SelectedItemStyleFocus = scriptStr("SelectedItemFocus");
		private static string SelectedItemStyleClick = scriptStr("SelectedItemClick");
		private static string DisabledItemStyle = scriptStr("ItemDisabled");
		/// <summary>
		/// Equals the text scriptStr gives for both null and an empty string ('' in quotes), so one
		/// comparison against it treats either as unset.
		/// </summary>
		private static string empty = scriptStr("");

		/// <summary>
		/// Set in the constructor; none of the shown members read it.
		/// </summary>
		private string folderPathDefault;
		/// <summary>
		/// Client-side id of the menu: ClientID at run time, falling back to ID. It prefixes the
		/// hidden input, the preload div, every panel and item id, and it is matched against
		/// __EVENTTARGET.
		/// </summary>
		private string menuId;
		/// <summary>
		/// Resolved client folder URL that replaces a leading "~/" in image and stylesheet paths;
		/// built once in OnInit from the application path and ClientFolderPath.
		/// </summary>
		private string clientPath;
		/// <summary>
		/// Filled by ensureMenuIdentity during OnInit; rendering reads IsIE and IsOpera from it, so
		/// it must exist before Render runs.
		/// </summary>
		private BrowserInfo browserInfo;
		/// <summary>
		/// Backing delegate for the MenuItemClick event; null while no handler is attached.
		/// </summary>
		private MenuItemClickHandler menuItemClicked;
		/// <summary>
		/// Item clicked in the current postback, set in LoadPostData and read by
		/// RaisePostBackEvent; being a plain field, it does not outlive the request.
		/// </summary>
		private MenuItem miSelected;
		/// <summary>
		/// Created lazily by preloadImages; not kept in view state, so images added here last only
		/// for the current request.
		/// </summary>
		private StringCollection preloadImages_;

		/// <summary>
		/// Which icon columns a panel's items get; iconConfigHelper picks one value per panel from
		/// the widest icons found.
		/// </summary>
		private enum iconConfig {
			None = 0,		// ● Item
			LeftIcon = 1,	// ● ■ Item
			RightIcon = 2,	// ● Item ■
			BothIcon = 3,	// ● ■ Item ■
		}

		/// <summary>
		/// Measures one panel's items to find the widest and tallest left and right icon areas and
		/// derives the panel's iconConfig from them. A new instance is made per panel, and
		/// AssignData must run before config or the max properties are read.
		/// </summary>
		private class iconConfigHelper
		{
			/// <summary>
			/// Start as Unit.Empty, whose Value is 0, so any positive icon size replaces them.
			/// </summary>
			private Unit maxLeftIconWidth = Unit.Empty, maxLeftIconHeight = Unit.Empty;
			private Unit maxRightIconWidth = Unit.Empty, maxRightIconHeight = Unit.Empty;
			private iconConfig _config;
			/// <summary>
			/// Starts from the zeroed state, so config is None until AssignData runs.
			/// </summary>
			internal iconConfigHelper()
			{
				init();
			}
			/// <summary>
			/// The setter never stores a smaller value: it keeps the larger of the current and the
			/// assigned width, so assigning 16 then 12 leaves 16.
			/// </summary>
			internal Unit maxLeftIconAreaWidth
			{
				get { return maxLeftIconWidth; }
				set { maxLeftIconWidth = maxUnit(maxLeftIconWidth, value); }
			}
			internal Unit maxLeftIconAreaHeight
			{
				get { return maxLeftIconHeight; }
				set { maxLeftIconHeight = maxUnit(maxLeftIconHeight, value); }
			}
			internal Unit maxRightIconAreaWidth
			{
				get { return maxRightIconWidth; }
				set { maxRightIconWidth = maxUnit(maxRightIconWidth, value); }
			}
			internal Unit maxRightIconAreaHeight
			{
				get { return maxRightIconHeight; }
				set { maxRightIconHeight = maxUnit(maxRightIconHeight, value); }
			}
			/// <summary>
			/// Read-only; set only by judgeConfig at the end of AssignData.
			/// </summary>
			internal iconConfig config
			{
				get { return _config; }
			}
			/// <summary>
			/// Compares only the numeric Value and ignores the unit type, so 10px and 12em compare
			/// as 10 and 12.
			/// </summary>
			private Unit maxUnit(Unit aValue, Unit value)
			{
				if (value.Value > aValue.Value)
					return value;
				return aValue;
			}
			/// <summary>
			/// Clears all maxima and the config so the helper can measure another panel.
			/// </summary>
			internal void init()
			{
				maxLeftIconWidth = Unit.Empty;
				maxLeftIconHeight = Unit.Empty;
				maxRightIconWidth = Unit.Empty;
				maxRightIconHeight = Unit.Empty;
				_config = iconConfig.None;
			}
			/// <summary>
			/// Folds every immediate item's left and right icon sizes into the running maxima
			/// through the max-keeping setters; child items of those items are not visited.
			/// </summary>
			internal void AssignData(MenuBase menu)
			{
				// A toggle column shares the left icon area, so when a toggle type is set its size
				// is folded into the left maxima too.
				ToggleSetting toggleSetting = menu.SubMenuSettings.ToggleSetting;
				MenuItems items = menu.Items;
				MenuItem item;
				int cnt = items.Count;
				for (int i=0; i<cnt; i++) {
					item = items[i];
					// Each assignment goes through the setter, which keeps the larger value, so
					// after the loop these hold the largest size among all items.
					maxLeftIconAreaWidth = item.LeftIconInfo.Width;
					maxLeftIconAreaHeight = item.LeftIconInfo.Height;
					maxRightIconAreaWidth = item.RightIconInfo.Width;
					maxRightIconAreaHeight = item.RightIconInfo.Height;
				}
				// With a toggle, the left area gets at least the toggle width, so config becomes
				// LeftIcon or BothIcon even when no item has a left icon.
				if (toggleSetting.ToggleType != ToggleType.None) {
					maxLeftIconAreaWidth = toggleSetting.Width;
					maxLeftIconAreaHeight = toggleSetting.Height;
				}
				// Only after all sizes are folded in can the config be decided.
				judgeConfig();
			}
			/// <summary>
			/// Decides the layout from widths only; heights are collected but play no part here.
			/// </summary>
			private void judgeConfig()
			{
				// Example: left width 16 and right width 0 gives LeftIcon; both 0 gives None.
				if (maxLeftIconWidth.Value > 0 && maxRightIconWidth.Value > 0) 
					_config = iconConfig.BothIcon;
				else if (maxLeftIconWidth.Value > 0) 
					_config = iconConfig.LeftIcon;
				else if (maxRightIconWidth.Value > 0) 
					_config = iconConfig.RightIcon;
				else 
					_config = iconConfig.None;
			}
		}

		/// <summary>
		/// .ctor
		/// </summary>
		public WebMenu()
		{
			// Menus start 150px wide and 50px high, matching the DefaultValue attributes on Width
			// and Height.
			folderPathDefault = ">";
			// Root panel settings are created on the control's own ViewState, so they are saved
			// and restored together with the control's other properties.
			subMenuSettings = new RootMenuSettings("wm1", this.ViewState);
			this.Height = Unit.Pixel(50);
			this.Width = Unit.Pixel(150);
			// miSelected is reset at each postback
			miSelected = null;
		}

		/// <summary>
		/// Get or set height of menu.
		/// </summary> 
		[DefaultValue(typeof(Unit), "50px")]
		public override Unit Height
		{
			get {
				return base.Height;
			}
			set {
				base.Height = value;
			}
		}

		/// <summary>
		/// Get or set width of menu.
		/// </summary> 
		[DefaultValue(typeof(Unit), "150px")]
		public override Unit Width
		{
			get {
				return base.Width;
			}
			set {
				base.Width = value;
			}
		}

		/// <summary>
		/// Get or set a path of Style Sheet used.
		/// </summary> 
		[Category("Appearance"), MenuProperty(true), DefaultValue(""),
		Description("Gets or sets a value that specifies path of client folder.")]
		public string ClientFolderPath
		{
			get { 
				// Reads back an empty string when unset; combinePath turns that into "/" in
				// OnInit.
				return (string)ViewState_FindStr("ClientFolderPath");
			}
			set { 
				ViewState["ClientFolderPath"] = value;
			}
		}

		/// <summary>
		/// Get or set a value that specifies path of Style Sheet used.
		/// </summary> 
		[Category("Appearance"), MenuProperty(true), DefaultValue("WebMenu.css"),
		Description("Gets or sets a value that specifies path of Style Sheet used.")]
		public string StyleSheetPath
		{
			get { 
				// Falls back to WebMenu.css when nothing was set; a value starting with "~/" is
				// later resolved against clientPath by GetStyleSheetUrl.
				return (string)ViewState_FindStr("StyleSheetPath", "WebMenu.css");
			}
			set { 
				ViewState["StyleSheetPath"] = value;
			}
		}

		/// <summary>
		/// Get or set a value indicating the timeout after which MenuItem starts to close.
		/// </summary> 
		[Category("Behavior"), MenuProperty(true), DefaultValue(100),
		Description("Gets or sets a value indicating the timeout after which MenuItem starts to close.")]
		public int CloseDelay
		{
			// Value is written into the wmAddMenu call as the close delay; default 100.
			get {
				Object o = ViewState["CloseDelay"];
				if (o == null)
					return 100;
				return (int)o;
			}
			set {
				ViewState["CloseDelay"] = value;
			}
		}

		/// <summary>
		/// Get or set a value that specifies scroll increment when user scrolls the menu.
		/// </summary> 
		[MenuProperty(true), Category("Behavior"), DefaultValue(1),
		Description("Gets or sets a value that specifies scroll increment when user scrolls the menu.")]
		public int ScrollStep
		{
			get {
				Object o = ViewState["ScrollStep"];
				if (o == null)
					return 1;
				return (int)o;
			}
			set {
				// Clamps into 1..4 before storing, so 0 becomes 1 and 9 becomes 4; the getter
				// returns 1 when nothing was stored.
				if (value < 1)
					value = 1;
				else if (value > 4)
					value = 4;
				// Only clamped values reach view state, so the getter needs no range check.
				ViewState["ScrollStep"] = value;
			}
		}

		/// <summary>
		/// Get or set a value that indicates whether to render menu RightToLeft.
		/// </summary> 
		[MenuProperty(true), DefaultValue(false), Category("Behavior"),
		NotifyParentProperty(true),
		Description("Gets or sets a value that indicates whether to render menu RightToLeft.")]
		public bool RightToLeft
		{
			get { 
				// Stored under the key RTL; the value feeds the wmAddMenu call and adds dir="rtl"
				// to each panel's inner div.
				Object o = ViewState["RTL"];
				if (o == null)
					return false;
				return Convert.ToBoolean(o);
			}
			set {
				ViewState["RTL"] = value;
			}
		}

		/// <summary>
		/// Get or set a value that indicates whether to enable auto postback.
		/// If the AutoPostBack property is true, page will be submitted to the server when an menu item is clicked.
		/// In this case, use MenuItemClick event to handle it when user selects it.
		/// When the AutoPostBack property is false, the server will not be notified without doing any actions.
		/// </summary> 
		[MenuProperty(true), DefaultValue(false), Category("Behavior"),
		NotifyParentProperty(true),
		Description("Gets or sets a value that indicates whether to enable auto postback.")]
		public bool AutoPostBack
		{
			get { 
				Object o = ViewState["AutoPostBack"];
				if (o == null)
					return false;
				return Convert.ToBoolean(o);
			}
			set {
				ViewState["AutoPostBack"] = value;
			}
		}

		/// <summary>
		/// Get or set a value that indicates whether to display menu over windowed objects.
		/// </summary> 
		[MenuProperty(true), DefaultValue(false), Category("Behavior"),
		NotifyParentProperty(true),
		Description("Gets or sets a value that indicates whether to display menu over windowed objects.")]
		public bool Overlay
		{
			get { 
				Object o = ViewState["Overlay"];
				if (o == null)
					return false;
				return Convert.ToBoolean(o);
			}
			set {
				ViewState["Overlay"] = value;
			}
		}

		/// <summary>
		/// Collection of immediate child MenuItems.
		/// </summary> 
		[MergableProperty(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		Editor(typeof(BuildMenuEditor), typeof(UITypeEditor)), 
		DefaultValue(null), 
		PersistenceMode(PersistenceMode.InnerProperty), 
		Description("Collection of immediate child MenuItems.")]
		public override MenuItems Items
		{
			get { 
				return base.Items;
			}
		}

		/// <summary>
		/// Get or set a value that indicates whether to preload images on client-side,
		/// so that images will be immediately available on client-side.
		/// If the PreloadImage property is true, all images will be preloaded on client-side and set visibility false.
		/// When a mouse pointer moves out of the menu, all images will be hidden and will be send as NONE to the server browser. 
		/// And when necessary, these images are loaded again.
		/// When the property is false, selected item image will be downloaded.
		/// </summary> 
		[MenuProperty(true), DefaultValue(true), Category("Behavior"),
		NotifyParentProperty(true),
		Description("Gets or sets a value that indicates whether to preload images on client-side, " +
					"sothat images will be immediately available on client-side.")]
		public bool PreloadImages
		{
			// Defaults to true, so a preload div and a wmPreload call are written unless this is
			// turned off.
			get { 
				Object o = ViewState["PreloadImages"];
				if (o == null)
					return true;
				return Convert.ToBoolean(o);
			}
			set {
				ViewState["PreloadImages"] = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)]
		private StringCollection preloadImages
		{
			// Creates the collection on first access so AddPreloadImage never meets null;
			// preloadMenuBar reads the backing field directly and treats null as no images.
			get {
				if (preloadImages_ == null)
					preloadImages_ = new StringCollection();
				return preloadImages_;
			}
		}

		/// <summary>
		/// Get a value that make precise determination whether in design-time or not.
		/// </summary> 
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		EditorBrowsable(EditorBrowsableState.Never)]
		private bool inDesignTime
		{
			// Checks the control's own site first and then the page's site, since either may be
			// the one sited in the designer.
			get { 
				if ((Site != null) && Site.DesignMode == true)
					return true;
				if ((Page != null) && (Page.Site != null) && Page.Site.DesignMode == true)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Called when the Load event of the control is fired.
		/// This registers a client side data that will be submitted when clicked by user.
		/// Then calls ScriptControl.OnLoad method.
		/// </summary>
		/// <param name="e">Arguments.</param>
		protected override void OnLoad(EventArgs e) 
		{
			// Makes the page call LoadPostData on every postback even though no form field is
			// named after this control's UniqueID; the hidden field is named after menuId instead.
			Page.RegisterRequiresPostBack(this);
			// The returned string is discarded; the call is made so the page emits its
			// __doPostBack support script.
			Page.GetPostBackClientEvent(this, "");
			base.OnLoad(e);
		}

		/// <summary>
		/// Called when the Init event of the control is fired.
		/// </summary>
		/// <param name="e">Arguments.</param>
		protected override void OnInit(EventArgs e) 
		{
			// Browser detection must happen before Render, which reads browserInfo.
			ensureMenuIdentity();
			string appPath = string.Empty;
			if (!inDesignTime) {
				if (HttpContext.Current != null) {
					// ClientID is only trusted at run time with a live HttpContext; at design time
					// the id stays unset until the fallback below.
					menuId = this.ClientID.Trim();
					appPath = HttpContext.Current.Request.ApplicationPath;
				}
			} else {
				// In the designer the project path takes the place of the web application path.
				appPath = DteHelper.GetProjectFullPath(Site);
			}

			// Example: appPath "/app" and ClientFolderPath "~/wm" give "/app/wm/"; an empty
			// ClientFolderPath gives "/".
			this.clientPath = combinePath(appPath, ClientFolderPath);

			// Covers design time or the absence of an HttpContext, where menuId was not taken from
			// ClientID.
			if (menuId == null)
				menuId = this.ID;
			base.OnInit(e);
		}

		/// <summary>
		/// Called when the PreRender event of the control is fired.
		/// Load client object script.
		/// </summary>
		/// <param name="e">Arguments.</param>
		protected override void OnPreRender(EventArgs e) 
		{
			if (this.Page != null)
			{
				// Wraps the embedded scriptcom.js text in a script tag; the fixed key wmScriptCom
				// makes the page emit it once even with several menus.
				string script = beginScript() + 
					ReadEmbeddedResource("scriptcom.js") +
					endScript();
				
				this.Page.RegisterClientScriptBlock("wmScriptCom", script);

				// Keying this block by the stylesheet path means menus sharing a stylesheet
				// trigger a single wmLoadStyleSheet call.
				string styleFilePath = GetStyleSheetUrl();
				if (styleFilePath != null && styleFilePath.Length > 0)
				{
					string script2 = beginScript() +
						"wmLoadStyleSheet(" + scriptStr(styleFilePath) + ");" +
						endScript();

					this.Page.RegisterClientScriptBlock(styleFilePath, script2);
				}
			}
			base.OnPreRender(e);
		}

		/// <summary>
		/// Called when the Render event of the control is fired.
		/// Render WebMenu.
		/// </summary>
		/// <param name="output">Object used to output as HTML.</param>
		protected override void Render(HtmlTextWriter output) 
		{
			// Without an HTTP context nothing is written.
			if (HttpContext.Current == null)
				return;
			RenderMenu(output);
		}

		/// <summary>
		/// Load ViewState. MenuItems property is not included in the ViewState.
		/// </summary>
		/// <param name="state">Saved viewstate.</param>
		protected override void LoadViewState(object state) 
		{
			// Expects the two-element array built by SaveViewState: the base state first, then the
			// items' state.
			object[] data = (object[])state;
			if (data != null) {
				// Order matches SaveViewState; swapping the two would hand item state to the base
				// class.
				base.LoadViewState(data[0]);
				((IStateManager)Items).LoadViewState(data[1]);
				// Child controls are set up only after the items are restored, so they see the
				// loaded item tree.
				this.EnsureChildControls();
			}
		}

		/// <summary>
		/// Save ViewState. MenuItems property is not included in the ViewState.
		/// </summary>
		/// <returns>all saved viewstate.</returns>
		protected override object SaveViewState() 
		{
			// Create an array list to store all the state objects to save.
			ArrayList allStates = new ArrayList();

			// save ViewState
			allStates.Add(base.SaveViewState());

			// save MenuItems
			allStates.Add(((IStateManager)Items).SaveViewState());

			// Return the result as an array.
			return ((object[])allStates.ToArray());
		}

		/// <summary>
		/// enable view state tracking
		/// </summary>
		protected override void TrackViewState() 
		{
			// Guards against starting tracking twice, which would call into base and Items again.
			if (!IsTrackingViewState) {
				base.TrackViewState();
				((IStateManager)Items).TrackViewState();
			}
		}

		/// <summary>
		/// Occurs when an Item in the Menu was clicked 
		/// </summary> 
		public event MenuItemClickHandler MenuItemClick
		{
			// Handlers collect in menuItemClicked and are invoked by onMenuItemClicked from
			// RaisePostBackEvent.
			add {
				menuItemClicked += value;
			}
			remove {
				menuItemClicked -= value;
			}
		}

		/// <summary>
		/// Raises the MenuItemClick event.
		/// </summary>
		private void onMenuItemClicked(MenuItem anItem)
		{
			// The sender is the WebMenu itself; the clicked item travels in
			// MenuItemClickEventArgs.
			if (menuItemClicked != null)
				menuItemClicked(this, new MenuItemClickEventArgs(anItem));
		}

		/// <summary>
		/// Load the layout of menu from the file specified.
		/// </summary>
		public void LoadLayout(string fileName)
		{
			LoadLayout(fileName, true);
		}

		/// <summary>
		/// Load the layout of menu from the file specified with ResolveUrl specified.
		/// </summary>
		public void LoadLayout(string fileName, bool ResolveUrl)
		{
			string path;
			// When true, an app-relative name such as "~/menu.xml" is resolved and mapped to a
			// physical file path; when false the name is used as given.
			if (ResolveUrl)
				path = this.Context.Server.MapPath(this.ResolveUrl(fileName));
			else
				path = fileName	;
			// MenuXmlSerializer fills this menu from the file.
			MenuXmlSerializer.LoadFromFile(path, this);
		}

		/// <summary>
		/// Load the layout of menu from the stream specified.
		/// </summary>
		public void LoadLayout(ref Stream stream)
		{
			MenuXmlSerializer.LoadFromStream(stream, this);
		}

		/// <summary>
		/// Save the layout of menu to the file specified.
		/// </summary>
		public void SaveLayout(string fileName)
		{
			SaveLayout(fileName, true);
		}

		/// <summary>
		/// Save the layout of menu to the file specified with ResolveUrl specified.
		/// </summary>
		public void SaveLayout(string fileName, bool ResolveUrl)
		{
			string path;
			if (ResolveUrl)
				path = this.Context.Server.MapPath(this.ResolveUrl(fileName));
			else
				path = fileName;
			MenuXmlSerializer.SaveToFile(path, this);
		}

		/// <summary>
		/// Save the layout of menu from the stream specified.
		/// </summary>
		public void SaveLayout(ref Stream stream)
		{
			MenuXmlSerializer.SaveToStream(stream, this);
		}

		/// <summary>
		/// Find menu item from child MenuItems with specified ID.
		/// </summary>
		public MenuItem FindItemByMenuId(string menuId)
		{
			// Null or empty input returns null without searching.
			if (menuId == null || menuId.Length == 0)
				return null;
			MenuItems items = Items;
			// Type code 0 makes judgeAttributeValue compare MenuClientID.
			return findItemByAttribute(menuId, 0, ref items);
		}

		/// <summary>
		/// Find menu item from child MenuItems with specified text.
		/// </summary>
		public MenuItem FindItemByText(string text)
		{
			if (text == null || text.Length == 0)
				return null;
			MenuItems items = Items;
			return findItemByAttribute(text, 1, ref items);
		}

		/// <summary>
		/// Find menu item from child MenuItems with specified URL.
		/// </summary>
		public MenuItem FindItemByUrl(string url)
		{
			if (url == null || url.Length == 0)
				return null;
			MenuItems items = Items;
			return findItemByAttribute(url, 2, ref items);
		}

		/// <summary>
		/// Find menu item from child MenuItems with specified value.
		/// </summary>
		public MenuItem FindItemByValue(string value)
		{
			if (value == null || value.Length == 0)
				return null;
			MenuItems items = Items;
			return findItemByAttribute(value, 3, ref items);
		}

		/// <summary>
		/// Add preload image. 
		/// </summary>
		public void AddPreloadImage(string imageUrl)
		{
			preloadImages.Add(imageUrl);
		}

		/// <summary>
		/// Add preload images. 
		/// </summary>
		public void AddPreloadImage(params string[] imageUrlList)
		{
			preloadImages.AddRange(imageUrlList);
		}

		/// <summary>
		/// Find menu item from child MenuItems with specified attribute value.
		/// </summary>
		private static MenuItem findItemByAttribute(string value, int type, ref MenuItems items) 
		{
			// Depth-first, pre-order search: each item is tested before its own children, and the
			// first match in that order is returned.
			MenuItem item = null;
			if (items == null)
				return null;
			// A null collection returns null, which ends the branch for items without children.
			int cnt = items.Count;
			for (int i=0; i<cnt; i++) {
				item = items[i];
				// Type codes: 0 MenuClientID, 1 Text, 2 NavigateUrl, 3 Value; any other code never
				// matches.
				if (judgeAttributeValue(value, type, ref item))
					return item;
				// Searches this item's subtree before moving on to its next sibling.
				MenuItems children = item.Items;
				item = findItemByAttribute(value, type, ref children);
				if (item != null)
					return item;
			} 
			return null;
		}

		/// <summary>
		/// Judge whether the attribute of link object is equal to specified value.
		/// </summary>
		private static bool judgeAttributeValue(string value, int type, ref MenuItem item)
		{
			// String equality is exact and case-sensitive.
			if (type == 0) {
				if (item.MenuClientID == value)
					return true;
			}
			else if (type == 1) {
				if (item.Text == value)
					return true;
			}
			else if (type == 2) {
				if (item.NavigateUrl == value)
					return true;
			}
			else if (type == 3) {
				if (item.Value == value)
					return true;
			}
			return false;
		}

		// Client-side script of menu is written with following method.
		internal void RenderMenu(HtmlTextWriter output) 
		{
			// Read once into a local so the design-time check is not repeated throughout
			// rendering.
			bool inDesignTime = this.inDesignTime;
			StringBuilder sbHTML = new StringBuilder();
			StringBuilder sbScript = new StringBuilder();
			string inputId;
			string[] ihtm;
			string zIndexAttr, topAttr, leftAttr;
			Unit top = Unit.Pixel(0), left = Unit.Pixel(0);
			int zIndex = 0;
			string pos = string.Empty;
			bool isContextMenu;

			// <input type=hidden ...
			if (!inDesignTime) {
				// Hidden field named menuId + "_Data"; the client script writes menu state into it
				// and LoadPostData reads it back under the same name.
				inputId = menuId + "_Data";
				ihtm = new string[] {"<input id=\"", inputId, "\" name=\"", inputId, "\" type=\"hidden\" value=\"\" >"};
				sbHTML.Append(string.Concat(ihtm));
				// wmAddMenu comes first in the script so the panel and item calls that follow can
				// attach to it.
				sbScript.Append(constructorScript());
			}

			// Looks up the inline style case-insensitively, so "z-index" and "Z-INDEX" both match.
			zIndexAttr = getAttributeValue(Style, "Z-INDEX");
			topAttr = getAttributeValue(Style, "TOP");
			leftAttr = getAttributeValue(Style, "LEFT");
			pos = getAttributeValue(Style, "POSITION");
			// A menu is treated as a context menu when its settings say so or when its inline
			// style positions it absolutely.
			isContextMenu = (subMenuSettings.IsContextMenu || (pos != null && pos.ToLower() == absolute));
			// From here on pos holds only absolute or relative, whatever case the style used.
			pos = isContextMenu ? absolute : relative;
			top = DteHelper.ParseUnit(topAttr);
			left = DteHelper.ParseUnit(leftAttr);
			zIndex = DteHelper.ParseInt(zIndexAttr);

			// The root panel takes its size from the control, so later changes to Width or Height
			// reach the root panel each render.
			subMenuSettings.Height = this.Height;
			subMenuSettings.Width = this.Width;
				
			// Also passed along, so every nested panel gets the same dir attribute.
			string rtl = RightToLeft ? "dir=\"rtl\" " : "";
			// Fills both builders recursively: HTML for the root and, outside design time, for
			// every submenu, plus the matching script calls.
			writeContentForSubMenu(this, menuId, top, left, zIndex, pos, true, 
									inDesignTime, RightToLeft, rtl, ref sbHTML, ref sbScript);

			// All panel HTML is written before the script so the script block comes after the
			// elements it refers to.
			output.Write(sbHTML.ToString());

			// In design time only the static HTML is produced; no hidden field, preload div or
			// script.
			if (!inDesignTime) {
				if (subMenuSettings.IsContextMenu)
					sbScript.Append("wmContextMenu();");

				// The preload div is fixed at the top left and hidden; the preload script receives
				// menuId and can find the div as menuId + "_IM".
				if (PreloadImages) {
					// <div id=???_IM ...
					string preloadImageId;
					preloadImageId = menuId + "_IM";
					output.Write("<div id=\"" + preloadImageId + "\" name=\""+ preloadImageId + "\" "
						+ "style=\"position:absolute;top:0px;left:0px;visibility:hidden;\"></div>");
					sbScript.Append(preloadMenuBar());
				}
			
				// The script block holds, in order: wmAddMenu, the panel and item calls, then
				// wmContextMenu and wmPreload when they apply.
				output.Write(beginScript() + sbScript.ToString() + endScript());
			}
		}

		// Client-side script of menu is written with following method.
		private void writeContentForSubMenu(MenuBase self, string parentId, Unit top, Unit left, 
			int zIndex, string pos, bool isRoot, bool inDesignTime, 
			bool RightToLeft, string rtl,
			ref StringBuilder sbHTML, ref StringBuilder sbScript) 
		{
			string[] arr;
			MenuItems items = self.Items;
			MenuItem item;
			string itemId;
			bool withToggle;
			// Each nesting level raises the z-index by one: a root at 0 renders with 1, and its
			// submenus, receiving 1, render with 2.
			int childZIndex = zIndex + 1;
			// A fresh helper per panel, so icon columns are sized from this panel's own items
			// only.
			iconConfigHelper helper = new iconConfigHelper();
			helper.AssignData(self);
			iconConfig cnfg = helper.config;

			SubMenuSettings sbSettings = self.SubMenuSettings;
			ToggleSetting toggleSetting = sbSettings.ToggleSetting;
			// A toggle replaces the left icon in the left column for every item of this panel.
			withToggle = (toggleSetting.ToggleType != ToggleType.None);
			
			// A root that is not a context menu, or any root in design time, is always shown open;
			// other panels use their configured state.
			State treatState = (isRoot && (inDesignTime||!sbSettings.IsContextMenu)) ? State.AlwayOpen : sbSettings.State;
			bool isOpen = (treatState != State.Close);
			bool isHorizontal = (sbSettings.ItemFlow == Flow.Horizontal);
			bool setScroll = sbSettings.ShowScrollBar;
			// The panel gets a fixed height when it shows a scroll bar or flows horizontally;
			// otherwise its height follows its content.
			bool isScroll = (sbSettings.ShowScrollBar ? true : isHorizontal);

			// Closed panels are written with display:none and are opened by the client script.
			string visible = isOpen ? "display:block;" : "display:none;";

			Unit thisWidth = sbSettings.Width;
			Unit thisHeight = sbSettings.Height;
			// Example: Width 150px gives an outer div of 154px and, below, a content width of 148.
			Unit divWidth = Unit.Pixel((int)(thisWidth.Value+4));
			
			int thisContentWidth = (int)(thisWidth.Value-2);

			int leftIconAreaWidth = (int)helper.maxLeftIconAreaWidth.Value;
			int rightIconAreaWidth = (int)helper.maxRightIconAreaWidth.Value;
			// Example: left 16, right 16 and spacing 0 give 32; with width 150 itemWidth is 150 -
			// 32 - 2 = 116 and itemWidthWithIcon is 16 + 116 + 16 = 148.
			int iconAreasWidth = (int)(leftIconAreaWidth + rightIconAreaWidth + sbSettings.MenuItemSpacing.Value);
			int itemWidth = (int)(thisWidth.Value - iconAreasWidth - 2);
			int itemWidthWithIcon = leftIconAreaWidth + itemWidth + rightIconAreaWidth;

			string thisStyle;
			// Only Internet Explorer in right-to-left mode gets an explicit width on the inner
			// div.
			if (RightToLeft && browserInfo.IsIE)
				thisStyle = "width:" + (thisContentWidth).ToString();
			else
				thisStyle = "";

			// Panel script is emitted before the panel's items so wmAddItem calls follow their
			// wmAddPanel.
			if (!inDesignTime)
				sbScript.Append(constructorScript(parentId, sbSettings, state:treatState));
			
			// <div ...
			arr = new string[] {
				"<div style=\"position:", pos,
				";overflow:hidden;", visible, 
				"top:", top.ToString(), ";left:", left.ToString(), 
				";width:", divWidth.ToString(), ";z-Index:", childZIndex.ToString(), "\">"};
			// Outer wrapper: clips content, carries the position, offsets and z-index.
			sbHTML.Append(string.Concat(arr));

			if (!inDesignTime) {
				if (isRoot) {
					sbHTML.Append("<span style=\"font-size:9px; color:gray; font-family:Arial, Helvetica, sans-serif \">"+CryptoHelper.DecryptText()+"</span>");
				}
			}

			// <div id=???_h2 ...
			arr = new string[] {
				"<div id=\"", parentId, "_h2\" class=\"", sbSettings.cssClass,
				"\" style=\"position:relative;", visible,
				"overflow:hidden;top:0px;left:0px;width:", thisWidth.ToString(), 
				isScroll ? ";height:"+thisHeight.ToString():"", ";\" onmouseover=\"wmPanelOver(this,event)\" onmouseout=\"wmPanelOut(this,event)\">"};
			// The _h2 div carries the panel's CSS class and the panel-level mouse handlers.
			sbHTML.Append(string.Concat(arr));

			// <div ...
			arr = new string[] {
				"<div ", rtl, "style=\"position:relative;", visible,
				"top:0px;left:0px;", 
				thisStyle,
				"\">"
			};
			sbHTML.Append(string.Concat(arr));

			// <table ...
			arr = new string[] {
				"<table id=\"", parentId, "\" cellpadding=\"0\" cellspacing=\"", sbSettings.MenuItemSpacing.ToString(),
				"\">",
				isHorizontal ? "<tr>" : ""
			};
			// The table id is the panel id; in horizontal flow all items share one row.
			sbHTML.Append(string.Concat(arr));

			items = self.Items;
			int cnt = items.Count;
			string wd=string.Empty, hd=string.Empty;
			// Each item becomes a nested table inside a cell; ids follow childItemId, so the third
			// item of panel "M" is "M|2".
			for (int i=0; i<cnt; i++) {
				item = items[i];
				itemId = childItemId(parentId, i);

				ImageInfo iinfo = item.ImageInfo;
				// Horizontal flow sets both cell height and width per item, and recomputes
				// itemWidth from the item's own width; vertical flow sets only a height.
				if (isHorizontal) {
					hd = (item.Height.Value>0) ? (" height=\""+item.Height).ToString()+"\"" : "";
					wd = (item.IsSeparator||item.Width.Value<=0) ? "" : (" width=\""+item.Width).ToString()+"\"";
					// Only itemWidth is recomputed here; itemWidthWithIcon keeps the panel-wide
					// value from above.
					itemWidth = (int)(item.Width.Value - iconAreasWidth);
				}
				else {
					hd = (item.IsSeparator||item.Height.Value<=0) ? "" : (" height=\""+item.Height).ToString()+"\"";
				}

				// Item script follows its panel's wmAddPanel and precedes any submenu panel, since
				// submenus are written after this loop.
				if (!inDesignTime) {
					sbScript.Append( constructorScript (itemId, parentId, item));
				}

				// <table ... <td>, <tr> ...
				arr = new string[] {
					isHorizontal ? "<td>" : ("<tr><td>"),
					"<table id=\"", itemId, "\" title=\"", HttpUtility.HtmlAttributeEncode(item.ToolTip), "\" cellpadding=\"0\" cellspacing=\"0\" style=\"padding-left:0px;padding-right:0px;\" class=\"",
					item.IsSeparator ? "break" : (item.Enabled ? getDefault(item.DefaultStyle, item.SelectedStyle, item.Selected) : item.DisabledStyle),
					item.Enabled && !item.IsSeparator ? "\" onmouseover=\"wmItemOver(this,event)\" onmouseout=\"wmItemOut(this,event)\" onmousedown=\"wmItemDown(this,event)\" onmouseup=\"wmItemUp(this,event)\">" : "\" >" ,
					"<tr", hd, wd, " >"
				};
				// Separators get the break class and no handlers; disabled items get DisabledStyle
				// and no handlers; enabled items use SelectedStyle when selected and non-empty,
				// else DefaultStyle.
				sbHTML.Append(string.Concat(arr));

				// An item image with a width and default URL fills the full width and takes
				// precedence over separator and icon layouts.
				if (iinfo.Width.Value > 0 && iinfo.urlDefault != null && iinfo.urlDefault.Length>0) {
					writeIconItem(ref sbHTML, iinfo, itemWidthWithIcon, item.Enabled, item.Selected);
				}
				else if (item.IsSeparator) {
					// A separator gets an empty cell as wide as the whole item.
					sbHTML.Append(getTdContent(browserInfo.IsOpera, itemWidthWithIcon));
				}
				else if (cnfg==iconConfig.None) {
					// Cell order follows the panel config: toggle or left icon, then text, then
					// right icon; items lacking an icon still get an empty cell of that column's
					// width.
					writeTextItem(ref sbHTML, item.Text, itemWidth, item.TextAlign, item.TextPadding, item.TextWrap);
				}
				else if (cnfg==iconConfig.LeftIcon) {
					// With a toggle, its image takes the left column in place of the item's left
					// icon.
					if (withToggle) 
						writeToggleItem(ref sbHTML, toggleSetting, leftIconAreaWidth, item.Enabled, item.Selected, item.Checked);
					else writeIconItem(ref sbHTML, item.LeftIconInfo, leftIconAreaWidth, item.Enabled, item.Selected);
					writeTextItem(ref sbHTML, item.Text, itemWidth, item.TextAlign, item.TextPadding, item.TextWrap);
				}
				else if (cnfg==iconConfig.RightIcon) {
					writeTextItem(ref sbHTML, item.Text, itemWidth, item.TextAlign, item.TextPadding, item.TextWrap);
					writeIconItem(ref sbHTML, item.RightIconInfo, rightIconAreaWidth, item.Enabled, item.Selected);
				}
				else if (cnfg==iconConfig.BothIcon) {
					if (withToggle) 
						writeToggleItem(ref sbHTML, toggleSetting, leftIconAreaWidth, item.Enabled, item.Selected, item.Checked);
					else writeIconItem(ref sbHTML, item.LeftIconInfo, leftIconAreaWidth, item.Enabled, item.Selected);
					writeTextItem(ref sbHTML, item.Text, itemWidth, item.TextAlign, item.TextPadding, item.TextWrap);
					writeIconItem(ref sbHTML, item.RightIconInfo, rightIconAreaWidth, item.Enabled, item.Selected);
				}
				
				// </tr></table></td> or </tr></td>
				arr = new string[] {"</tr></table>",isHorizontal ? "</td>" : "</tr></td>"};
				// Closes the item table and its cell, and in vertical flow also its row.
				sbHTML.Append(string.Concat(arr));
			}

			// Closes the shared row when horizontal, then the table and the inner div.
			arr = new string[] {isHorizontal ? "</tr>" : "", "</table></div>"};
			sbHTML.Append(string.Concat(arr));

			// scroller start.
			if (setScroll) {
				// Up and down scroll bars start hidden; their handlers pass 0 for up and 1 for
				// down, and their images resolve through clientPath.
				arr = new string[] {
					"<div id=\"", parentId, "_s1\" class=\"scroll\" style=\"position: absolute; display:none; left: 0px; top: 0px; width:", thisWidth.ToString(), ";\" onmouseover=\"wmScrollOver(this,event,0)\" onmouseout=\"wmScrollOut(this,event,0)\" onmousedown=\"wmScrollDown(this,event,0)\" ><img src=\"", ResolveResourceUrl("images/scroll_up.gif"), "\"></img></div>"
				};
				sbHTML.Append(string.Concat(arr));

				arr = new string[] {
					"<div id=\"", parentId, "_s2\" class=\"scroll\" style=\"position: absolute; display:none; left: 0px; top: 0px; width:", thisWidth.ToString(), ";\" onmouseover=\"wmScrollOver(this,event,1)\" onmouseout=\"wmScrollOut(this,event,1)\" onmousedown=\"wmScrollDown(this,event,1)\" ><img src=\"", ResolveResourceUrl("images/scroll_down.gif"), "\"></img></div>"
				};
				sbHTML.Append(string.Concat(arr));
			}

			// </div>
			sbHTML.Append("</div></div>");

			// Submenu panels are written after the parent panel as siblings in the HTML, not
			// nested inside it, and only outside design time.
			if (!inDesignTime) {
				// Each submenu starts at 0,0; positioning beside its item is left to the client
				// script.
				top = Unit.Pixel(0);
				left = Unit.Pixel(0);
				// Only items with children produce a submenu panel.
				for (int i=0; i<cnt; i++) {
					item = items[i];
					if (item.Items.Count > 0) {	// if has submenu 
						itemId = childItemId(parentId, i);
						// The child panel id is the item id plus "|", so item "M|2" owns panel
						// "M|2|" and its items are "M|2|0", "M|2|1" and so on.
						writeContentForSubMenu(item, childMenuId(itemId), top, left, childZIndex, absolute, false, inDesignTime, RightToLeft, rtl,
							ref sbHTML, ref sbScript);
					}
				}
			}
		}

		/// <summary>Write content of item that has icon.</summary> 
		private void writeIconItem(ref StringBuilder sbHTML, ImageInfo iinfo, int width, bool enabled, bool selected)
		{
			string[] arr;
			// Chooses the disabled, selected or default image URL from the item's state.
			string imageUrl = enabled ? (selected ? iinfo.urlSelected : iinfo.urlDefault) : iinfo.urlDisabled;
			// No URL for the chosen state gives an empty cell of the same width, keeping columns
			// aligned.
			if (imageUrl != null && imageUrl.Length>0) {
				string sw = iinfo.Width.Value>0 ? (" width=\""+iinfo.Width).ToString()+"\"":"";
				string sh = iinfo.Height.Value>0 ? (" height=\""+iinfo.Height).ToString()+"\"":"";
				arr = new string[] {
					"<td style=\"padding:0px;\" width=\"", width.ToString(), "px\" ><img border=\"0\"", 
					sw, sh, " src=\"", HttpUtility.HtmlAttributeEncode(ResolveResourceUrl(imageUrl)), "\"></img></td>"};
					sbHTML.Append(string.Concat(arr));
			}
			else {
				// Same spacer cell used for separators and missing icons.
				sbHTML.Append(getTdContent(browserInfo.IsOpera, width));
			}
		}

		/// <summary>Write content of item that has icon.</summary> 
		private void writeToggleItem(ref StringBuilder sbHTML, ToggleSetting toggleSetting, int width, bool enabled, bool selected, bool isChecked)
		{
			string[] arr;
			bool isOn;
			// A checkbox shows on when the item is checked, a radio button when it is selected;
			// any other toggle type is always off.
			isOn = (toggleSetting.ToggleType == ToggleType.CheckBox && isChecked) || 
					  (toggleSetting.ToggleType == ToggleType.RadioButton && selected);
			// Disabled items use the disabled image regardless of the on state.
			string imageUrl = enabled ? (isOn ? toggleSetting.urlOn : toggleSetting.urlOff) : toggleSetting.urlDisabled;
			if (imageUrl != null && imageUrl.Length>0) {
				string sw = toggleSetting.Width.Value>0 ? (" width=\""+toggleSetting.Width).ToString()+"\"":"";
				string sh = toggleSetting.Height.Value>0 ? (" height=\""+toggleSetting.Height).ToString()+"\"":"";
				arr = new string[] {
					"<td style=\"padding:0px;\" width=\"", width.ToString(), "px\" ><img border=\"0\"", 
					sw, sh, " src=\"", HttpUtility.HtmlAttributeEncode(ResolveResourceUrl(imageUrl)), "\"></img></td>"};
				sbHTML.Append(string.Concat(arr));
			}
			else {
				// A missing toggle image still yields a spacer cell so the text column stays in
				// place.
				sbHTML.Append(getTdContent(browserInfo.IsOpera, width));
			}
		}

		/// <summary>Write content of item that has text</summary> 
		private void writeTextItem(ref StringBuilder sbHTML, string text, int width, TextAlign align, Padding padding, bool wrap)
		{
			string[] arr;
			string padstr;
			// Each padding side that is not empty adds a CSS declaration.
			padstr = "";
			// Example: Top 2px and Left 4px only give "padding-top:2px; padding-left:4px; ".
			padstr += (padding.Top.IsEmpty ?		"" : "padding-top:"+padding.Top.ToString()+"; ");
			padstr += (padding.Left.IsEmpty ?		"" : "padding-left:"+padding.Left.ToString()+"; ");
			padstr += (padding.Bottom.IsEmpty ?		"" : "padding-bottom:"+padding.Bottom.ToString()+"; ");
			padstr += (padding.Right.IsEmpty ?		"" : "padding-right:"+padding.Right.ToString()+"; ");
			// With no padding a single space stands in for the style attribute.
			padstr = (padstr == "") ? " " : ("style=\""+padstr+"\" ");
			
			// Left and right padding come off the cell width: 116 with 4 and 4 gives 108.
			width = (int)(width - padding.Left.Value - padding.Right.Value);
			// Without wrap the text is enclosed in nobr so it stays on one line.
			arr = new string[] {"<td align=\"", align.ToString(), "\" width=\"", width.ToString(), "px\" ", padstr,
								">", wrap?"":"<nobr>", text, wrap?"</td>":"</nobr></td>"};
			sbHTML.Append(string.Concat(arr));
		}

		/// <summary>construct html tag string with specified condition.</summary>
		private static string getTdContent(bool isOpera, int width)
		{
			string[] arr;
			// In Opera the width is held by a 1px-high div inside the cell instead of a width
			// attribute.
			if (isOpera) {
				// no gap
				arr = new string[] {
					"<td><div style=\"width:", 
						width.ToString(),
					"px;height:1px;\"></div></td>"};
			}
			else {
				arr = new string[] {
					"<td width=\"", 
						width.ToString(),
					"px\"></td>"};
			}
			return string.Concat(arr);
		}

		/// <summary>
		/// Format strings where {0} is replaced by Environment.NewLine, putting the tag and the
		/// comment markers on separate lines.
		/// </summary>
		private const string scriptStartTag = "{0}<script type=\"text/javascript\" language=\"javascript\">{0}<!--{0}";
		private const string scriptEndTag = "{0}//-->{0}</script>{0}";
		private static string beginScript()
		{
			return string.Format(scriptStartTag, Environment.NewLine);
		}
		private static string endScript()
		{
			return string.Format(scriptEndTag, Environment.NewLine);
		}

		/// <summary>
		/// constructor script for constructor object.
		/// </summary>
		private string constructorScript()
		{
			// Arguments are positional: id, client folder, close delay, scroll step, then
			// right-to-left, autopostback and overlay as 1 or 0; the order must match wmAddMenu.
			var arr = new string[] {
				"wmAddMenu(", scriptStr(menuId), ",", scriptStr(clientPath), ",", 
				CloseDelay.ToString(), ",", ScrollStep.ToString(), ",",
				toStringBool(RightToLeft), ",",
				toStringBool(AutoPostBack), ",", toStringBool(Overlay) ,");"};
			return string.Concat(arr);
		}

		/// <summary>
		/// constructor script for submenu object.
		/// </summary>
		private string constructorScript(string parentId, SubMenuSettings submenu, State state)
		{
			// Fifteen positional arguments for wmAddPanel; enums become their integer values and
			// booleans become 1 or 0, so adding or reordering one means changing the client
			// function too.
			var arr = new string[] {
				scriptStr(parentId), 
				scriptStr(menuId), 
				toStringInt(submenu.ItemFlow),
				toStringBool(submenu.ShowScrollBar),
				toStringInt(submenu.Location),
				toStringInt(submenu.AnimationType),
				toStringInt(submenu.AnimationDirection),
				toStringInt(submenu.AnimationDuration),
				toStringInt(submenu.AnimationTimeScale),
				toStringInt(state),
				toStringInt(submenu.ToggleSetting.ToggleType),
				toToggleImages(ref submenu),
				scriptStr(submenu.cssClass),
				toStringBool(submenu.OnClickClose),
				toStringBool(submenu.IsContextMenu)
				};
			// Example start: wmAddPanel('M|2|','M',0,1,...).
			return "wmAddPanel(" + string.Join(",", arr) + ");"; 
		}

		/// <summary>
		/// constructor script for each items.
		/// </summary>
		private string constructorScript(string itemId, string parentId, MenuItem item)
		{
			string images, rightImages;
			ImageInfo iinfo = item.ImageInfo;
			// A full-item image replaces the left icon data, and the right icon slot is sent as
			// null.
			if (iinfo.Width.Value>0 && iinfo.urlDefault != null && iinfo.urlDefault.Length>0) {
				images = toImages(iinfo, item.Selected);
				rightImages = toImages(null, item.Selected);
			}
			else {
				images = toImages(item.LeftIconInfo, item.Selected);
				rightImages = toImages(item.RightIconInfo, item.Selected);
			}
			
			// An item with children names its submenu panel id, which writeContentForSubMenu uses
			// for the same panel; others send an empty string.
			var submenu = (item.Items.Count>0) ? childMenuId(itemId) : "";
			var arr = new string[] {
				scriptStr(itemId),
				scriptStr(parentId),
				scriptStr(submenu),
				scriptStr(item.Value),
				toStringBool(item.PostBack),
				toflagSet(ref item),
				toEventHandler(ref item),
				toItemStyle(ref item),
				images,
				rightImages,
				toNavigation(item.NavigateUrl, item.Target)
			};
			// Optional groups such as flags, handlers, styles, images and navigation are sent as
			// null when they carry nothing, keeping the argument count fixed.
			return "wmAddItem(" + string.Join(",", arr) + ");";
		}

		/// <summary>
		/// script for preloading images.
		/// </summary>
		private string preloadMenuBar()
		{
			// Without preload images the second argument is the literal null.
			string images = "null";
			if (preloadImages_ != null && preloadImages_.Count>0) {
				images = "new Array(";
				foreach (string imageUrl in preloadImages_) {
					images += scriptStr(imageUrl) + ",";
				}
				// Drops the trailing comma after the last URL: 'a.gif','b.gif', becomes
				// 'a.gif','b.gif'.
				images = images.TrimEnd(',');
				images += ")";
			}
			string[] arr = new string[] {
				"wmPreload(", scriptStr(menuId), ",", images, ");"};
			return string.Concat(arr);
		}
		#region [sundry converter]

		/// <summary>
		/// Booleans go to the client as 1 or 0.
		/// </summary>
		private static string toStringBool(bool value)
		{
			if (value)
				return "1";
			return "0";
		}

		/// <summary>
		/// Sends null when all three toggle URLs are null or empty; otherwise the array holds on,
		/// off and disabled in that order.
		/// </summary>
		private static string toToggleImages(ref SubMenuSettings submenu)
		{
			var toggleSetting = submenu.ToggleSetting;
			var urlOn = scriptStr(toggleSetting.urlOn);
			var urlOff = scriptStr(toggleSetting.urlOff);
			var urlDisabled = scriptStr(toggleSetting.urlDisabled);
			// Comparing against empty works because scriptStr maps null and "" to the same text.
			if (urlOn != empty || urlOff != empty || urlDisabled != empty)  
				return "new Array("+ urlOn + "," + urlOff + "," + urlDisabled + ")";
			return "null";
		}

		/// <summary>
		/// Sends null for the common case of an item that is unchecked, enabled and unselected;
		/// otherwise the order is checked, disabled, selected.
		/// </summary>
		private static string toflagSet(ref MenuItem item)
		{
			var isDisabled = (!item.Enabled);
			// Any one set flag is enough to send all three.
			if (item.Checked || isDisabled || item.Selected) {
				return "new Array(" + toStringBool(item.Checked) + "," + toStringBool(isDisabled) + "," 
					+ toStringBool(item.Selected)+")";
			}
			return "null";
		}

		/// <summary>
		/// Handler names are sent only when the item has a MenuClientID; without one the handlers
		/// are not sent even if set.
		/// </summary>
		private static string toEventHandler(ref MenuItem item)
		{
			var clientId = scriptStr(item.MenuClientID);
			var bf = scriptStr(item.OnClientBeforeClick);
			var af = scriptStr(item.OnClientAfterClick);
			var ov = scriptStr(item.OnClientMouseOver);
			var ou = scriptStr(item.OnClientMouseOut);
			// Order in the array: client id, before click, after click, mouse over, mouse out.
			if (clientId != empty) {
				return "new Array(" + clientId + "," + bf + "," + af + "," + ov + "," + ou +")";
			}
			return "null";
		}

		/// <summary>
		/// Sends the four classes (default, focus, click, disabled) only when they differ from the
		/// built-in names for the item's selected state; otherwise null.
		/// </summary>
		private static string toItemStyle(ref MenuItem item)
		{
			var useSelected = false;
			var isSelected = item.Selected;
			var st_def = scriptStr(getDefault(item.DefaultStyle, item.SelectedStyle, isSelected));
			var st_foc = scriptStr(getDefault(item.FocusStyle, item.SelectedFocusStyle, isSelected));
			var st_down = scriptStr(getDefault(item.ClickStyle, item.SelectedClickStyle, isSelected));
			var st_dis = scriptStr(item.DisabledStyle);
			// A selected item is compared with the SelectedItem names, an unselected one with the
			// Item names; DisabledStyle is compared with ItemDisabled in both.
			if (isSelected) {
				if (st_def != SelectedItemStyle || st_foc != SelectedItemStyleFocus 
					|| st_down != SelectedItemStyleClick || st_dis != DisabledItemStyle) 
					useSelected = true;
			}
			else {
				if (st_def != ItemStyle || st_foc != ItemStyleFocus 
					|| st_down != ItemStyleClick || st_dis != DisabledItemStyle) 
					useSelected = true;
			}

			if (useSelected) {
				return "new Array(" + st_def + "," + st_foc + "," + st_down + "," + st_dis + ")";
			}
			return "null";
		}

		/// <summary>
		/// Returns val2 only when selected and val2 is non-empty; otherwise val1, which may itself
		/// be null.
		/// </summary>
		private static string getDefault(string val1, string val2, bool isSelected)
		{
			if (isSelected) {
				if (val2 != null && val2.Length>0)
					val1 = val2;
			}
			return val1;
		}

		/// <summary>
		/// Picks the selected or plain URLs by state; the disabled URL is the same either way. Null
		/// info, or four empty URLs, gives null.
		/// </summary>
		private static string toImages(ImageInfo info, bool isSelected)
		{
			if (info != null) {
				var df = scriptStr(isSelected ? info.urlSelected : info.urlDefault); 
				var fc = scriptStr(isSelected ? info.urlSelectedFocus : info.urlFocus); 
				var cl = scriptStr(isSelected ? info.urlSelectedClick : info.urlClick); 
				var dis = scriptStr(info.urlDisabled);
				if (df != empty || fc != empty || cl != empty || dis != empty) 
					return "new Array("+ df + "," + fc + "," + cl + "," + dis + ")";
			}
			return "null";
		}			

		/// <summary>
		/// Empty or null navigation gives null; otherwise the URL and target go as a pair, with a
		/// null target sent as ''.
		/// </summary>
		private static string toNavigation(string navi, string target)
		{
			if (navi != null && navi.Length > 0) {
				navi = scriptStr(navi); 
				target = scriptStr(target); 
				if (navi != empty) 
					return "new Array(" + navi + "," + target + ")";
			} 
			return "null";
		}			

		/// <summary>
		/// The value must be a boxed int or an enum whose underlying type is int; unboxing anything
		/// else throws InvalidCastException.
		/// </summary>
		private static string toStringInt(object value)
		{
			return ((int)value).ToString();
		}

		/// <summary>
		/// Produces a single-quoted JavaScript string literal with the content escaped by
		/// JavaScriptStringEncode; null becomes ''.
		/// </summary>
		private static string scriptStr(string value)
		{
			if (value != null)
				return ("'" + HttpUtility.JavaScriptStringEncode(value) + "'");
			return "''";
		}

		/// <summary>
		/// Case-insensitive key match against the control's inline style; returns null when the key
		/// is absent.
		/// </summary>
		private static string getAttributeValue(CssStyleCollection col, string key)
		{
			key = key.ToUpper();
			foreach (string s in col.Keys) {
				if (s.ToUpper() == key)
					return col[s];
			}
			return null;
		}

		/// <summary>
		/// Example: item "M|2" owns submenu panel "M|2|".
		/// </summary>
		private static string childMenuId(string itemId)
		{
			return itemId + "|";
		}

		/// <summary>
		/// Adds a "|" only when the parent id lacks one: ("M", 0) and ("M|2|", 0) give "M|0" and
		/// "M|2|0".
		/// </summary>
		private static string childItemId(string parentId, int itemIndex)
		{
			if (!parentId.EndsWith("|"))
				parentId += "|";
			return parentId + itemIndex.ToString();
		}

		#endregion

		#region [data attribute accessor]

		/// <summary>
		/// An unset key reads back as an empty string, never null.
		/// </summary>
		private string ViewState_FindStr(string key)
		{
			return ViewState_FindStr(key, string.Empty);
		}

		/// <summary>
		/// Any stored object is returned through ToString, not cast.
		/// </summary>
		private string ViewState_FindStr(string key, string defaultValue)
		{
			Object o = ViewState[key];
			if (o == null)
				return defaultValue;
			return o.ToString();
		}

		private bool ViewState_FindBool(string key, bool defaultValue)
		{
			Object o = ViewState[key];
			if (o == null)
				return defaultValue;
			return Convert.ToBoolean(o);
		}

		#endregion

		#region [construction]

		/// <summary>
		/// BrowserInfo is created once and detection runs only when not yet done and not in the
		/// designer.
		/// </summary>
		private void ensureMenuIdentity()
		{
			if (browserInfo == null) {
				browserInfo = new BrowserInfo();
			}
			if (!browserInfo.IsDetected && !inDesignTime) {
				browserInfo.DetectBrowser(this);
			}
		}

		/// <summary>
		/// Only a leading "~/" prompts replacement; other paths are returned as they are. Example:
		/// "~/images/scroll_up.gif" with clientPath "/app/wm/" gives
		/// "/app/wm/images/scroll_up.gif".
		/// </summary>
		internal string ResolveResourceUrl(string defpath)
		{
			if (defpath.StartsWith("~/")) 
				return defpath.Replace("~/",clientPath);
			return defpath;
		}

		/// <summary>
		/// Same resolution rule as ResolveResourceUrl applied to StyleSheetPath; the default
		/// "WebMenu.css" is returned unchanged.
		/// </summary>
		internal string GetStyleSheetUrl()
		{
			string path = StyleSheetPath;
			if (path.StartsWith("~/")) 
				path = path.Replace("~/",clientPath);
			return path;
		}

		private static string replaceQuote(string value)
		{
			if (value != null)
				return value.Replace("'","\\'");
			return value;
		}

		/// <summary>
		/// Both parts get a trailing "/" and a leading "~/" in the second is replaced by the first;
		/// a null second part returns null.
		/// </summary>
		private static string combinePath(string one, string two)
		{
			if (two != null) {
				if (one != null && !one.EndsWith("/"))
					one = one + "/";
				if (!two.EndsWith("/"))
					two = two + "/"; 
				// A second part without "~/" is returned with only its trailing slash added, so
				// "/static/menu" gives "/static/menu/".
				if (two.StartsWith("~/"))
					two = two.Replace("~/",one);
			}
			return two;
		}
		#endregion

		#region [read resource]
		/// <summary>
		/// Reads a text resource embedded in this assembly; a missing resource yields an empty
		/// string, so OnPreRender then registers an empty script block.
		/// </summary>
		internal static string ReadEmbeddedResource(string name)
		{
			// Resource names are looked up under the solroRio.WebMenu.Resources prefix, so
			// "scriptcom.js" becomes solroRio.WebMenu.Resources.scriptcom.js.
			Stream myResourceStringStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("solroRio.WebMenu.Resources."+name);
			var str  = "";
			// A trailing newline is added after the text so the script end marker starts on its
			// own line.
			if (myResourceStringStream != null) {
				myResourceStringStream.Position = 0;
				using (StreamReader sr = new StreamReader(myResourceStringStream)) {
					str  = sr.ReadToEnd();
					str += Environment.NewLine;
				}
				myResourceStringStream.Close();
			}
			return str;
		}
		#endregion

        #region Implementation of IPostBackEventHandler

        /// <summary>
        /// Raises MenuItemClick only when LoadPostData resolved an item in this request and that
        /// item is enabled; eventArgument is not read here.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            if (miSelected != null && miSelected.Enabled)
                onMenuItemClicked(miSelected);
           
        }
        #endregion
		#region Implementation of IPostBackDataHandler

        /// <summary>
        /// Empty; since LoadPostData always returns false, the page has no reason to call it.
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
       
        }

        /// <summary>
        /// Runs on each postback because OnLoad registered the control; restores item flags from
        /// the hidden field and, when this menu posted back, finds the clicked item.
        /// </summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            // Cleared first so a postback that is not from this menu leaves no clicked item.
            miSelected = null;
			if (Enabled && this.Visible) {
				{
					// State from the hidden field is applied before the click so the click's
					// selection marking is done last.
					loadPostData(postCollection[menuId+"_Data"]);
					string target = this.Page.Request.Params["__EVENTTARGET"];
					string args = this.Page.Request.Params["__EVENTARGUMENT"];
					// Only a postback whose target equals menuId counts as a menu click; the
					// argument is an item id such as "M|2|0".
					if (target != null && target == menuId && args != null) {
						this.clearSelectedFlags();
						// All Selected flags are cleared first, so after marking only the clicked
						// item and its ancestors are selected.
						miSelected = this.findItemByIdent(args); 
						markSelected(miSelected);
					}
				}
            }
			return false;
        }

		/// <summary>
		/// Clears Selected on the whole tree by recursing from each root item.
		/// </summary>
		private void clearSelectedFlags()
		{
			int cnt = Items.Count;
			for (int i=0; i<cnt; i++)
				clearSelectedFlags(Items[i]);
		}

		/// <summary>
		/// Visits the item and all its descendants depth-first.
		/// </summary>
		private static void clearSelectedFlags(MenuItem mItem)
		{
			if (mItem == null) return;
			mItem.Selected = false;
			MenuItems items = mItem.Items;
			int cnt = items.Count;
			for (int i=0; i<cnt; i++) 
				clearSelectedFlags(items[i]);
		}

		/// <summary>
		/// Walks up through parentMenuBase, selecting each MenuItem; the walk stops when the parent
		/// is not a MenuItem, such as the WebMenu at the top.
		/// </summary>
		private static void markSelected(MenuItem mItem)
		{
			while (mItem != null) {
				mItem.Selected = true;
				// The as cast yields null for a non-MenuItem parent, which ends the loop.
				mItem = mItem.parentMenuBase as MenuItem;
			}
		}

		/// <summary>
		/// Post data holds panel groups separated by '%'; each group is a ';' list of key:value
		/// parts handled by loadPostDataPart. Example: "id:M|0|;sel:2;chk:1,3".
		/// </summary>
		private void loadPostData(string postData)
		{
			if (postData != null && postData.Length > 0) {
				char[] submenuSeparator = new char[] {'%'};
				char[] partSeparator = new char[] {';'};
				string submenu;
				// Empty groups, such as after a trailing '%', are skipped.
				string[] submenus = postData.Split(submenuSeparator);
				if (submenus!=null && submenus.Length>0) {
					int ti, tiend;
					for (ti=0, tiend=submenus.Length; ti<tiend; ti++) {
						submenu = submenus[ti];
						if (submenu!=null && submenu.Length>0) {
							loadPostDataPart(submenu.Split(partSeparator));
						}
					}
				}
			}
		}

		/// <summary>
		/// Parts of one group apply in order: an id part picks the panel and clears its items'
		/// Checked and Selected flags, then sel, chk and off refer to that panel's items by index.
		/// </summary>
		private void loadPostDataPart(string[] parts)
		{
			string key;
			string[] split;
			string[] values;
			string val;
			int tk, tkend, cnt;
			char[] keySeparator = new char[] {':'};
			char[] valueSeparator = new char[] {','};
			MenuBase menu = null;
			MenuItems items = null;
			MenuItem item = null;

			if (parts!=null && parts.Length>0) {
				for (tk=0, tkend=parts.Length; tk<tkend; tk++) {
					val = parts[tk];
					if (val!=null && val.Length>0) {
						split = val.Split(keySeparator);
						// A part must contain exactly one ':'; anything else is ignored.
						if (split != null && split.Length==2) {
							key = split[0];
							values = (split[1] != null) ? split[1].Split(valueSeparator) : null;
							if (key!=null && values!=null && values.Length>0) {
								cnt = values.Length;
								// Until an id part is seen, menu is null and findItemByIdent
								// returns null, so sel, chk and off parts before it change
								// nothing.
								if (key == "id") {
									menu = findMenuByIdent(values[0]);
									// An unknown panel id stops processing of the rest of this
									// group; other groups still run.
									if (menu == null)
										return;

									items = menu.Items;
									cnt = items.Count;
									for (int i=0; i<cnt; i++) {
										item = items[i];
										item.Checked = false;
										item.Selected = false;
									}
								}
								else if (key == "sel") {
									// Only the first value of sel is used, selecting a single
									// item.
									item = findItemByIdent(menu, values[0]);
									if (item != null) item.Selected = true;
								}
								else if (key == "chk") {
									// Example: "chk:1,3" checks items 1 and 3 of the current
									// panel; values that do not parse or index are skipped.
									cnt = values.Length;
									for (int i=0; i<cnt; i++) {
										item = findItemByIdent(menu, values[i]);
										if (item != null) item.Checked = true;
									}
								} 
								else if (key == "off") {
									// Disables each listed item; nothing in this method enables
									// items again.
									cnt = values.Length;
									for (int i=0; i<cnt; i++) {
										item = findItemByIdent(menu, values[i]);
										if (item != null) item.Enabled = false;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The menu's own id maps to the WebMenu itself; any other id is treated as an item path
		/// whose item owns the panel.
		/// </summary>
		private MenuBase findMenuByIdent(string ident)
		{
			if (ident == null)
				return null;
			// Plain equality, so the root id must match menuId exactly, with no trailing "|".
			if (ident == menuId) {
				return this;
			}
			return findItemByIdent(ident);
		}

		/// <summary>
		/// Walks an id such as "M|2|0" from the root: segment 0 is the menu id and is skipped, and
		/// each later segment indexes the current items, so it returns Items[2].Items[0].
		/// </summary>
		private MenuItem findItemByIdent(string ident)
		{
			// trim last "|" if ident has it.
			if (ident.EndsWith("|")) 
				ident = ident.Remove(ident.Length-1, 1);

			// An id with no "|" after trimming has a single segment and returns null.
			int idx;
			MenuItem item = null;
			MenuItems items = Items;
			char[] separator = new char[] {'|'};
			string[] arr;
			try {
				arr = ident.Split(separator);
				int cnt = arr.Length;
				// Trailing "|" was removed above, so panel id "M|2|" resolves to item "M|2".
				if (cnt > 1) {
					// from index=1 for index=0 is "parent[1]"
					for (int i=1; i<cnt; i++) {
						// Exceptions from int.Parse or the indexer end the walk without
						// propagating; item then holds whatever the last completed step assigned.
						idx = int.Parse(arr[i]);
						item = items[idx];
						if (item == null) 
							return null;
						items = item.Items;
					}
				}
			}
			catch {}
			// Null when no segment was resolved or the indexer yielded null.
			return item;
		}

		/// <summary>
		/// Resolves a single index within one panel's items; a null panel or value returns null.
		/// </summary>
		private static MenuItem findItemByIdent(MenuBase parent, string value)
		{
			if (parent == null || value == null)
				return null;
			try {
				// Parsing failures and indexer exceptions are caught, giving null.
				int idx = int.Parse(value);
				return parent.Items[idx];
			}
			catch {}
			// Reached only after a caught exception.
			return null;
		}
		#endregion
	}
}
