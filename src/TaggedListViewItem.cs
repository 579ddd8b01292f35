using System;
using System.Windows.Forms;

namespace CardfileCE
{
	/// <summary>
	/// Summary description for TaggedListViewItem.
	/// </summary>
	public class TaggedListViewItem : ListViewItem
	{
		/// <summary>
		/// Any object
		/// </summary>
		public object Tag=null;
		/// <summary>
		/// Default constructor
		/// </summary>
		public TaggedListViewItem()
			: base()
		{
		}
		/// <summary>
		/// Inititalise base with array of strings
		/// </summary>
		/// <param name="strings">Array of items to populate listview items list</param>
		public TaggedListViewItem(string[] strings)
			: base(strings)
		{
		}
	}
}
