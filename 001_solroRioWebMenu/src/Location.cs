namespace solroRio.WebMenu
{
	/// <summary>
	/// Position of sub menu related to its parent menu
	/// </summary>
	public enum Location
	{
		/// <summary>
		/// Auto
		/// </summary>
		Auto = 0,

		/// <summary>
		/// Right
		/// </summary>
		Right = 1,

		/// <summary>
		/// Left
		/// </summary>
		Left = 2,

		/// <summary>
		/// Up
		/// </summary>
		Up = 3,

		/// <summary>
		/// Down
		/// </summary>
		Down = 4
	}
	
}
