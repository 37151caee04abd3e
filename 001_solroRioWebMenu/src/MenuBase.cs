using System;
using System.Collections;
using System.Web;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace solroRio.WebMenu
{
    /// <summary>
    /// Base class for menus.
    /// </summary>
    /// 
    public abstract class MenuBase : System.Web.UI.WebControls.WebControl
    {
        internal SubMenuSettings subMenuSettings;
        private MenuItems _menuItems;

        /// <summary>
        /// Constructor 
        /// </summary>
        public MenuBase()
        {
            _menuItems = new MenuItems(this);
        }

        /// <summary>
        /// Gets collection of all the MenuItems.
        /// </summary>
        public virtual MenuItems Items
        {
            get
            {
                return _menuItems;
            }
        }


        /// <summary>
        /// Gets a value that represents SubMenuSettings for all the sub-menu.
        /// </summary>
        [CategoryAttribute("Layout"), DescriptionAttribute("SubMenu Properties Settings"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty)]
        public SubMenuSettings SubMenuSettings
        {
            get
            {
                return subMenuSettings;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the items have to be rebuilt.
        /// This reflects changes in the collection of MenuItems.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(false)]
        public bool ResetItems
        {
            get
            {

                object obj = ViewState["ResetItems"];

                if (obj == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(obj);
                }
            }
            set
            {
                ViewState["ResetItems"] = value;
            }
        }

		#region 	Overridden Properties from System.Web.UI.WebControls.WebControl
		/// <summary>
		/// Gets or sets the height of the control.
		/// </summary>
		[MenuProperty(true)]
		public override Unit Height
		{
			get { return base.Height; }
			set
			{
				ValidatePixelUnit(value);
				base.Height = value; 
			}
		}

		/// <summary>
		/// Gets or sets the width of the control.
		/// </summary>
		[MenuProperty(true)]
		public override Unit  Width
		{
			get { return base.Width; }
			set
			{
				ValidatePixelUnit(value);
				base.Width = value; 
			}
		}

		/// <summary>
		/// Gets the access key of the control; hidden for the menu.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override String AccessKey
		{
			get { return base.AccessKey; }
		}

		/// <summary>
		/// Gets the background color of the control; hidden for the menu.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Color BackColor
		{
			get { return base.BackColor; }
		}

		/// <summary>
		/// Gets the border color of the control; hidden for the menu.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Color BorderColor
		{
			get { return base.BorderColor; }
		}

		/// <summary>
		/// Gets the border style of the control; hidden for the menu.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
		}

		/// <summary>
		/// Gets the border width of the control; hidden for the menu.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Unit BorderWidth
		{
			get { return base.BorderWidth; }
		}

		/// <summary>
		/// Gets the font of the control; hidden for the menu.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override FontInfo Font
		{
			get { return base.Font; }
		}

		/// <summary>
		/// Gets the foreground color of the control; hidden for the menu.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
		}

		/// <summary>
		/// Gets the tab index of the control; hidden for the menu.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override short TabIndex
		{
			get { return base.TabIndex; }
		}

		/// <summary>
		/// Gets or sets the name of the CSS class used by the specified server control.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override string CssClass
		{
			get
			{
				return base.CssClass;
			}
			set
			{
				base.CssClass = value;
			}
		}
		#endregion

		#region	Helper Methods

        /// <summary>
        /// Throws for any unit whose Type is not Pixel. Height, Width and
        /// SubMenuSettings.MenuItemSpacing all rely on this check.
        /// </summary>
        internal static void ValidatePixelUnit(Unit unit)
        {
            if (unit.Type != UnitType.Pixel)
            {
                throw new Exception("Value should be specified in pixels.");
            }
        }

		/// <summary>
		/// Copies the attributes into a Hashtable. The keys in an AttributeCollection are unique,
		/// so Add does not fail on a duplicate.
		/// </summary>
		internal static Hashtable GetAttributesTable(System.Web.UI.AttributeCollection attributes)
		{
			Hashtable table = new Hashtable();
			foreach (string key in attributes.Keys)
			{
				table.Add(key, attributes[key]);
			}

			return table;
		}

		/// <summary>
		/// Each value is cast to string, so the table must contain only string values, such as the
		/// ones GetAttributesTable produces.
		/// </summary>
		internal static void SetAttributes(Hashtable attributes, System.Web.UI.AttributeCollection coll)
		{
			foreach (string key in attributes.Keys)
			{
				coll.Add(key, (string) attributes[key]);
			}
		}

		/// <summary>
		/// Marks every key in ViewState and in every item as dirty, so that all values are saved
		/// and not only the changed ones. MenuItems calls this after an item is tracked late or
		/// moves.
		/// </summary>
		internal void MarkViewStateDirty()
		{
			foreach(string key in ViewState.Keys) 
			{
				ViewState.SetItemDirty(key,true);
			}

			int cnt=this.Items.Count;
            for (int i=0;i<cnt;i++)
			{
				Items[i].MarkViewStateDirty();
			}

		}
		#endregion
    }
}
