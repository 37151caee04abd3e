/*
 * Defines one node of the menu tree as a control. Its text, styles, behaviour flags, client event
 * handler names and navigation target are all kept in its view state. Padding, icons, image and
 * submenu settings are held by helper objects that write into the same StateBag under their own
 * prefixes. Child items hang off Items, and view state tracking, saving and loading run over this
 * item first and then its Items collection, so a whole subtree round-trips through one nested
 * state object. Getters fall back to defaults that match their DefaultValue attributes, which lets
 * the XML serializer leave unchanged values out.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace solroRio.WebMenu
{
    /// <summary>
    /// ToolboxItem(false) keeps the class off the designer toolbox.
    /// </summary>
    [
        ToolboxItem(false),
    ]

    public class MenuItem : MenuBase, IStateManager
    {
        /// <summary>
        /// The three ImageInfo helpers and the padding helper all write into this item's ViewState;
        /// only their prefixes keep their keys apart.
        /// </summary>
        ImageInfo iLeftIcon;
        ImageInfo iRightIcon;
        ImageInfo iImage;
        Padding _textPad;
        /// <summary>
        /// Set once tracking has started, so TrackViewState does its work a single time. It is also
        /// the value IStateManager.IsTrackingViewState reports.
        /// </summary>
        bool _isMarked;
        /// <summary>
        /// The menu or item whose Items collection holds this one. ParentMenu exposes it only when
        /// it is a MenuItem.
        /// </summary>
        internal MenuBase parentMenuBase;

        #region Constructor

        public MenuItem()
        {
            InitProperty();
        }

        /// <summary>
        /// Each helper gets a distinct prefix, wm2 to wm6, on the shared ViewState. Reusing a
        /// prefix would make two helpers read and overwrite the same entries.
        /// </summary>
        private void InitProperty()
        {
            subMenuSettings = new SubMenuSettings("wm2", ViewState);
            iLeftIcon = new ImageInfo("wm3", ViewState);
            iRightIcon = new ImageInfo("wm4", ViewState);
            iImage = new ImageInfo("wm5", ViewState);
            _textPad = new Padding("wm6", ViewState);

            // Runs in the constructor, before view state tracking starts, so under StateBag rules
            // this 20px is not marked dirty and is not saved. It agrees with the DefaultValue on
            // Height.
            this.Height = System.Web.UI.WebControls.Unit.Pixel(20);
            _isMarked = false;
        }  
        
        #endregion

        #region properties

        /// <summary>
        /// The override passes straight to base Height; it exists to attach a 20px DefaultValue
        /// that matches what the constructor sets.
        /// </summary>
        [
            DefaultValue(typeof(Unit), "20px"),
        ]
        public override Unit Height
        {
            set { base.Height = value; }
            get { return base.Height; }
        }

        /// <summary>
        /// Passes straight through to base Width and, unlike Height, attaches no DefaultValue.
        /// </summary>
        public override Unit Width
        {
            set { base.Width = value; }
            get { return base.Width; }
        }

        /// <summary>
        /// Hidden from the property grid and from editor browsing; reads and writes pass straight
        /// to the base ID.
        /// </summary>
        [
           Browsable(false),
           EditorBrowsable(EditorBrowsableState.Never),
        ]
        public override string ID
        {
            set { base.ID = value; }
            get { return base.ID; }
        }

        /// <summary>
        /// Runs once per item. The Attributes entries are copied out before base tracking starts
        /// and written back afterwards, so they are set again while tracking is on. The child
        /// collection then starts tracking too, so later changes anywhere in the subtree are
        /// recorded.
        /// </summary>
        protected override void TrackViewState()
        {
            if (!this._isMarked)
            {
                Hashtable h = MenuBase.GetAttributesTable(Attributes);   
                base.TrackViewState();
                MenuBase.SetAttributes(h, Attributes);
                this._isMarked = true;
                ((IStateManager)Items).TrackViewState();   
            }
        }


        [
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        ]
        public MenuItem ParentMenu
        {
            // Returns null for a top-level item, whose parent is not a MenuItem, and for an item
            // with no parent set.
            get
            {
                if (parentMenuBase != null && parentMenuBase is MenuItem)
                {
                    return (MenuItem)parentMenuBase;
                }
                else
                {
                    return null;
                }
            }
           
        }

        /// <summary>
        /// Re-declared to add persistence as an inner property, so child items appear as nested
        /// markup; the getter just returns the base collection.
        /// </summary>
        [
            Browsable(false),
            PersistenceMode(PersistenceMode.InnerProperty),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        ]
        public override MenuItems Items
        {
            get
            {
                return base.Items;
            }
            
        }

        #endregion

        #region properties-text

        [
            Category("Appearance"),
            DefaultValue(""),
            Description("Gets or sets a value indicating text to render."),
            MenuProperty(true),
        ]

        public string Text
        {
            // Unset text reads as an empty string, not null.
            get { return attributeValue("Text"); }
            set { ViewState["Text"] = value; }
        }

        [
           Category("Appearance"),
           DefaultValue(typeof(TextAlign), "Left"),
           Description("Gets or sets a TextAlign value indicating alignment of text."),
           MenuProperty(true),
        ]

        public TextAlign TextAlign
        {
            // Returns Left when nothing is stored, matching the DefaultValue; a stored value is
            // cast back to TextAlign.
            get 
            {
                object tAlign = ViewState["TextAlign"];
                if (tAlign == null)
                {
                    return TextAlign.Left;
                }
                else
                {
                    return (TextAlign)tAlign;
                }
            }

            set { ViewState["TextAlign"] = value; }
        }

        [
           NotifyParentProperty(true),
           Category("Appearance"),
           PersistenceMode(PersistenceMode.InnerProperty),
           DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        ]
        public Padding TextPadding
        {
            // Getter only: the Padding object is created once in InitProperty and its four sides
            // are changed in place.
            get { return _textPad; }
        }

        [
            Category("Appearance"),
            DefaultValue(false),
            Description("Gets or sets a value that indicates whether the text can be wrapped."),
            MenuProperty(true),
        ]
        public bool TextWrap
        {
            // Booleans go through attributeBValue, so an unset flag reads as false.
            get { return attributeBValue("TextWrap", false); }
            set { ViewState["TextWrap"] = value; }
        }

        #endregion

        #region properties-style

        [
            Category("Appearance-Css"),
            DefaultValue("Item"),
            Description("Gets or sets a value indicating the default style for MenuItem."),
            MenuProperty(true),
        ]
        public string DefaultStyle
        {
            // Each style getter falls back to the same CSS class name given in its DefaultValue,
            // here Item. An unset style and an explicit Item therefore look alike to the
            // serializer.
            get { return attributeValue("DefaultStyle", "Item"); }
            set { ViewState["DefaultStyle"] = value; }
        }

        [
           Category("Appearance-Css"),
           DefaultValue("ItemFocus"),
           Description("Gets or sets a value indicating the style to use when the user moves the mouse on the MenuItem."),
           MenuProperty(true),
        ]

        public string FocusStyle
        {
            get { return attributeValue("FocusStyle", "ItemFocus"); }
            set { ViewState["FocusStyle"] = value; }
        }

        [
            Category("Appearance-Css"),
            DefaultValue("ItemClick"),
            Description("Gets or sets a value indicating the style to use when user clicks on the MenuItem."),
            MenuProperty(true),
        ]
        public string ClickStyle
        {
            get { return attributeValue("ClickStyle", "ItemClick"); }
            set { ViewState["ClickStyle"] = value; }

        }


        [
            Category("Appearance-Css"),
            DefaultValue("SelectedItem"),
            Description("Gets or sets a value indicating the style to use when MenuItem is selected."),
            MenuProperty(true),
        ]
        public string SelectedStyle
        {
            get { return attributeValue("SelectedStyle", "SelectedItem"); }
            set { ViewState["SelectedStyle"] = value; }
        }

        [
            Category("Appearance-Css"),
            DefaultValue("SelectedItemFocus"),
            Description("Gets or sets a value indicating the style to use when the user moves the mouse on Selected MenuItem."),
            MenuProperty(true),
        ]
        public string SelectedFocusStyle
        {
            get { return attributeValue("SelectedFocusStyle", "SelectedItemFocus"); }
            set { ViewState["SelectedFocusStyle"] = value; }

        }

        [
            Category("Appearance-Css"),
            DefaultValue("SelectedItemClick"),
            Description("Gets or sets a value indicating the style to use when user clicks on the Selected MenuItem."),
            MenuProperty(true),
        ]
        public string SelectedClickStyle
        {
            get { return attributeValue("SelectedClickStyle", "SelectedItemClick"); }
            set { ViewState["SelectedClickStyle"] = value; }
        }

        [
            Category("Appearance-Css"),
            DefaultValue("ItemDisabled"),
            Description("Gets or sets a value indicating the style to use when the MenuItem is disabled."),
            MenuProperty(true),
        ]
        public string DisabledStyle
        {
            get { return attributeValue("DisabledStyle", "ItemDisabled"); }
            set { ViewState["DisabledStyle"] = value; }
        }

        #endregion

        #region properties-Behavior

        [
            Category("Behavior"),
            DefaultValue(false),
            Description("Gets or set a value indicating whether to perform postback when user click on MenuItem."),
            MenuProperty(true),
        ]
        public bool PostBack
        {
            get { return attributeBValue("PostBack", false); }
            set { ViewState["PostBack"] = value; }
        }

        [
            Category("Behavior"),
            DefaultValue(false),
            Description("Gets or sets a value that indicates whether the MenuItem is checked. "),
            MenuProperty(true),
        ]
        public bool Checked
        {
            // Checked and Selected are separate flags, each false until set.
            get { return attributeBValue("Checked", false); }
            set { ViewState["Checked"] = value; }
        }

        [
             Category("Behavior"),
             DefaultValue(false),
             Description("Gets or sets a value that indicates whether the MenuItem should be rendered as separator."),
             MenuProperty(true),
        ]
        public bool IsSeparator
        {
            get { return attributeBValue("IsSeparator", false); }
            set { ViewState["IsSeparator"] = value; }
        }

        [
             Category("Behavior"),
             DefaultValue(false),
             Description("Gets or sets a value that indicates whether the MenuItem is selected."),
             MenuProperty(true),
        ]
        public bool Selected
        {
            get { return attributeBValue("Selected", false); }
            set { ViewState["Selected"] = value; }
        }

        [
            Category("Behavior"),
            DefaultValue(""),
            Description("Gets or sets the value."),
            MenuProperty(true),
        ]
        public string Value
        {
            // Stored and read back as a string; an unset value reads as empty.
            get { return attributeValue("Value"); }
            set { this.ViewState["Value"] = value; }
        }

        #endregion

        #region properties-Client-Events

        [
            Category("Client-Events"),
            DefaultValue(""),
            Description("Gets or sets the ClientID for the MenuItem. (You have to specify this value for if you require to use the client-side events for Menu.)"),
            MenuProperty(true),
        ]
        public string MenuClientID
        {
            set { this.ViewState["MenuClientID"] = value; }
            // Like the event handler names below, this is plain text in view state and reads as
            // empty when unset.
            get { return attributeValue("MenuClientID"); }
        }

        [
            Category("Client-Events"),
            DefaultValue(""),
            Description("Gets or sets the client-side method that will be fired before processing user's click on MenuItem. (For using the client-side events, you have to specify MenuClientID)"),
            MenuProperty(true),
        ]
        public string OnClientBeforeClick
        {
            set { this.ViewState["OnClientBeforeClick"] = value; }
            get { return attributeValue("OnClientBeforeClick"); }
        }

        [
            Category("Client-Events"),
            DefaultValue(""),
            Description("Gets or sets the client-side method that will be fired after the user click's on the MenuItem. (For using the client-side events, you have to specify MenuClientID)"),
            MenuProperty(true),
        ]
        public string OnClientAfterClick
        {
            set { this.ViewState["OnClientAfterClick"] = value; }
            get { return attributeValue("OnClientAfterClick"); }
        }

        [
            Category("Client-Events"),
            DefaultValue(""),
            Description("Gets or sets the client-side method that will be fired when the user moves mouse over the MenuItem. (For using the client-side events, you have to specify MenuClientID)"),
            MenuProperty(true),
        ]
        public string OnClientMouseOver
        {
            set { this.ViewState["OnClientMouseOver"] = value; }
            get { return attributeValue("OnClientMouseOver"); }
        }

        [
            Category("Client-Events"),
            DefaultValue(""),
            Description("Gets or sets the client-side method that will be fired when the user moves mouse out of the MenuItem. (For using the client-side events, you have to specify MenuClientID)"),
            MenuProperty(true),
        ]
        public string OnClientMouseOut
        {
            set { this.ViewState["OnClientMouseOut"] = value; }
            get { return attributeValue("OnClientMouseOut"); }
        }

        #endregion

        #region properties-Images

        /// <summary>
        /// The three image helpers are exposed getter-only, so designers and markup edit their
        /// contents in place. Their values live in this item's ViewState under wm3, wm4 and wm5.
        /// </summary>
        [
           Category("Image"),
           Description(""),
           NotifyParentProperty(true),
           PersistenceMode(PersistenceMode.InnerProperty),
           DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         ]
        public ImageInfo LeftIconInfo
        {
            get { return iLeftIcon; }
        }


        [
           Category("Image"),
           Description(""),
           NotifyParentProperty(true),
           PersistenceMode(PersistenceMode.InnerProperty),
           DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         ]
        public ImageInfo RightIconInfo
        {
            get { return iRightIcon; }
        }

        [
            Category("Image"),
            Description(""),
            NotifyParentProperty(true),
            PersistenceMode(PersistenceMode.InnerProperty),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        ]
        public ImageInfo ImageInfo
        {
            get { return iImage; }
        }

        #endregion

        #region properties-Navigate

        [
            Category("Navigate"),
            DefaultValue(""),
            Description("Gets or sets Url to Navigate after the user clicks on the MenuItem."),
            MenuProperty(true),
        ]
        public string NavigateUrl
        {
            // Empty string when unset, as for Target below.
            get { return attributeValue("NavigateUrl"); }
            set { ViewState["NavigateUrl"] = value; }
        }

        [
            Category("Navigate"),
            DefaultValue(""),
            Description("Gets or sets a value indicating navigate target."),
            MenuProperty(true),
        ]
        public string Target
        {
            get { return attributeValue("Target"); }
            set { ViewState["Target"] = value; }
        }

        #endregion

        #region IStateManager

        /// <summary>
        /// Routes the interface call to the override above, so the run-once guard applies either
        /// way.
        /// </summary>
        void IStateManager.TrackViewState()
        {
            TrackViewState();
        }

        bool IStateManager.IsTrackingViewState
        {
            get { return _isMarked; }
        }
        /// <summary>
        /// Packs state as a two-element array: index 0 holds this item's own view state and index 1
        /// the state of its child Items. The array is returned even when both slots are null, so
        /// LoadViewState must accept the same shape.
        /// </summary>
        object IStateManager.SaveViewState()
        {
            object state = base.SaveViewState();
            // The collection gathers its children's state itself through its IStateManager
            // implementation.
            object itemsState = ( (IStateManager)Items).SaveViewState();

            object[] ret = new object[2];
            ret[0] = state; 
            ret[1] = itemsState;

            return ret;
        }

        void IStateManager.LoadViewState(object state)
        { 
            // A null state skips loading, and anything that is not an object array makes this cast
            // throw. The order must match SaveViewState: own state first, then children.
            object[] arr = (object[])state;

            if (arr != null)
            {
                base.LoadViewState(arr[0]);
                ( (IStateManager)Items).LoadViewState(arr[1]);
            }
        }  
        
        #endregion

        #region methods

        /// <summary>
        /// Shorthand with an empty-string default, used by the string properties that have no named
        /// default.
        /// </summary>
        string attributeValue(string property)
        {
            return attributeValue(property, string.Empty);
        }

        /// <summary>
        /// Converts any stored object with ToString, so a non-string value still reads back as
        /// text; a missing key gives defaultValue.
        /// </summary>
        string attributeValue(string property , string defaultValue)
        {
            object temp = this.ViewState[property];
            if (temp == null)
            {
                return defaultValue;
            }
            else
            {
                return temp.ToString();
            }
        }

        /// <summary>
        /// Convert.ToBoolean accepts a stored bool and also the strings True or False in any case;
        /// any other string throws FormatException.
        /// </summary>
        bool attributeBValue(string property, bool defaultValue)
        {   
            object temp = this.ViewState[property];
            if (temp == null)
            {
                return defaultValue;
            }
            else
            {
                return Convert.ToBoolean(temp);
            }
            
        }
        #endregion

    }

}
