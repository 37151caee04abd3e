namespace solroRio.WebMenu
{
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    /// <summary>
    /// Settings applied to the sub-menus.
    /// </summary>
    /// 
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SubMenuSettings
    {
        private PrefixedStateBag _setting;
        private ToggleSetting _toggleSetting;

        /// <summary>
        /// Constructor 
        /// </summary>
        internal SubMenuSettings(string prefix, StateBag bag)
        {
            _setting = new PrefixedStateBag(prefix, bag);
            // The ToggleSetting prefix adds "0". Setting keys here start with a letter, so its
            // keys cannot collide with these; for example "10Height" and "1Height" stay apart.
            _toggleSetting = new ToggleSetting(prefix + "0", bag);
        }

        /// <summary>
        /// Gets or sets a value that indicates height of Sub-Menu in pixel.
        /// </summary>
        [MenuProperty(true), Description("Gets or sets a value that indicates height of Sub-Menu in pixel."), NotifyParentProperty(true), DefaultValue(typeof(Unit), "")]
        public virtual Unit Height
        {
            get
            {
                object objvalue = _setting["Height"];
                return (objvalue == null) ? Unit.Empty : (Unit)objvalue;
            }
            set
            {
                // Only pixel units are accepted; any other unit type throws.
                if (value.Type != UnitType.Pixel)
                {
                    throw new Exception("Height should be specified in pixels.");
                }

                _setting["Height"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates width of Sub-Menu in pixel.
        /// </summary>
        [MenuProperty(true), Description("Gets or sets a value that indicates width of Sub-Menu in pixel."), DefaultValue(typeof(Unit), "150px"), NotifyParentProperty(true)]
        public virtual Unit Width
        {

            get
            {
                object objvalue = _setting["Width"];
                // When unset, the width is 150px, which matches the DefaultValue so that the
                // default is not written to markup.
                return (objvalue == null) ? Unit.Pixel(150) : (Unit)objvalue;
            }
            set
            {
                if (value.Type != UnitType.Pixel)
                {
                    throw new Exception("Width should be specified in pixels.");
                }

                _setting["Width"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value represented by Flow, that indicates arrangement direction of menu items.
        /// </summary>
        [MenuProperty(true), DefaultValue(typeof(Flow), "Vertical"), NotifyParentProperty(true), Description("Gets or sets a value represented by Flow, that indicates arrangement direction of menu items.")]
        public Flow ItemFlow
        {
            get
            {
                object objvalue = _setting["ItemFlow"];
                return (objvalue == null) ? Flow.Vertical : (Flow)objvalue;
            }
            set
            {
                _setting["ItemFlow"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether to show scroll bar.
        /// </summary>
        [DefaultValue(false), NotifyParentProperty(true), MenuProperty(true), Description("Gets or sets a value that indicates whether to show scroll bar.")]
        public bool ShowScrollBar
        {
            get
            {
                // The stored key is "Scroll" and not the property name; other keys here are
                // shortened in the same way.
                object objvalue = _setting["Scroll"];
                return (objvalue == null) ? false : Convert.ToBoolean(objvalue);
            }
            set
            {
                _setting["Scroll"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value represented by Location, that indicates location of sub-menu relative to the parent menu. 
        /// </summary>
        [DefaultValue(typeof(Location), "Auto"), NotifyParentProperty(true), Description("Gets or sets a value represented by Location, that indicates location of sub-menu relative to the parent menu."), MenuProperty(true)]
        public Location Location
        {
            get
            {
                object objvalue = _setting["Location"];
                return (objvalue == null) ? Location.Auto : (Location)objvalue;
            }
            set
            {
                _setting["Location"] = value;
            }
        }

        /// <summary>
        /// Gets a value represented by State, that indicates state of sub-menu.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public State State
        {
            get
            {
                // Always Close; the value is not stored in the bag.
                return State.Close;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates MenuItem Spacing in pixel.
        /// </summary>
        [MenuProperty(true), DefaultValue(typeof(System.Web.UI.WebControls.Unit), "2px"), Description("Gets or sets a value that indicates MenuItem Spacing in pixel.")]
        public System.Web.UI.WebControls.Unit MenuItemSpacing
        {
            get
            {
                object val = _setting["miSpacing"];
                return (val == null) ? Unit.Pixel(2) : (System.Web.UI.WebControls.Unit)val;
            }
            set
            {
                // Throws for units that are not pixels, like Height and Width above.
                MenuBase.ValidatePixelUnit(value);
                _setting["miSpacing"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value represented by AniType, that indicates type of animation used.
        /// </summary>
        [DefaultValue(typeof(AniType), "Slide"), NotifyParentProperty(true), MenuProperty(true), Description("Gets or sets a value represented by AniType, that indicates type of animation used.")]
        public AniType AnimationType
        {
            get
            {
                object val = _setting["AniType"];
                return (val == null) ? AniType.Slide : (AniType)val;
            }
            set
            {
                _setting["AniType"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value represented by AniDirection, indicating direction in which sub-menu will open.
        /// </summary>
        [MenuProperty(true), Description("Gets or sets a value represented by AniDirection, indicating direction in which sub-menu will open."), NotifyParentProperty(true), DefaultValue(typeof(AniDirection), "Auto")]
        public AniDirection AnimationDirection
        {
            get
            {
                object val = _setting["AniDirection"];
                return (val == null) ? AniDirection.Auto : (AniDirection)val;
            }
            set
            {
                _setting["AniDirection"] = value;
            }
        }


        /// <summary>
        /// Gets or sets a value that indicates duration of animation.
        /// </summary>
        [NotifyParentProperty(true), DefaultValue(600), MenuProperty(true), Description("Gets or sets a value that indicates duration of animation.")]
        public int AnimationDuration
        {
            get
            {
                object val = _setting["AniDuration"];
                return (val == null) ? 600 : (int)val;
            }
            set
            {
                _setting["AniDuration"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value represented by AniTimeScale, that indicates animation effect.
        /// </summary>
        [MenuProperty(true), NotifyParentProperty(true), Description("Gets or sets a value represented by AniTimeScale, that indicates animation effect."), DefaultValue(typeof(AniTimeScale), "Linear")]
        public AniTimeScale AnimationTimeScale
        {
            get
            {
                object val = _setting["AniTimeScale"];
                return (val == null) ? AniTimeScale.Linear : (AniTimeScale)val;
            }
            set
            {
                _setting["AniTimeScale"] = value;
            }
        }

        [NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty), Description("")]
        public ToggleSetting ToggleSetting
        {
            get
            {
                return _toggleSetting;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates CSS-Class used for Sub-Menu.
        /// </summary>

        [NotifyParentProperty(true), DefaultValue("Group"), MenuProperty(true), Description("Gets or sets a value that indicates CSS-Class used for Sub-Menu.")]
        public string cssClass
        {
            get
            {
                object val = _setting["cssClass"];
                return (val == null) ? "Group" : val.ToString();
            }
            set
            {
                _setting["cssClass"] = value;
            }
        }

        [DefaultValue(false), NotifyParentProperty(true), MenuProperty(true), Description("Gets or sets a value that indicates whether to render the menu as ContextMenu.")]
        public bool IsContextMenu
        {
            get
            {
                object val = _setting["IsContextMenu"];
                return (val == null) ? false : Convert.ToBoolean(val);
            }
            set
            {
                _setting["IsContextMenu"] = value;
            }
        }

        [DefaultValue(true), MenuProperty(true), NotifyParentProperty(true), Description("Gets or sets a value that indicates whether to close the Sub-Menu after user clicks on MenuItem.")]
        public bool OnClickClose
        {
            get
            {
                object val = _setting["OnClickClose"];
                return (val == null) ? true : Convert.ToBoolean(val);
            }

            set
            {
                _setting["OnClickClose"] = value;
            }
        }

        /// <summary>
        /// Returns an empty string, so the property grid shows no text next to the expandable node.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }


}
