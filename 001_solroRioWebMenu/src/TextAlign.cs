namespace solroRio.WebMenu
{
	/// <summary>
	///  Text align
	/// </summary>
	public enum TextAlign
	{
		/// <summary>
		/// Left align
		/// </summary>
		Left = 0,

		/// <summary>
		/// Center align
		/// </summary>
		Center = 1,

		/// <summary>
		/// Right align
		/// </summary>
		Right = 2
	}
}
