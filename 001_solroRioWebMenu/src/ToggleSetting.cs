namespace solroRio.WebMenu
{
	using System;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Drawing.Design;
	
	/// <summary>
	/// Groups the toggle image settings under one expandable node in the property grid. Every value
	/// lives in the owning control's view state under a key prefix, so the settings survive
	/// postbacks with the control.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ToggleSetting
	{
		private PrefixedStateBag viewstate;
		
		/// <summary>
		/// Only the owning control creates this, handing in its own StateBag and a prefix that
		/// keeps these keys apart from the control's other entries.
		/// </summary>
		internal ToggleSetting(string prefix, StateBag vs)
		{
			viewstate = new PrefixedStateBag(prefix, vs);
		}

		///<summary>
		///    Gets or sets the height of toggle image in pixel. This property is required for rendering image.</summary>
		[
		System.ComponentModel.Description("Gets or sets the height of toggle image in pixel. This property is required for rendering image."),
		MenuProperty(true),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.DefaultValue(typeof(Unit), "")
		]
		public Unit Height
		{
			get
			{
				object val = viewstate["Height"];
				// An unset height reads as Unit.Empty, which matches the DefaultValue so the
				// designer does not persist it.
				return val == null ? Unit.Empty : (Unit)val;
			}
			set
			{
                // Only pixel units are accepted. A value such as 50% or 2em throws here and leaves
                // the stored height unchanged, so Unit.Empty (whose type is Pixel) is the only way
                // to clear it.
                if (value.Type != UnitType.Pixel)
					throw new Exception("Height should be specified in pixels.");
				viewstate["Height"] = value;
			}
		}
		
		///<summary>
		///    Gets or sets the width of toggle image in pixel. This property is required for rendering image.</summary>
		[
		System.ComponentModel.Description("Gets or sets the width of toggle image in pixel. This property is required for rendering image."),
		MenuProperty(true),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.DefaultValue(typeof(Unit), "")
		]
		public Unit Width
		{
			get
			{
				object val = viewstate["Width"];
				return val == null ? Unit.Empty : (Unit)val;
			}
			set
			{
                // The same pixel rule as Height applies here, and a rejected width is never
                // stored.
                if (value.Type != UnitType.Pixel)
					throw new Exception("Width should be specified in pixels.");
				viewstate["Width"] = value;
			}
		}
		
		///<summary>
		///    Gets or sets the path to an image to display when the toggle MenuItem is selected state.</summary>
		[
		System.ComponentModel.Description("toggle MenuItem is selected state."),
		MenuProperty(true),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.DefaultValue("")
		]
		public string urlOn
		{
			get
			{
				object val = viewstate["urlOn"];
				// An unset URL reads as an empty string rather than null, so callers can test
				// Length without a null check.
				return val == null ? string.Empty : val.ToString();
			}
			set
			{
				viewstate["urlOn"] = value;
			}
		}
		///<summary>
		///    Gets or sets the path to an image to display when the toggle MenuItem is unselected state.</summary>
		[
		System.ComponentModel.Description("Gets or sets the path to an image to display when the toggle MenuItem is unselected state."),
		MenuProperty(true),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.DefaultValue("")
		]
		public string urlOff
		{
			get
			{
				object val = viewstate["urlOff"];
				return val == null ? string.Empty : val.ToString();
			}
			set
			{
				viewstate["urlOff"] = value;
			}
		}
		///<summary>
		///    Gets or sets the path to an image to display when the toggle MenuItem is disabled.</summary>
		[
		System.ComponentModel.Description("Gets or sets the path to an image to display when the toggle MenuItem is disabled."),
		MenuProperty(true),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.DefaultValue("")
		]
		public string urlDisabled
		{
			get
			{
				object val = viewstate["urlDisabled"];
				return val == null ? string.Empty : val.ToString();
			}
			set
			{
				viewstate["urlDisabled"] = value;
			}
		}
		
		///<summary>
		///    Gets or sets the toggle type of MenuItem (checkbox or radio) represented by ToggleType.</summary>
		[
		System.ComponentModel.Description("Gets or sets the toggle type of MenuItem (checkbox or radio) represented by ToggleType."),
		MenuProperty(true),
		System.ComponentModel.NotifyParentProperty(true),
		System.ComponentModel.DefaultValue(typeof(ToggleType), "None")
		]
		public ToggleType ToggleType
		{
			get
			{
				object val = viewstate["ToggleType"];
				// With no stored value the entry behaves as ToggleType.None.
				return val == null ? ToggleType.None : (ToggleType)val;
			}
			set
			{
				viewstate["ToggleType"] = value;
			}
		}

		/// <summary>
		/// Returning an empty string keeps the collapsed row in the property grid blank instead of
		/// showing the type name.
		/// </summary>
		public override string ToString()
		{
			return "";
		}
	}
}
