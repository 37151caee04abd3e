namespace solroRio.WebMenu.Design
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;
	using MenuItem = solroRio.WebMenu.MenuItem;
	
	/// <summary>
	/// Summary description for WebMenuDesigner.
	/// </summary>
	internal class WebMenuDesigner : System.Windows.Forms.Form 
	{
		private MenuItems menuItems;
		private WebMenu webMenu;
		
		#region Form Controls
		private System.Windows.Forms.TreeView treeViewMenu;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.Button buttonAddMenu;
		private System.Windows.Forms.Button buttonAddSubmenu;
		private System.Windows.Forms.Button buttonRemoveMenu;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonMoveUp;
		private System.Windows.Forms.Button buttonMoveDown;
		private System.Windows.Forms.Button buttonMoveLeft;
		private System.Windows.Forms.Button buttonMoveRight;
		private System.Windows.Forms.Button buttonExportXml;
		#endregion
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		
		#region Constructor
		/// <summary>
		/// Works directly on the control's live Items collection, so edits are made in place as
		/// they happen. Cancel closes the dialog but does not undo them.
		/// </summary>
		internal WebMenuDesigner(WebMenu menu)
		{
			Initialize(menu);
		}

		private void Initialize(WebMenu menu)
		{
			InitializeComponent();
			
			// Adds a suffix to the title from the helper. The designer text set in
			// InitializeComponent must run first, or the suffix is overwritten.
			this.Text = this.Text + " - " + CryptoHelper.DecryptText();
			webMenu = menu;
			menuItems = webMenu.Items;
			
			LoadTree();
		}
		#endregion
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WebMenuDesigner));
			this.treeViewMenu = new System.Windows.Forms.TreeView();
			this.buttonAddMenu = new System.Windows.Forms.Button();
			this.buttonAddSubmenu = new System.Windows.Forms.Button();
			this.buttonRemoveMenu = new System.Windows.Forms.Button();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonMoveUp = new System.Windows.Forms.Button();
			this.buttonMoveDown = new System.Windows.Forms.Button();
			this.buttonMoveLeft = new System.Windows.Forms.Button();
			this.buttonMoveRight = new System.Windows.Forms.Button();
			this.buttonExportXml = new System.Windows.Forms.Button();

			this.SuspendLayout();
			//
			// treeViewMenu
			//
			this.treeViewMenu.ImageIndex = -1;
			this.treeViewMenu.Location = new System.Drawing.Point(8, 48);
			this.treeViewMenu.Name = "treeViewMenu";
			this.treeViewMenu.SelectedImageIndex = -1;
			this.treeViewMenu.Size = new System.Drawing.Size(280, 304);
			this.treeViewMenu.TabIndex = 0;
			this.treeViewMenu.AfterSelect += new TreeViewEventHandler(this.TreeViewMenu_AfterSelect);
			//
			// buttonAddMenu
			//
			this.buttonAddMenu.Image = (System.Drawing.Image)(resources.GetObject("buttonAddMenu.Image"));
			this.buttonAddMenu.Location = new System.Drawing.Point(8, 8);
			this.buttonAddMenu.Name = "buttonAddMenu";
			this.buttonAddMenu.Size = new System.Drawing.Size(32, 32);
			this.buttonAddMenu.TabIndex = 1;
			this.buttonAddMenu.Click += new System.EventHandler(this.ButtonAddMenu_Click);
			//
			// buttonAddSubmenu
			//
			this.buttonAddSubmenu.Image = (System.Drawing.Image)(resources.GetObject("buttonAddSubmenu.Image"));
			this.buttonAddSubmenu.Location = new System.Drawing.Point(49, 8);
			this.buttonAddSubmenu.Name = "buttonAddSubmenu";
			this.buttonAddSubmenu.Size = new System.Drawing.Size(32, 32);
			this.buttonAddSubmenu.TabIndex = 2;
			this.buttonAddSubmenu.Click += new System.EventHandler(this.ButtonAddSubmenu_Click);
			//
			// buttonRemoveMenu
			//
			this.buttonRemoveMenu.Image = (System.Drawing.Image)(resources.GetObject("buttonRemoveMenu.Image"));
			this.buttonRemoveMenu.Location = new System.Drawing.Point(90, 8);
			this.buttonRemoveMenu.Name = "buttonRemoveMenu";
			this.buttonRemoveMenu.Size = new System.Drawing.Size(32, 32);
			this.buttonRemoveMenu.TabIndex = 3;
			this.buttonRemoveMenu.Click += new System.EventHandler(this.ButtonRemoveMenu_Click);
			//
			// propertyGrid
			//
			this.propertyGrid.CommandsVisibleIfAvailable = true;
			this.propertyGrid.LargeButtons = false;
			this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid.Location = new System.Drawing.Point(296, 8);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(312, 344);
			this.propertyGrid.TabIndex = 4;
			this.propertyGrid.Text = "propertyGrid";
			this.propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
			//
			// buttonOK
			//
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(352, 360);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(440, 360);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			//
			// buttonMoveUp
			//
			this.buttonMoveUp.Image = (System.Drawing.Image)(resources.GetObject("buttonMoveUp.Image"));
			this.buttonMoveUp.Location = new System.Drawing.Point(131, 8);
			this.buttonMoveUp.Name = "buttonMoveUp";
			this.buttonMoveUp.Size = new System.Drawing.Size(32, 32);
			this.buttonMoveUp.TabIndex = 13;
			this.buttonMoveUp.Click += new System.EventHandler(this.ButtonMoveUp_Click);
			//
			// buttonMoveDown
			//
			this.buttonMoveDown.Image = (System.Drawing.Image)(resources.GetObject("buttonMoveDown.Image"));
			this.buttonMoveDown.Location = new System.Drawing.Point(172, 8);
			this.buttonMoveDown.Name = "buttonMoveDown";
			this.buttonMoveDown.Size = new System.Drawing.Size(32, 32);
			this.buttonMoveDown.TabIndex = 12;
			this.buttonMoveDown.Click += new System.EventHandler(this.ButtonMoveDown_Click);
			//
			// buttonMoveLeft
			//
			this.buttonMoveLeft.Image = (System.Drawing.Image)(resources.GetObject("buttonMoveLeft.Image"));
			this.buttonMoveLeft.Location = new System.Drawing.Point(213, 8);
			this.buttonMoveLeft.Name = "buttonMoveLeft";
			this.buttonMoveLeft.Size = new System.Drawing.Size(32, 32);
			this.buttonMoveLeft.TabIndex = 11;
			this.buttonMoveLeft.Click += new System.EventHandler(this.ButtonMoveLeft_Click);
			//
			// buttonMoveRight
			//
			this.buttonMoveRight.Image = (System.Drawing.Image)(resources.GetObject("buttonMoveRight.Image"));
			this.buttonMoveRight.Location = new System.Drawing.Point(254, 8);
			this.buttonMoveRight.Name = "buttonMoveRight";
			this.buttonMoveRight.Size = new System.Drawing.Size(32, 32);
			this.buttonMoveRight.TabIndex = 10;
			this.buttonMoveRight.Click += new System.EventHandler(this.ButtonMoveRight_Click);
			//
			// buttonExportXml
			//
			this.buttonExportXml.Location = new System.Drawing.Point(528, 360);
			this.buttonExportXml.Name = "buttonExportXml";
			this.buttonExportXml.TabIndex = 0;
			this.buttonExportXml.Text = "ExportAsXml";
			this.buttonExportXml.Click += new System.EventHandler(this.ButtonExportXml_Click);
			//
			// WebMenuDesigner
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(618, 394);
			this.Controls.Add(this.buttonExportXml);
			this.Controls.Add(this.buttonMoveRight);
			this.Controls.Add(this.buttonMoveLeft);
			this.Controls.Add(this.buttonMoveDown);
			this.Controls.Add(this.buttonMoveUp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.buttonRemoveMenu);
			this.Controls.Add(this.buttonAddSubmenu);
			this.Controls.Add(this.buttonAddMenu);
			this.Controls.Add(this.treeViewMenu);
			this.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "WebMenuDesigner";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebMenu.NET - Designer";
			this.ResumeLayout(false);

		}
		
		#region Event Handlers
		/// <summary>
		/// Event handler for menu add button press.
		/// </summary>
		private void ButtonAddMenu_Click(object sender, System.EventArgs e)
		{
			MenuItem menu = new MenuItem();
			menu.Text = "New Root";
			// The item goes into the model before its node exists, so each node's Tag always
			// points at an item that is already in the collection.
			menuItems.Add(menu);
			
			TreeNode node = new TreeNode("New Root");
			node.Tag = menu;
			
			treeViewMenu.Nodes.Add(node);
			// Selecting the new last root raises AfterSelect, which loads the item into the
			// property grid and updates the move buttons.
			treeViewMenu.SelectedNode = treeViewMenu.Nodes[ treeViewMenu.Nodes.Count - 1 ];
		}

		/// <summary>
		/// Event handler for submenu add button press.
		/// </summary>
		private void ButtonAddSubmenu_Click(object sender, System.EventArgs e)
		{
			if( treeViewMenu.SelectedNode != null )
			{
				// Each Tag holds the MenuItem the node mirrors. Children are added to both the
				// model and the tree so the two stay parallel by index.
				MenuItem baseMenu = (MenuItem)treeViewMenu.SelectedNode.Tag; //the currently selected menu
				
				MenuItem childMenu = new MenuItem();
				childMenu.Text = "New Item";
				baseMenu.Items.Add(childMenu);
				
				TreeNode childNode = new TreeNode("New Item");
				childNode.Tag = childMenu;
				treeViewMenu.SelectedNode.Nodes.Add(childNode);
				treeViewMenu.SelectedNode.Expand();
			}//if
		}

		/// <summary>
		/// Event handler for menu remove button press.
		/// </summary>
		private void ButtonRemoveMenu_Click(object sender, System.EventArgs e)
		{
			TreeNode node = treeViewMenu.SelectedNode;
			if( node != null )
			{
				MenuItem item = (MenuItem)node.Tag;
				// Items with no parent are skipped in the model but still removed from the tree,
				// and the item's own children go with it.
				if( item.parentMenuBase != null )
				{
					item.parentMenuBase.Items.Remove(item);
				}//if
				
				node.Remove();
				// Removing the selected node can leave none selected, and the grid would still
				// show the removed item.
				if( treeViewMenu.SelectedNode == null )
					propertyGrid.SelectedObject = null;
			}//if
		}


		/// <summary>
		/// Commit changes and close window
		/// </summary>
		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		/// <summary>
		/// don't commit changes and close window
		/// </summary>
		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion
		
		#region Private Functions
		private void LoadTree()
		{
			MenuItem menu;
			// Root nodes are built in collection order, so node index i matches item index i. The
			// move methods rely on that match.
			int count = menuItems.Count;
			for(int i = 0; i < count; i++)
			{
				menu = menuItems[i];
				TreeNode node = new TreeNode(menu.Text);
				
				AddChildNodes(menu, node);
				
				treeViewMenu.Nodes.Add(node);
			}
			// Keeps the selected entry highlighted while the property grid has focus.
			treeViewMenu.HideSelection = false;
			if( count > 0 && treeViewMenu.Nodes.Count > 0 )
			{
				treeViewMenu.SelectedNode = treeViewMenu.Nodes[ 0 ];
			}
		}
		
		private void AddChildNodes(MenuItem parentItem, TreeNode parentNode)
		{
			// The Tag is set before recursing, so every node in the tree maps back to its item.
			parentNode.Tag = parentItem;

			MenuItem menu;
			MenuItems mItems = parentItem.Items;
			for(int i = 0; i < mItems.Count; i++)
			{
				menu = mItems[i];
				TreeNode node = new TreeNode(menu.Text);
				AddChildNodes(menu, node);
				parentNode.Nodes.Add(node);
			}
		}
		
		/// <summary>
		/// Event handler for property grid value change
		/// </summary>
		private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Only a change to Text is mirrored onto the node caption. Other edits show up only in
			// the grid.
			if (e.ChangedItem.Label == "Text")
			{
				treeViewMenu.SelectedNode.Text = (string) e.ChangedItem.Value;
			}
		}
		/// <summary>
		/// Event handler for tree view node selection
		/// </summary>
		private void TreeViewMenu_AfterSelect(object sender, TreeViewEventArgs e)
		{
			object tag = e.Node.Tag;
			propertyGrid.SelectedObject = tag;
			
			UpdateMoveButtons((MenuItem)tag);
		}
		
		/// <summary>
		/// enable or disable move buttons
		/// </summary>
		private void UpdateMoveButtons(MenuItem item)
		{
			// Assumes every selected item has a parent, since a null parent would throw at
			// IndexOf.
			MenuBase parent = item.parentMenuBase;
			
			bool isWebMenu = (parent is WebMenu);
			
			int index = parent.Items.IndexOf(item);
			int count = parent.Items.Count;
			
			//set buttons enabled
			buttonMoveUp.Enabled = true;
			buttonMoveDown.Enabled = true;
			buttonMoveLeft.Enabled = true;
			buttonMoveRight.Enabled = true;
			
			// For example, with three siblings, index 0 disables Up and Left, index 2 disables
			// only Down, and a lone child disables Up, Down and Left. Left nests under the
			// previous sibling, so it needs one to exist.
			if( count > 1 )
			{
				if( index == 0 )
				{ //first item in list
					buttonMoveUp.Enabled = false;
					buttonMoveLeft.Enabled = false;
				}
				else if( index == count - 1 )
				{ //last item in list
					buttonMoveDown.Enabled = false;
				}//if
			}
			else 
			{ //only one item in list
				buttonMoveUp.Enabled = false;
				buttonMoveDown.Enabled = false;
				buttonMoveLeft.Enabled = false;
			}//if
			
			// Right moves an item out one level, so it is disabled for top-level items that sit
			// directly under the control.
			if( isWebMenu )
			{
				buttonMoveRight.Enabled = false;
			}//if
		}
		
		/// <summary>
		/// takes the currently selected node and moves it
		/// up one position among its siblings
		/// </summary>
		private void ButtonMoveUp_Click(object sender, EventArgs e)
		{
			MoveVertical(true);
		}
		
		/// <summary>
		/// takes the currently selected node and moves it
		/// down one position among its siblings
		/// </summary>
		private void ButtonMoveDown_Click(object sender, EventArgs e)
		{
			MoveVertical(false);
		}
		
		/// <summary>
		/// takes the currently selected node and moves it
		/// into the branch of its preceding sibling
		/// </summary>
		private void ButtonMoveLeft_Click(object sender, EventArgs e)
		{
			MoveHorizontal(true);
		}
		
		/// <summary>
		/// takes the currently selected node and moves it
		/// out one level into the branch of its parent
		/// </summary>
		private void ButtonMoveRight_Click(object sender, EventArgs e)
		{
			MoveHorizontal(false);
		}
		
		/// <summary>
		/// generic code to handle moving nodes up and down 
		/// relative to the currently selected node
		/// </summary>
		/// <param name="up">-true = move the node up
		///                   -false = move the node down</param>
		private void MoveVertical(bool up)
		{
			TreeNode selectedNode = treeViewMenu.SelectedNode;
			
			if( selectedNode != null && selectedNode.Tag is MenuItem )
			{
				MenuItem selectedItem = (MenuItem)selectedNode.Tag;
				if( selectedItem.parentMenuBase == null )
					return;

				MenuItems selectedItems = selectedItem.parentMenuBase.Items;
				int currentIndex = selectedItems.IndexOf(selectedItem);
				// No bounds check is done here. The disabled Up and Down buttons are what keep
				// newIndex within 0 to Count-1.
				int newIndex = (up ? (currentIndex - 1) : (currentIndex + 1));

				//setup our new collections 
				//that we are going to use when
				//reordering the MenuItem and
				//TreeNode items
				selectedItems.RemoveAt( currentIndex );
				selectedItems.Insert(newIndex, selectedItem );
				
				TreeNodeCollection selectedNodes = (selectedNode.Parent != null ? selectedNode.Parent.Nodes : treeViewMenu.Nodes);
				selectedNodes.RemoveAt( currentIndex );
				selectedNodes.Insert( newIndex, selectedNode );
				
				// Moving the node drops the selection, so it is reselected and the buttons are
				// updated for the new position.
				treeViewMenu.SelectedNode = selectedNode;
				UpdateMoveButtons(selectedItem);
			}//if
		}
		
		/// <summary>
		/// generic code to move nodes left and right relative
		/// to the currently selected node
		/// </summary>
		/// <param name="left"><code>true</code> = move left
		///                    <code>false</code> = move right</param>
		private void MoveHorizontal(bool left)
		{
			TreeNode selectedNode = treeViewMenu.SelectedNode;
			if( selectedNode == null || !(selectedNode.Tag is MenuItem) )
				return;
			
			MenuItems selectedItems = null;
			MenuItems destItems = null;
			TreeNodeCollection selectedNodes = null;
			TreeNodeCollection destNodes = null;
			
			MenuItem selectedItem = (MenuItem)selectedNode.Tag;

			if( selectedItem.parentMenuBase == null )
				return;

			selectedItems = selectedItem.parentMenuBase.Items;
			selectedNodes = (selectedNode.Parent != null ? selectedNode.Parent.Nodes : treeViewMenu.Nodes);
				
			if( selectedItems == null || selectedNodes == null )
				return;
			
			if( left ) //this is a move left
			{
				int currentIndex = selectedItems.IndexOf(selectedItem);

				//if the currentIndex is less than 1 the child item can't be moved any farther left
				if( currentIndex < 1 || selectedNode.PrevNode == null )
					return;
				// Move left nests the item as the last child of the preceding sibling in both the
				// model and the tree.
				destItems = selectedItems[ currentIndex - 1 ].Items;	//items in the branch to move to
				destNodes = selectedNode.PrevNode.Nodes;	//nodes in the branch to move to
			}
			else //this is a move right
			{
				if( selectedItem.parentMenuBase == null || selectedItem.parentMenuBase is WebMenu )
					return;
				
				// Move right makes the item the last child of its grandparent, appended to the end
				// rather than placed next to its old parent.
				MenuBase parent = ((MenuItem)selectedItem.parentMenuBase).parentMenuBase;
				if( parent == null )
					return;
				
				destItems = parent.Items;	//items in the branch to move to
				destNodes = selectedNode.Parent != null ? (selectedNode.Parent.Parent != null ? selectedNode.Parent.Parent.Nodes : treeViewMenu.Nodes) : null;	//nodes in the branch to move to
			}//if
			
			if( destItems == null || destNodes == null )
				return;
			
			
			// The item is removed from its old list before it is added to the new one, so it never
			// appears in two collections at once.
			selectedItems.Remove( selectedItem ); //remove the selected item from its previous collection
			selectedNodes.Remove( selectedNode ); //remove the selected node from its previous collection
			
			//add the selected menu item or node to the new collections that we determined up above

			destItems.Add( selectedItem );
			destNodes.Add( selectedNode );
			
			treeViewMenu.SelectedNode = selectedNode;
			UpdateMoveButtons(selectedItem);
		}

		#endregion

		#region Export
		private void ButtonExportXml_Click(object sender, EventArgs e)
		{
			try 
			{ 
                //save as xml
				using (SaveFileDialog oSaveFileDialog = new SaveFileDialog())
				{
					// Saves the current layout to a chosen .xml file. A failure during the save
					// is shown in a message box.
					oSaveFileDialog.Filter = "WebMenu files (*.xml)|*.xml";
					oSaveFileDialog.FilterIndex = 0 ;
					oSaveFileDialog.RestoreDirectory = true ;

					oSaveFileDialog.DefaultExt = ".xml";
					oSaveFileDialog.AddExtension = true;

					if(oSaveFileDialog.ShowDialog() == DialogResult.OK
						&& oSaveFileDialog.CheckPathExists
						&& oSaveFileDialog.FileName.Length > 0)
					{
						webMenu.SaveLayout(oSaveFileDialog.FileName, false);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}
		#endregion
	}
}
