/*
 * Checks the WebMenu control apart from any page: saving and loading its XML layout, finding items
 * anywhere in the tree, and keeping item changes across postbacks. A postback is imitated by
 * saving view state from one menu, then building a fresh menu from the declared items, starting
 * tracking and loading the saved state into it. The declared items are rebuilt on every request,
 * so only what the state records can differ from them afterwards.
 */
using System;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using solroRio.WebMenu;
using Xunit;
using MenuItem = solroRio.WebMenu.MenuItem;

namespace WebMenu.Tests
{
	/// <summary>The control's view-state hooks, called in the order a page calls them.</summary>
	public class StatefulMenu : solroRio.WebMenu.WebMenu
	{
		public void Track() { TrackViewState(); }
		public object Save() { return SaveViewState(); }
		public void Restore(object state) { LoadViewState(state); }
	}

	public class MenuTests
	{
		static MenuItem Item(string text, params MenuItem[] children)
		{
			MenuItem item = new MenuItem();
			item.Text = text;
			// With no children passed, the params array is empty and the item is a leaf.
			item.Items.AddRange(children);
			return item;
		}

		/// <summary>The items a page's markup declares; the page builds them anew on each request.</summary>
		static StatefulMenu Declared()
		{
			StatefulMenu menu = new StatefulMenu();
			menu.Items.Add(Item("File", Item("Open"), Item("Close")));
			menu.Items.Add(Item("Edit", Item("Copy")));
			menu.Items.Add(Item("Help"));
			return menu;
		}

		static StatefulMenu PostBack(StatefulMenu before)
		{
			// The order follows a page's: build the declared items, start tracking, then load the
			// earlier state. State that is loaded before tracking starts would not be recorded for
			// the next save.
			object state = before.Save();
			StatefulMenu after = Declared();
			after.Track();
			after.Restore(state);
			return after;
		}

		static string Texts(MenuItems items)
		{
			StringBuilder sb = new StringBuilder();
			foreach (MenuItem item in items)
				sb.Append(item.Text).Append(item.Items.Count > 0 ? "(" + Texts(item.Items) + ")" : "").Append(' ');
			// Each item is followed by a space, so the trailing one is trimmed.
			return sb.ToString().Trim();
		}

		[Fact]
		public void LayoutRoundTripsThroughStream()
		{
			solroRio.WebMenu.WebMenu menu = new solroRio.WebMenu.WebMenu();
			menu.CloseDelay = 300;
			menu.SubMenuSettings.ItemFlow = Flow.Horizontal;
			MenuItem file = Item("File", Item("Open"), Item("Save"));
			file.NavigateUrl = "file.aspx";
			file.TextPadding.Left = Unit.Pixel(25);
			file.LeftIconInfo.urlDefault = "~/images/file.gif";
			file.LeftIconInfo.Width = Unit.Pixel(16);
			file.SubMenuSettings.Location = Location.Down;
			file.SubMenuSettings.ToggleSetting.ToggleType = ToggleType.CheckBox;
			menu.Items.Add(file);
			menu.Items.Add(Item("Help"));

			Stream stream = new MemoryStream();
			menu.SaveLayout(ref stream);
			string xml = Encoding.UTF8.GetString(((MemoryStream)stream).ToArray());
			// The test expects no TextAlign or ScrollStep entry in the saved XML, as neither
			// property was set.
			Assert.DoesNotContain("TextAlign", xml);
			Assert.DoesNotContain("ScrollStep", xml);

			stream.Position = 0;
			solroRio.WebMenu.WebMenu loaded = new solroRio.WebMenu.WebMenu();
			loaded.LoadLayout(ref stream);
			Assert.Equal("File(Open Save) Help", Texts(loaded.Items));
			Assert.Equal(300, loaded.CloseDelay);
			Assert.Equal(Flow.Horizontal, loaded.SubMenuSettings.ItemFlow);
			MenuItem back = loaded.Items[0];
			Assert.Equal("file.aspx", back.NavigateUrl);
			Assert.Equal(Unit.Pixel(25), back.TextPadding.Left);
			// Right was never set, yet it must load back as 10 pixels.
			Assert.Equal(Unit.Pixel(10), back.TextPadding.Right);
			Assert.Equal("~/images/file.gif", back.LeftIconInfo.urlDefault);
			Assert.Equal(Unit.Pixel(16), back.LeftIconInfo.Width);
			Assert.Equal(Location.Down, back.SubMenuSettings.Location);
			Assert.Equal(ToggleType.CheckBox, back.SubMenuSettings.ToggleSetting.ToggleType);
			// Loading must relink each child to its parent item, not just restore texts.
			Assert.Same(back, back.Items[0].ParentMenu);
		}

		[Fact]
		public void LayoutErrorsAreReportedAndKeepTheSavedFile()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			solroRio.WebMenu.WebMenu menu = new solroRio.WebMenu.WebMenu();
			menu.Items.Add(Item("File"));
			menu.SaveLayout(path, false);
			// A text cut in the middle of a surrogate pair cannot be written as XML.
			menu.Items.Add(Item("Save \ud83d"));
			Assert.ThrowsAny<Exception>(() => menu.SaveLayout(path, false));
			Stream stream = new MemoryStream();
			Assert.ThrowsAny<Exception>(() => menu.SaveLayout(ref stream));

			solroRio.WebMenu.WebMenu loaded = new solroRio.WebMenu.WebMenu();
			// The file still holds the first save, which shows that the failed save did not
			// overwrite or truncate it.
			loaded.LoadLayout(path, false);
			File.Delete(path);
			Assert.Equal("File", Texts(loaded.Items));
			Assert.ThrowsAny<Exception>(() => loaded.LoadLayout(path, false));
			Stream broken = new MemoryStream(Encoding.UTF8.GetBytes("<WebMenu><Root>"));
			// The stream holds XML whose elements are never closed, so loading it must throw.
			Assert.ThrowsAny<Exception>(() => loaded.LoadLayout(ref broken));
		}

		[Fact]
		public void FindsNestedItems()
		{
			solroRio.WebMenu.WebMenu menu = Declared();
			MenuItem copy = menu.Items[1].Items[0];
			copy.Value = "c";
			copy.NavigateUrl = "copy.aspx";
			copy.MenuClientID = "miCopy";
			Assert.Same(copy, menu.FindItemByText("Copy"));
			Assert.Same(copy, menu.FindItemByValue("c"));
			Assert.Same(copy, menu.FindItemByUrl("copy.aspx"));
			Assert.Same(copy, menu.FindItemByMenuId("miCopy"));
			Assert.Null(menu.FindItemByText("Paste"));
			// An empty text and a null value match nothing, even though some items have no value
			// set.
			Assert.Null(menu.FindItemByText(""));
			Assert.Null(menu.FindItemByValue(null));
		}

		[Fact]
		public void ChangesAfterTrackingSurviveAPostBack()
		{
			StatefulMenu menu = Declared();
			menu.Track();
			menu.Items[1].Items.Add(Item("Paste"));
			menu.Items[0].Items[1].Enabled = false;
			menu.Items[2].Text = "About";

			StatefulMenu after = PostBack(menu);
			Assert.Equal("File(Open Close) Edit(Copy Paste) About", Texts(after.Items));
			Assert.False(after.Items[0].Items[1].Enabled);
			// The item added after tracking must come back linked to its parent, Edit.
			Assert.Same(after.Items[1], after.Items[1].Items[1].ParentMenu);
		}

		[Fact]
		public void RemovedItemsStayRemovedAcrossPostBacks()
		{
			StatefulMenu menu = Declared();
			menu.Track();
			menu.Items.RemoveAt(0);
			// Removing an item sets ResetItems, so that the restore replaces the declared items
			// instead of merging with them.
			Assert.True(menu.ResetItems);

			// The second postback saves from a menu that was only restored, so the removal has to
			// be carried forward in its state as well.
			StatefulMenu after = PostBack(PostBack(menu));
			Assert.Equal("Edit(Copy) Help", Texts(after.Items));
		}

		[Fact]
		public void ItemsBuiltAtRunTimeComeBackOnAnEmptyMenu()
		{
			StatefulMenu menu = new StatefulMenu();
			menu.Track();
			menu.Items.Add(Item("Date", Item("Day")));
			object state = menu.Save();
			StatefulMenu after = new StatefulMenu();
			after.Track();
			// The new menu declares no items, so every item here comes from the saved state alone.
			after.Restore(state);
			Assert.Equal("Date(Day)", Texts(after.Items));
		}
	}
}
