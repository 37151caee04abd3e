namespace solroRio.WebMenu
{
	/// <summary>
	/// Menu item flow
	/// </summary>
	public enum Flow
	{
		/// <summary>
		/// Vertical
		/// </summary>
		Vertical = 0,

		/// <summary>
		/// Horizontal
		/// </summary>
		Horizontal = 1
	}
}
