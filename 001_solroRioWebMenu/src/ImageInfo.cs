/*
 * Groups the image paths and pixel size for one menu item image. Every value is kept in a StateBag
 * owned by another control, under a key prefix, so the values are stored and saved with that
 * owner's view state. The size setters reject any unit that is not in pixels. The getters return
 * an empty Unit or an empty string when nothing is stored. Each property carries
 * MenuProperty(true), which is what the XML serializer checks when it chooses what to write.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;


namespace solroRio.WebMenu
{
    /// <summary>
    /// The expandable converter lets a designer property grid open the nested properties in place.
    /// </summary>
    [
        TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)),
    ]
    public class ImageInfo
    {
        /// <summary>
        /// All reads and writes go through this wrapper under the constructor's prefix, so two
        /// ImageInfo objects on one StateBag keep separate entries when they are built with
        /// different prefixes.
        /// </summary>
        PrefixedStateBag _fields;

        /// <summary>
        /// Internal, so only code in this assembly creates one. The caller supplies both its own
        /// StateBag and a prefix that its other helpers do not use.
        /// </summary>
        internal ImageInfo(string prefix, StateBag viewState)
        {
            _fields = new PrefixedStateBag(prefix, viewState);
        }

        [
            NotifyParentProperty(true),
            DefaultValue(typeof(Unit), ""),
            Description("Gets or sets the height of image in pixel. This property is required for rendering."),
            MenuProperty(true),
        ]
        public Unit Height
        {
            get
            {
                object value = this._fields["Height"];
                // An unset height reads as Unit.Empty, which matches the DefaultValue of an empty
                // string.
                if (value == null)
                {
                    return System.Web.UI.WebControls.Unit.Empty;
                }
                return (System.Web.UI.WebControls.Unit)value;
            }
            set
            {
                    // Only pixel units are accepted. Unit.Pixel(16) is stored, while a value such
                    // as 50% or 2em throws before anything is written, so the old value stays in
                    // place.
                    if (value.Type != UnitType.Pixel)
                    {
                        throw new Exception("Height should be specified in pixels.");
                    }
                    this._fields["Height"] = value;
            }
        }

        [
            NotifyParentProperty(true),
            DefaultValue(typeof(Unit), ""),
            Description("Gets or sets the width of image in pixel. This property is required for rendering."),
            MenuProperty(true),
        ]
        public Unit Width
        {
            get
            {
                object value = this._fields["Width"];
                if (value == null)
                {
                    return System.Web.UI.WebControls.Unit.Empty;
                }
                return (System.Web.UI.WebControls.Unit)value;
            }
            set
            {
                    // Same pixel-only rule as Height, so a Width of 100% throws.
                    if (value.Type != UnitType.Pixel)
                    {
                        throw new Exception("Width should be specified in pixels.");
                    }
                    this._fields["Width"] = value;
            }
        }

        [
            NotifyParentProperty(true),
            DefaultValue(""),
            Description("Gets or sets the path to default image for the MenuItem."),
            MenuProperty(true),
        ]

        public string urlDefault
        {
            get
            {
                // An unset path reads as an empty string, never null. That equals the
                // DefaultValue, so such a path is not written out as XML.
                return attributeValue("urlDefault", "");
            }
            set
            {
                this._fields["urlDefault"] = value;
            }
        }

        [
            NotifyParentProperty(true),
            DefaultValue(""),
            Description("Gets or sets the path to an image to display when the user moves the mouse over MenuItem."),
            MenuProperty(true),
        ]

        public string urlFocus
        {
            get
            {
                return attributeValue("urlFocus", "");
            }
            set
            {
                this._fields["urlFocus"] = value;
            }
        }

        [
            NotifyParentProperty(true),
            DefaultValue(""),
            Description("Gets or sets the path to an image to display when the user clicks the MenuItem."),
            MenuProperty(true),
        ]

        public string urlClick
        {
            get
            {
                return attributeValue("urlClick", "");
            }
            set
            {
                this._fields["urlClick"] = value;
            }
        }

        [
            NotifyParentProperty(true),
            DefaultValue(""),
            Description("Gets or sets the path to an image to display when the MenuItem is selected."),
            MenuProperty(true),
        ]

        public string urlSelected
        {
            get
            {
                return attributeValue("urlSelected", "");
            }
            set
            {
                this._fields["urlSelected"] = value;
            }
        }

        [
            NotifyParentProperty(true),
            DefaultValue(""),
            Description("Gets or sets the path to an image to display when the user moves the mouse over selected MenuItem"),
            MenuProperty(true),
        ]

        public string urlSelectedFocus
        {
            get
            {
                return attributeValue("urlSelectedFocus", "");
            }
            set
            {
                this._fields["urlSelectedFocus"] = value;
            }
        }

        [
            NotifyParentProperty(true),
            DefaultValue(""),
            Description("Gets or sets the path to an image to display when the user clicks a selected MenuItem."),
            MenuProperty(true),
        ]

        public string urlSelectedClick
        {
            get
            {
                return attributeValue("urlSelectedClick", "");
            }
            set
            {
                this._fields["urlSelectedClick"] = value;
            }
        }

        [
            NotifyParentProperty(true),
            DefaultValue(""),
            Description("Gets or sets the path to an image to display when the MenuItem is disabled."),
            MenuProperty(true),
        ]

        public string urlDisabled
        {
            get
            {
                return attributeValue("urlDisabled", "");
            }
            set
            {
                this._fields["urlDisabled"] = value;
            }
        }

        /// <summary>
        /// Returns an empty string, so anything that displays the object through ToString shows no
        /// summary text.
        /// </summary>
        public override string ToString()
        {
            return "";
        }


        /// <summary>
        /// Returns the stored value's ToString result, or defaultValue when the key holds nothing.
        /// Every URL property reads through here with an empty default.
        /// </summary>
        string attributeValue(string property, string defaultValue)
        {
            object value = this._fields[property];
            if (value == null)
            {
                return defaultValue;
            }
            return value.ToString();
        }


    }

}
