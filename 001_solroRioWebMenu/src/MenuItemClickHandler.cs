/*
 * Defines the method signature for handlers of menu item click events.
 */
namespace solroRio.WebMenu
{
	public delegate void MenuItemClickHandler(object sender, MenuItemClickEventArgs e);
}
