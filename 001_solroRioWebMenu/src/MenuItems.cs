using System;
using System.Collections;
using System.Web;
using System.Web.UI;

namespace solroRio.WebMenu
{
	/// <summary>
	/// Collection of MenuItems. 
	/// </summary>
	public class MenuItems : System.Collections.CollectionBase, System.Web.UI.IStateManager
	{
		private MenuBase _parent;
   		private bool _tracking;

   		internal MenuItems(MenuBase parent) 
		{
				_parent=parent;
				_tracking = false;
		}

		/// <summary>
		/// Gets MenuItem at specific index. 
		/// </summary>
		public MenuItem this[int index]
		{
			get
			{
				return (MenuItem) List[index];
			}

			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// This method Gets index of given MenuItem.
		/// </summary>
		public int IndexOf(MenuItem value)
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// This method add MenuItem to the collection.
		/// </summary>
		public void Add(MenuItem value)
		{
			IndexInsert(Count, value);
		}

		/// <summary>
		/// This method adds collection of items to the collection.
		/// </summary>
		public void AddRange(MenuItem[] items)
		{
			if (items == null)
				return;

			foreach (MenuItem item in items)
				Add(item);
		}

		/// <summary>
		/// Every insert goes through this method, which sets the item's parentMenuBase to the
		/// owning menu.
		/// </summary>
		private void IndexInsert(int index, MenuItem value)
		{
			int oldCount = List.Count;
			List.Insert(index, value);
			value.parentMenuBase=_parent;

			// An insert before the end shifts the items after it, so their saved states no longer
			// match their positions. All items are tracked and marked dirty again, and the
			// parent's ResetItems is set. An append only needs the new item tracked.
			if (index < oldCount && index > -1) 
			{
				TrackObjects();
			}
			else if (_tracking)
			{
				//If Tracking, need to track this item.
				((IStateManager)value).TrackViewState();
				
				//since we already call the TrackViewState of the item we just
				//need to setall the properties in the Viewstate to Dirty
				value.MarkViewStateDirty();
			}

		}

		/// <summary>
		/// This method inserts MenuItem in the collection at specific index.
		/// </summary>
		public void Insert(int index, MenuItem value)
		{
			IndexInsert(index, value);
		}

		/// <summary>
		/// This method removes MenuItem from specific index.
		/// </summary>
		public void RemoveAt(int index)
		{
			List.RemoveAt(index);
			TrackObjects();
		}

		/// <summary>
		/// This method removes MenuItem from the collection.
		/// </summary>
		public void Remove(MenuItem value)
		{
			RemoveAt(IndexOf(value));
		}
		
		/// <summary>
		/// Does nothing until tracking has started, because changes made before tracking are not
		/// part of view state.
		/// </summary>
		private void TrackObjects()
		{
			if (_tracking) 
			{
				int count = List.Count;
                MenuItem item;
				for (int i = 0; i < count; i++) 
				{
					item = this[i];
					((IStateManager)item).TrackViewState();
                    item.MarkViewStateDirty();
				}

                //we need to set reset items to true becasue there is a difference between
                //collection with sub items and without

                _parent.ResetItems=true;

			}
		}

		#region IStateManager Members

		void IStateManager.TrackViewState()
		{
			if (!_tracking) 
			{
				int count = List.Count;

				_tracking = true;
				
				for (int i=0;i<count;i++) 
				{
					((IStateManager) this[i]).TrackViewState();
				}
			}
		}

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return _tracking;
			}
		}

		/// <summary>
		/// Returns null when no item has state to save, so an unchanged collection adds nothing to
		/// view state. Otherwise it returns one entry per item, which may be null.
		/// </summary>
		object IStateManager.SaveViewState()
		{
			object obj;
			bool saveAll=false;
			int count = List.Count;

			object[] states = new object[count];
			for (int i=0;i<count;i++) 
			{
				obj=((IStateManager) this[i]).SaveViewState();
				states[i]=obj;
				if (!saveAll && (obj != null)) 
					saveAll=true;
			}

			if (!saveAll) 
			{
				return null;
			}
			
			return states;

		}


		void IStateManager.LoadViewState(object savedState)
		{

			// A null state means nothing was saved, so the list is emptied.
			if (savedState == null) 
			{
				List.Clear();
				return;
			}

			int count,i;
			object state;
			object[] saved = (object[])savedState;
			
			//Clear the List if ResetItems=true
			if(_parent.ResetItems)
			{
				List.Clear();
				i=0;
				count=saved.Length;
			} 
			else
			{
				count=List.Count;
				for (i = 0; i < count; i++) 
				{
					((IStateManager)this[i]).LoadViewState(saved[i]);
				}
				i=count;
				count=saved.Length;
			}


			for (; i < count; i++) 
			{
				state = saved[i];
				// A null entry creates no item, so later items move down by one position.
				if (state != null) 
				{
					MenuItem mi = new MenuItem();
					Add(mi);
					((IStateManager) mi).LoadViewState(state);
				}
			}

		}

		#endregion
	}
}
