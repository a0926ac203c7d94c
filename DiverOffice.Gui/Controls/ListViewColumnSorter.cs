/*
 * Orders ListView rows by the text of the subitem at SortColumn. Columns above 1 compare as dates
 * through DateTimeComparer; columns 0 and 1 compare as numbers when both texts are digit strings
 * and case-insensitively otherwise. Order then keeps the result, negates it, or, for None,
 * discards it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DiverOffice.Gui.Controls {
	public class ListViewColumnSorter : IComparer {
		private DateTimeComparer FirstObjectCompare;
		private readonly NumberCaseInsensitiveComparer ObjectCompare;

		public ListViewColumnSorter() {
			SortColumn = 1;

			Order = SortOrder.Ascending;

			ObjectCompare = new NumberCaseInsensitiveComparer();
			FirstObjectCompare = new DateTimeComparer();
		}

		public SortOrder Order { get; set; }
		public int SortColumn { get; set; }

		public int Compare(Object x, Object y) {
			int compareResult;
			ListViewItem listviewX;
			ListViewItem listviewY;

			// Both arguments must be ListViewItem objects with a subitem at SortColumn, or the
			// cast or the index throws.
			listviewX = (ListViewItem)x;
			listviewY = (ListViewItem)y;

			if (SortColumn > 1)
			{
				compareResult = FirstObjectCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);
			}
			else
			{
				compareResult = ObjectCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);
			}

			if (Order == SortOrder.Ascending) {
				return compareResult;
			}
		    if (Order == SortOrder.Descending) {
		        return (-compareResult);
		    }
		    return 0;
		}
	}
}
