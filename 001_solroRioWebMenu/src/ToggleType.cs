namespace solroRio.WebMenu
{
	/// <summary>
	/// Toggle type
	/// </summary>
	public enum ToggleType
	{
		/// <summary>
		/// None
		/// </summary>
		None = 0,

		/// <summary>
		/// Checkbox
		/// </summary>
		CheckBox = 1,

		/// <summary>
		/// Radiobutton
		/// </summary>
		RadioButton = 2
	}
}
