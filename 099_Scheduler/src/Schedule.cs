#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Xml.Serialization;

#endregion

namespace Scheduler
{
	/// <summary>
	/// Represents the schedule of the MCS command tests and memory bank sets
	/// </summary>
	/// <remarks>Contains an collection for the schedule items, includes markup attributes for serialization</remarks>
	public class Schedule
	{
		#region Constants
		
		/// <summary>
		/// Must be raised together with a new case in Upgrade, otherwise schedules saved with the
		/// new version are rejected on load.
		/// </summary>
		private const int SCHEDULE_VERSION = 4;
		
		#endregion
		
		#region Fields
		
		private LinkedList<ScheduleItem> _items = new LinkedList<ScheduleItem>();
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Creates an empty schedule with the current file version
		/// </summary>
		public Schedule()
		{
			FileVersion = SCHEDULE_VERSION;
		}
		
		/// <summary>
		/// Creates an empty schedule with the given memory bank setting and command list
		/// </summary>
		public Schedule(bool showMemoryBankDetails, Dictionary<int, string> commandsDictionary) : this()
		{
			ShowMemoryBankDetails = showMemoryBankDetails;
			CommandsDictionary = commandsDictionary;
		}
		
		#endregion
		
		#region Events
		
		/// <summary>
		/// Fires any time the schedule is changed by adding or deleting from its collection of schedule items
		/// </summary>
		public event EventHandler<SchedulerChangedEventArgs> ScheduleChanged;
		
		
		/// <summary>
		/// Fires any time one of the items in the collection changes in value
		/// </summary>
		public event EventHandler ScheduleItemChanged;
		#endregion
		#region Properties
		
		/// <summary>
		/// A list of the commands and their associated identification numbers that would be contained in the schedule
		/// </summary>
		[XmlIgnore]
		public Dictionary<int,string> CommandsDictionary { get; set; }
		
		/// <summary>
		/// Indicates whether all of the test command and memory bank schedule items are valid,
		/// as when all test commands are valid and all memory bank commands have the right number of parameters
		/// </summary>
		[XmlIgnore]
		public bool IsValid 
		{ 
		    get 
		    {
                // Uses & rather than && so every item's IsValid runs even after one is false; an
                // empty schedule counts as valid.
                return ScheduleItems.Aggregate(true, (current, item) => current & item.IsValid());
		    }
		}
		
		/// <summary>
		/// If this value is TRUE, the memory bank names are replaced with the detailed register names and values
		/// </summary>
		[XmlIgnore]
		public bool ShowMemoryBankDetails { get; set; }
		
		/// <summary>
		/// The file version of this schedule
		/// </summary>
		[XmlAttribute(AttributeName = "ScheduleVersion")]
		public int FileVersion { get; set; }
		
		/// <summary>
		/// The collection of schedule items that represent the schedule of things to do
		/// </summary>
		public ScheduleItem[] Items
		{
			get
			{
				// Returns a copy, so changing the array does not change the schedule.
				return _items.ToArray();
			}
			set
			{
				// Used by XML deserialization; the array is copied into a new linked list and
				// every item gets the change handler.
				ScheduleItems = new LinkedList<ScheduleItem>(value);
			}
		}

		/// <summary>
		/// A collection of schedule items, outside of the visible list, used for storage
		/// </summary>
		[XmlIgnore]
		public LinkedList<ScheduleItem> ScheduleItems
		{
			get { return _items; }
			private set
			{
				// Unhooks the old items and raises a Removed event before the new list is taken,
				// so handlers are never left on items no longer held.
				ClearAll();
			    _items = value;
			    
				foreach (var item in _items)
				{
				    item.PropertyChanged += ChangingItem;
				}
			}
		}
		

		#endregion
		
		#region Methods - Public Methods for this Schedule class
		/// <summary>
		/// Loops through the schedule items passing the memory bank details setting
		/// on to each memory bank command
		/// </summary>
		public void ParseMemoryBankDetails()
		{
			foreach (ScheduleItem item in _items) DoParseMemoryBankDetails(item);
		}

		/// <summary>
		/// Loops back through the schedule items refreshing the command names from their numeric id value in case the 
		/// names had changed since they were last saved.
		/// </summary>
		public void UpdateCommandNames()
		{
			foreach (ScheduleItem item in ScheduleItems) DoUpdateCommandNames(item);
		}
				
		///<summary>
		///Cleans up response values in schedule items
		///</summary>
		public void CleanCommandResponses()
		{
			// Every item's response is cleared, whatever its type.
			foreach (ScheduleItem item in ScheduleItems) item.Response = String.Empty;
		}
		
		/// <summary>
		/// This method checks the version of the schedule that we have loaded.
		/// If it is older than the version the application expects,
		/// the version is raised so that the old format can be used with the new parser classes.
		/// 
		/// When editing this method to add newly supported file versions, it will also be necessary to update
		/// the SCHEDULE_VERSION constant so that new schedules being saved will be as close to the latest version
		/// as possible.
		/// </summary>
		public void Upgrade()
		{
			// Versions 0 to 2 are only relabelled to the current version; 3 and 4 are left as they
			// are, and any other value, including a newer one, throws.
			switch (FileVersion)
			{
				case 0:
				case 1:
				case 2:
					FileVersion = SCHEDULE_VERSION;
					break;
				case 3:
				case 4:
					 break;   // Nothing to change in version 4
				default:
					throw new InvalidOperationException(SchedulerResources.sq);
		    }
        }
		
		
		/// <summary>
		/// Adds a schedule item of the specified type to the end of the schedule 
		/// </summary>
		/// <param name="type">The type of schedule item to add (test command, memory bank command or for loop)
		///                    Any other value adds nothing</param>
		public void Add(ScheduleItemType type)
		{
			// Passing the last index makes the helpers append; on an empty schedule this is -1,
			// which also equals Count - 1, so the first item is appended too.
			int index = ScheduleItems.Count - 1;
			switch (type)
			{
				case ScheduleItemType.Command:
					DoAddTestCommand(index);
					break;
				case ScheduleItemType.MemoryBank:
					DoAddMemoryBank(index);
					break;
				case ScheduleItemType.ForLoop:
					DoAddForLoop(index);
					break;
				default:
					return;
			}
			OnScheduleChanged();
		}
		
		///<summary>
		/// Adds a schedule item of the specified type to the schedule
		///</summary>
		///<param name="type">The type of schedule item to add (test command, memory bank command or for loop)  
		///                   Any other value adds nothing</param>
		///<param name="index">0 based index to insert a new item after</param>
		public void InsertAfter(ScheduleItemType type, int index)
		{
			// Unlike Add, an empty schedule has no valid index, so InsertAfter adds nothing there.
			if (!isValidIndex(index)) return;
			switch (type)
			{
				case ScheduleItemType.Command:
					DoAddTestCommand(index);
					break;
				case ScheduleItemType.MemoryBank:
					DoAddMemoryBank(index);
					break;
				case ScheduleItemType.ForLoop:
					DoAddForLoop(index);
					break;
				default:
					return;
			}
			OnScheduleChanged();
		}
		
		/// <summary>
		/// Removes the specified schedule item from the schedule 
		/// </summary>
		/// <param name="index">Index of the item to remove in the list</param>
		public void Remove(Int32 index)
		{
			if (!isValidIndex(index)) return;

			ScheduleItem itemToRemove = ScheduleItems.ElementAt(index);
			ScheduleItem associatedItem;
			
			// Handlers are unhooked before removal so a removed item no longer clears responses or
			// raises ScheduleItemChanged.
			itemToRemove.PropertyChanged -= ChangingItem;
			var item = itemToRemove as BeginForItem;
			
			if (item != null) // It is a BEGINFOR Loop
			{			   
			    // A loop is always removed as a pair so the remaining BEGINFOR and ENDFOR items
			    // stay balanced; the partner search throws if the schedule has no matching marker.
			    associatedItem = DoMonitorFor(item);
			    associatedItem.PropertyChanged -= ChangingItem;
			    ScheduleItems.Remove(associatedItem);
			}
			else 
			{
				var endForItem = itemToRemove as EndForItem;
				if (endForItem != null) // It is a ENDFOR loop
				{
				    associatedItem = DoMonitorFor(endForItem);
				    associatedItem.PropertyChanged -= ChangingItem;
				    ScheduleItems.Remove(associatedItem);
				}
			}
	        
		    ScheduleItems.Remove(itemToRemove);
	       	OnScheduleItemRemoved();
		}
		
		/// <summary>
		/// Clears all schedule items, as when a new schedule is created in the app
		/// </summary>
		public void ClearAll()
        {
			int count = ScheduleItems.Count;
			// Nothing to clear raises no event.
			if (count <= 0) return;
			
			using(IEnumerator<ScheduleItem> items = ScheduleItems.GetEnumerator())
				while(items.MoveNext()) 
					items.Current.PropertyChanged -= ChangingItem;
			ScheduleItems.Clear();
            OnScheduleItemRemoved();
		}

		
		/// <summary>
		/// Moves a schedule item up in the schedule list, saving it
		/// from one index value to a numerically smaller index value
		/// </summary>
		/// <param name="index">Index of the resource item to be moved</param>
		public void MoveUpTheList(Int32 index)
		{
		    if (!isValidIndex(index)) return;
		    // The first item has no place to move up to.
		    if (index == 0) return;
			
			ScheduleItem item = ScheduleItems.ElementAt(index);
			LinkedListNode<ScheduleItem> node = ScheduleItems.Find(item);
			LinkedListNode<ScheduleItem> previous = node.Previous;
			
			if (previous == null)
				throw new ArgumentNullException(SchedulerResources.sp);
			// Swapping a BEGINFOR up past its directly following ENDFOR, or an ENDFOR up past its
			// BEGINFOR, would put the end above the begin, so such a move is refused without
			// raising any event.
			if (!CanSwap(previous.Value, item)) return;
			
			ScheduleItems.Remove(item);
			ScheduleItems.AddBefore(previous, item);
			OnScheduleItemRaised();
		}
		
		/// <summary>
		/// Moves a schedule item down in the resource list, saving it
		/// from one index value to a numerically larger index value
		/// </summary>
		/// <param name="index">Index of the item to be moved</param>
		public void MoveDownTheList(Int32 index)
		{
		    if (!isValidIndex(index)) return;
		    // The last item has no place to move down to.
		    if (index == ScheduleItems.Count - 1) return;
 			
			ScheduleItem item = ScheduleItems.ElementAt(index);
			LinkedListNode<ScheduleItem> node = ScheduleItems.Find(item);
			LinkedListNode<ScheduleItem> next = node.Next;
			
			if (next == null)
				throw new ArgumentNullException(SchedulerResources.sp);
			// Same rule going down: an item is never moved below the next one when that would put
			// an ENDFOR above its BEGINFOR.
			if (!CanSwap(item, next.Value)) return;
			
	       	ScheduleItems.Remove(item);
			ScheduleItems.AddAfter(next, item);
			OnScheduleItemLowered();
		}
		#endregion
		
		#region Methods: Private Methods for this Schedule class
		/// <summary>
		/// Passes the memory bank details setting of the schedule on to a memory bank command item,
		/// so that it shows either its resource name or its register details.
		/// </summary>
		/// <param name="scheduleItem">Individual schedule item, can be the memory banks name for example</param>
		private void DoParseMemoryBankDetails(ScheduleItem scheduleItem)
		{
			var memBank = scheduleItem as DcItem;
			// Only memory bank items take this setting; others are skipped.
			if (memBank != null) memBank.ShowMemoryBankDetails = ShowMemoryBankDetails;
        }

		/// <summary>
		/// This utility method is needed when loading a schedule.  The test command item stores
		/// the message ID of its command; the name is looked up in the commands dictionary
		/// so that the schedule item gets the right command to display.
		/// </summary>
		/// <param name="scheduleItem">Individual schedule item, can be the test command for example</param>
		private void DoUpdateCommandNames(ScheduleItem scheduleItem)
		{
			var cmdItem = scheduleItem as CmdItem;
			
			if (cmdItem == null) return;
			// Ids not in the dictionary keep the name that was loaded with the item.
			if (CommandsDictionary.ContainsKey(cmdItem.CmdId))
				cmdItem.CmdName = CommandsDictionary[cmdItem.CmdId];
        }

		/// <summary>
		/// Adds a new Test Command to the schedule, named from the commands dictionary
		/// </summary>
		/// <param name="index">0 based index to insert a new item after</param>
		private void DoAddTestCommand(Int32 index)
		{
			var item = new CmdItem();
			// A new CmdItem uses its default CmdId, so the commands dictionary must be set and
			// contain that id, otherwise the lookup throws.
			item.CmdName = CommandsDictionary[item.CmdId];
			
			DoAddItem(index, item);
		}
		
		/// <summary>
		/// Adds a new Memory Bank Command to the schedule, passing on the
		/// memory bank details setting of the schedule
		/// </summary>
		/// <param name="index">0 based index to insert a new item after</param>
		private void DoAddMemoryBank(Int32 index)
		{
			var item = new DcItem();
			item.ShowMemoryBankDetails = ShowMemoryBankDetails;

			DoAddItem(index, item);
        }
		
		// Inserts the given item after the specified index and listens to its changes
		private void DoAddItem(Int32 index, ScheduleItem item)
		{

			int loopIndex = index;
			// Index Count - 1 means append at the end; any other index is taken as the node to
			// insert after, so the caller must pass a valid index.
			if (loopIndex == ScheduleItems.Count - 1)
			{
				ScheduleItems.AddLast(item);
			} 
			else
			{
			    // Find the item at the index, insert it after it
				LinkedListNode<ScheduleItem> findBefore = 
					this.ScheduleItems.Find(ScheduleItems.ElementAt(index));
				ScheduleItems.AddAfter(findBefore, item);
			}
			item.PropertyChanged += ChangingItem;
		}
		
		// Adds a For loop, a BEGINFOR item directly followed by its ENDFOR item, after the specified index
		private void DoAddForLoop(Int32 index)
		{
			var beginItem = new BeginForItem();
			var endItem = new EndForItem();
            
            // Begin FOR is always above the EndFOR, add it first
			if (index == ScheduleItems.Count - 1)
			{
				ScheduleItems.AddLast(beginItem);
				ScheduleItems.AddLast(endItem);
			} 
			else
			{
				//Find the place where you have to add the "For" item
				ScheduleItem findBefore = ScheduleItems.ElementAt(index);
				//Find the node corresponding to that item
				LinkedListNode<ScheduleItem> classItems = this.ScheduleItems.Find(findBefore);
				// Adds the for item after that node
				LinkedListNode<ScheduleItem> classItem = ScheduleItems.AddAfter(classItems, beginItem);
				// and the end item right below the for item
				ScheduleItems.AddAfter(classItem, endItem);
			}
			
			beginItem.PropertyChanged += ChangingItem;
			endItem.PropertyChanged += ChangingItem;
        }

		// Called when a schedule item changes; its response is cleared
		private void ChangingItem(Object sender, EventArgs e)
		{
			((ScheduleItem)sender).Response = String.Empty;
			OnScheduleItemChanged(sender);
		}

		/// <summary>
		/// This utility function which simply fires the event registered with the delegate.
		/// Since this is a private method, the sender and event args are hard coded to properly handle the event
		/// </summary>
		private void OnScheduleChanged()
		{
		    if (ScheduleChanged == null) return;

			// Every insertion path reports Added, whatever kind of item was inserted.
			ScheduleChanged(this, new SchedulerChangedEventArgs(
				schedulerChangeType: SchedulerChangedEventArgs.ChangeAction.Added));
        }

        /// <summary>
        /// Fires the particular event to indicate a schedule item was changed,
        /// with the changed item as the sender
        /// </summary>
        private void OnScheduleItemChanged(object changedItem)
        {
			// The changed item, not the schedule, is passed as sender.
			if (ScheduleItemChanged != null) ScheduleItemChanged(changedItem, new EventArgs());
		}

        /// <summary>
        /// Used to fire the event to indicate a schedule item has been removed from the
        /// Scheduler items, the schedule items for the  that the app sees
        /// </summary>
        private void OnScheduleItemRemoved()
        {
            if (ScheduleChanged == null) return;

			ScheduleChanged(this, new SchedulerChangedEventArgs(
			        schedulerChangeType: SchedulerChangedEventArgs.ChangeAction.Removed));
        }

        /// <summary>
        /// Used to fire the event to indicate that a schedule item has been moved down the
        /// Scheduler items, the schedule items for the app
        /// </summary>
        private void OnScheduleItemLowered()
        {
            if (ScheduleChanged == null) return;
            
            ScheduleChanged(this, new SchedulerChangedEventArgs(
            		schedulerChangeType: SchedulerChangedEventArgs.ChangeAction.Lowered));
        }

        /// <summary>
        /// Used to fire the event to indicate that a schedule item has been moved up the
        /// Scheduler items, the schedule items for the app
        /// </summary>
        private void OnScheduleItemRaised()
        {
            if (ScheduleChanged == null) return;

            ScheduleChanged(this, new SchedulerChangedEventArgs(
            		schedulerChangeType: SchedulerChangedEventArgs.ChangeAction.Raised));
        }
        
        private Boolean isValidIndex(Int32 index)
        {
        	// Valid indexes run from 0 to Count - 1; anything outside makes the public methods do
        	// nothing.
        	return !(index >= ScheduleItems.Count ||
        	        index < 0);
        }

        /// <summary>
        /// Using the selected ENDFOR item finds the BEGINFOR item above it that belongs to it,
        /// skipping any nested For loops in between
        /// </summary>
        private ScheduleItem DoMonitorFor(EndForItem item)
        {
			LinkedListNode<ScheduleItem> tempItem = ScheduleItems.Find(item).Previous;
			int counterFOR = 0;
			while (tempItem != null)
			{
				// Walking upward, a BEGINFOR at depth zero is the partner; an ENDFOR on the way
				// means a nested loop whose BEGINFOR must be skipped first.
				if (tempItem.Value is BeginForItem && counterFOR == 0) break;
				
				if (tempItem.Value is BeginForItem) counterFOR--;
					else if (tempItem.Value is EndForItem) counterFOR++;
				tempItem = tempItem.Previous;
			}
			//Your file is not validated !!!
			if (tempItem == null)
				throw new ArgumentNullException(SchedulerResources.rk);
			
			return tempItem.Value;
        }

        /// <summary>
        /// Using the selected BEGINFOR item finds the ENDFOR item below it that belongs to it,
        /// skipping any nested For loops in between
        /// </summary>
        private ScheduleItem DoMonitorFor(BeginForItem item)
        {
			LinkedListNode<ScheduleItem> tmpItem = ScheduleItems.Find(item).Next;
			//Your file is not validated !!!
			if (tmpItem == null)
				throw new ArgumentNullException(SchedulerResources.ro);
			
			int counter = 0;
			// The loop ends only on an ENDFOR met at depth zero; each nested BEGINFOR raises the
			// depth and each ENDFOR below it lowers it again. Example: BEGINFOR a, BEGINFOR b,
			// ENDFOR b, ENDFOR a gives counter 1 then 0, so the search from a stops at ENDFOR a.
			while (!(tmpItem.Value is EndForItem && counter == 0))
			{
				if (tmpItem.Value is BeginForItem) counter++;
					else if (tmpItem.Value is EndForItem) counter--;
				tmpItem = tmpItem.Next;
				//Your file is not validated!
				if (tmpItem == null)
					throw new ArgumentOutOfRangeException(SchedulerResources.ro);
			}
			
			return tmpItem.Value;
        }
		
		/// <summary>
		///  Returns false when the first item is a BEGINFOR directly followed by an ENDFOR,
		///  so that the two may not be swapped, true otherwise
		/// </summary>
		private Boolean CanSwap(ScheduleItem firstItem, ScheduleItem secondItem)
		{
			if (firstItem is BeginForItem)
			{
				if (secondItem is EndForItem)
				{
				    return false;
				}
				return true;
			}
			return true;
		} 

		#endregion
		
		#region Nested Types
		
		/// <summary>
		/// The kinds of schedule items that can be added to the schedule
		/// </summary>
		public enum ScheduleItemType
		{
			Command = 0,
			MemoryBank = 1,
			ForLoop = 2,
		}
		
		#endregion
    }
}
