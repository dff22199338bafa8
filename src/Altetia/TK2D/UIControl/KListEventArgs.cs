/*
 * Event payload that KList raises when a cell is pressed, carrying the list, the pressed cell, its
 * index and the matching data item.
 */
using UnityEngine;
using System;

namespace Altetia.TK2D.UIControl
{
	public class KListEventArgs : EventArgs
	{
		public KList Target;
		public KListCell SelectedCell;
		public int SelectedIndex;
		public System.Object SelectedData;

		public KListEventArgs (KList _target, KListCell _selectedCell, int _selectedIndex, System.Object _selectedData)
		{
			Target = _target;
			SelectedCell = _selectedCell;
			SelectedIndex = _selectedIndex;
			SelectedData = _selectedData;
		}
	}
}
