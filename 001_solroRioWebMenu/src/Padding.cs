/*
 * Holds the four side paddings of a menu item's text in a prefixed slice of its owner's StateBag.
 * Only pixel units are accepted. An unset side returns 10px for left and right and 0px for top and
 * bottom.
 */
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace solroRio.WebMenu
{
    /// <summary>
    /// Expandable in the property grid, so each side can be edited as a nested property.
    /// </summary>
    [
      TypeConverter(typeof(ExpandableObjectConverter)),
    ]
    public class Padding
    {
        /// <summary>
        /// All reads and writes go through this wrapper under the constructor's prefix; the Padding
        /// object holds no value itself.
        /// </summary>
        PrefixedStateBag _fields;

        /// <summary>
        /// prefix is the key prefix that keeps these four entries apart from other helpers in the
        /// same StateBag.
        /// </summary>
        internal Padding(string prefix, StateBag viewState)
        {
            _fields = new PrefixedStateBag(prefix, viewState);
        }

        [
            MenuProperty(true),
            DefaultValue(typeof(Unit), "10px"),
            Description("Gets or sets the left padding in pixel."),
        ]
        public Unit Left
        {
            get
            {
                object value = _fields["Left"];
                if (value == null)
                {
                    // An unset side returns 10px, the same as DefaultValue, so IsValueToWrite
                    // compares 10px with 10px and leaves the side out of the XML.
                    return Unit.Pixel(10);
                }
                else
                {
                    return (Unit)value;
                }
            }
            set
            {
                // Every side checks its value with MenuBase.ValidatePixelUnit ahead of the store,
                // unlike ImageInfo, which checks the unit type inline.
                MenuBase.ValidatePixelUnit(value);
                _fields["Left"] = value; 
            }
        }

        [
            MenuProperty(true),
            DefaultValue(typeof(Unit), "10px"),
            Description("Gets or sets the right padding in pixel."),
        ]
        public Unit Right
        {
            get
            {
                object value = _fields["Right"];
                if (value == null)
                {
                    return Unit.Pixel(10);
                }
                else
                {
                    return (Unit)value;
                }
            }
            set
            {
                MenuBase.ValidatePixelUnit(value);
                _fields["Right"] = value;
            }
        }

        [
            MenuProperty(true),
            DefaultValue(typeof(Unit), "0px"),
            Description("Gets or sets the top padding in pixel."),
        ]
        public Unit Top
        {
            get
            {
                object value = _fields["Top"];
                if (value == null)
                {
                    // Top and Bottom default to 0px instead of 10px, again matching their
                    // DefaultValue.
                    return Unit.Pixel(0);
                }
                else
                {
                    return (Unit)value;
                }
            }
            set
            {
                MenuBase.ValidatePixelUnit(value);
                _fields["Top"] = value;
            }
        }

        [
              MenuProperty(true),
              DefaultValue(typeof(Unit), "0px"),
              Description("Gets or sets the bottom padding in pixel.")
        ]
        public Unit Bottom
        {
            get
            {
                object value = _fields["Bottom"];
                if (value == null)
                {
                    return Unit.Pixel(0);
                }
                else
                {
                    return (Unit)value;
                }
            }
            set
            {
                MenuBase.ValidatePixelUnit(value);
                _fields["Bottom"] = value;
            }
        }

        /// <summary>
        /// Returns an empty string, so the object has no text summary when shown through ToString.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

    }
}
