/*
 * Drives the menu builder dialog as a user would, to check that the menu's items and the dialog's
 * tree view change together. Each test starts from a menu of A(A1 A2) B C, because xUnit builds a
 * new instance per test and disposes it afterwards. The helpers reach the dialog's private
 * controls by field name through reflection. Selecting nodes and clicking buttons changes the
 * model, and the tests then compare the model and the tree through one shared text form. Where a
 * click opens a modal window, a polling timer answers that window from inside its message loop.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using solroRio.WebMenu;
using solroRio.WebMenu.Design;
using Xunit;
using MenuItem = solroRio.WebMenu.MenuItem;

namespace WebMenu.Tests
{
	/// <summary>The menu builder dialog, in a real window (run under Xvfb).</summary>
	public class DesignerTests : IDisposable
	{
		readonly solroRio.WebMenu.WebMenu menu = new solroRio.WebMenu.WebMenu();
		readonly WebMenuDesigner dialog;
		readonly TreeView tree;

		public DesignerTests()
		{
			MenuItem a = new MenuItem { Text = "A" };
			a.Items.Add(new MenuItem { Text = "A1" });
			a.Items.Add(new MenuItem { Text = "A2" });
			menu.Items.Add(a);
			menu.Items.Add(new MenuItem { Text = "B" });
			menu.Items.Add(new MenuItem { Text = "C" });
			// The dialog is shown modelessly, so the constructor returns and its controls exist
			// for the tests to drive.
			dialog = new WebMenuDesigner(menu);
			dialog.Show();
			tree = Field<TreeView>(dialog, "treeViewMenu");
		}

		public void Dispose()
		{
			dialog.Dispose();
		}

		static T Field<T>(object o, string name)
		{
			// Reads a private instance field by name. GetField returns null for a wrong name, so a
			// renamed control fails here with a NullReferenceException.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		void Click(string button)
		{
			Field<Button>(dialog, button).PerformClick();
		}

		/// <summary>
		/// Each index descends one level, so Select(0, 1) picks A2 under A. An empty path leaves
		/// the node null and clears the selection.
		/// </summary>
		void Select(params int[] path)
		{
			TreeNodeCollection nodes = tree.Nodes;
			TreeNode node = null;
			foreach (int i in path)
			{
				node = nodes[i];
				nodes = node.Nodes;
			}
			tree.SelectedNode = node;
		}

		/// <summary>
		/// Renders nesting with parentheses, as in "A(A1 A2) B C", so one string describes a whole
		/// tree.
		/// </summary>
		static string Texts(MenuItems items)
		{
			return string.Join(" ", items.Cast<MenuItem>().Select(i => i.Text + (i.Items.Count > 0 ? "(" + Texts(i.Items) + ")" : "")));
		}

		static string Texts(TreeNodeCollection nodes)
		{
			return string.Join(" ", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "(" + Texts(n.Nodes) + ")" : "")));
		}

		/// <summary>
		/// Both views must agree, so a button that updated only the tree or only the items fails.
		/// </summary>
		void AssertTree(string expected)
		{
			Assert.Equal(expected, Texts(menu.Items));
			Assert.Equal(expected, Texts(tree.Nodes));
		}

		string Enabled()
		{
			// "buttonMove" is 10 characters long, so index 10 is the direction letter. For
			// example, "-D--" means that only Move Down is enabled.
			return string.Concat(new[] { "buttonMoveUp", "buttonMoveDown", "buttonMoveLeft", "buttonMoveRight" }
				.Select(b => Field<Button>(dialog, b).Enabled ? b.Substring(10, 1) : "-"));
		}

		[Fact]
		public void AddsRootsAndSubmenusAndRemoves()
		{
			Click("buttonAddMenu");
			Assert.Same(menu.Items[3], tree.SelectedNode.Tag);
			Click("buttonAddSubmenu");
			Select(0, 0);
			Click("buttonRemoveMenu");
			// The added root appears as "New Root" and its submenu item as "New Item". Removing
			// the selected A1 leaves A with only A2.
			AssertTree("A(A2) B C New Root(New Item)");
			Assert.Same(menu.Items[3], menu.Items[3].Items[0].ParentMenu);
		}

		[Fact]
		public void MovesChangeItemsAndTreeAlike()
		{
			Select(1);
			Click("buttonMoveUp");
			AssertTree("B A(A1 A2) C");
			Click("buttonMoveDown");
			AssertTree("A(A1 A2) B C");
			Select(2);
			// Moving left puts C inside its previous sibling B, and the selection follows C to its
			// new node. Moving right then brings it back out to the root level, after B.
			Click("buttonMoveLeft");
			AssertTree("A(A1 A2) B(C)");
			Assert.Same(tree.Nodes[1].Nodes[0], tree.SelectedNode);
			Click("buttonMoveRight");
			AssertTree("A(A1 A2) B C");
		}

		[Fact]
		public void MoveButtonsFollowThePosition()
		{
			Select(0);
			// A is the first root, so it has no sibling above to move up past or into, and no
			// parent to move out to.
			Assert.Equal("-D--", Enabled());
			Select(2);
			Assert.Equal("U-L-", Enabled());
			Select(0, 1);
			Assert.Equal("U-LR", Enabled());
			Select(0, 0);
			Click("buttonRemoveMenu");
			Select(0, 0);
			// After A1 is removed, A2 is A's only child, so it can only move out to the root
			// level.
			Assert.Equal("---R", Enabled());
		}

		[Fact]
		public void ATextEditInTheGridShowsOnTheNode()
		{
			Select(1);
			PropertyGrid grid = Field<PropertyGrid>(dialog, "propertyGrid");
			GridItem root = grid.SelectedGridItem;
			while (root.Parent != null)
				root = root.Parent;
			// The property grid's items are searched from the root by label, because the selected
			// grid item need not be the Text row.
			GridItem text = All(root).First(g => g.Label == "Text");
			object[] args = { "Renamed", null };
			// The value is written through the grid item's SetValue method, found by reflection,
			// so the change goes through the grid and not directly through the item.
			text.GetType().GetMethod("SetValue", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(text, args);
			Assert.Equal("Renamed", menu.Items[1].Text);
			Assert.Equal("Renamed", tree.Nodes[1].Text);
			Select(2);
			Click("buttonRemoveMenu");
			// Removing the selected item must also clear the grid, which would otherwise still
			// show the removed item.
			Assert.Null(grid.SelectedObject);
		}

		static System.Collections.Generic.IEnumerable<GridItem> All(GridItem item)
		{
			yield return item;
			foreach (GridItem child in item.GridItems)
				foreach (GridItem g in All(child))
					yield return g;
		}

		[Fact]
		public void ExportAsXmlWritesALayoutThatLoadsBack()
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml");
			Select(1);
			// B moves into A, so the exported layout should read A(A1 A2 B) C.
			Click("buttonMoveLeft");
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				Form save = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Save As");
				if (save == null)
					return;
				timer.Stop();
				save.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = path;
				save.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
			};
			timer.Start();
			// The click does not return until the Save As window closes. The timer, ticking in
			// that window's message loop, types the path into the empty file-name box and presses
			// Save.
			Click("buttonExportXml");
			timer.Dispose();

			solroRio.WebMenu.WebMenu loaded = new solroRio.WebMenu.WebMenu();
			loaded.LoadLayout(path, false);
			System.IO.File.Delete(path);
			Assert.Equal("A(A1 A2 B) C", Texts(loaded.Items));
		}

		[Theory]
		[InlineData("buttonOK", true)]
		[InlineData("buttonCancel", false)]
		public void TheComponentEditorOpensTheDialogAndReportsOK(string button, bool confirmed)
		{
			// The fixture's own dialog is closed, so that the only visible WebMenuDesigner is the
			// one that EditComponent opens.
			dialog.Close();
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				WebMenuDesigner open = Application.OpenForms.OfType<WebMenuDesigner>().FirstOrDefault(f => f.Visible);
				if (open == null)
					return;
				timer.Stop();
				// A's children are stripped from the text, leaving only the three roots to check.
				Assert.Equal("A B C", Texts(Field<TreeView>(open, "treeViewMenu").Nodes).Replace("(A1 A2)", ""));
				Field<Button>(open, button).PerformClick();
			};
			timer.Start();
			Assert.Equal(confirmed, new MenuComponentEditor().EditComponent(menu));
			timer.Dispose();
		}
	}
}
