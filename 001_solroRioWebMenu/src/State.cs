namespace solroRio.WebMenu
{
	/// <summary>
	/// Menu State
	/// </summary>
	public enum State
	{
		/// <summary>
		/// AlwaysOpen
		/// </summary>
		AlwayOpen = 0,

		/// <summary>
		/// OpenDemand
		/// </summary>
		Open = 12,

		/// <summary>
		/// CloseDemand
		/// </summary>
		Close = 22
	}
}
