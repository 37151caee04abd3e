/*
 * Attribute for properties that marks whether a property is backed by the state bag. Yes and No
 * are shared, prebuilt instances, and Enabled reports the flag.
 */
using System;

namespace solroRio.WebMenu
{
	/// <summary>
	/// Marks properties of the menu and its settings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]

    public class MenuPropertyAttribute : Attribute
    {
        private bool _isStateBagProperty;
        public static readonly MenuPropertyAttribute No;
        public static readonly MenuPropertyAttribute Yes;
        static MenuPropertyAttribute()
        {
            No = new MenuPropertyAttribute(false);
            Yes = new MenuPropertyAttribute(true);
        }

        public MenuPropertyAttribute(bool isStateBagProperty)
        {
            _isStateBagProperty = isStateBagProperty;
        }

        /// <summary>
        /// Returns the flag given to the constructor: true for Yes and false for No.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _isStateBagProperty;
            }
        }
    }

}
