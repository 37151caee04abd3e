namespace solroRio.WebMenu
{
	/// <summary>
	/// Animation type
	/// </summary>
	public enum AniType
	{
		/// <summary>
		/// None
		/// </summary>
		None = 0,

		/// <summary>
		/// Slide
		/// </summary>
		Slide = 1
	}
}
