/*
 * Scrolling list that clones a template cell once per data item and lays the clones out in a row
 * or column inside Content. It tracks one selected cell. Start measures the template and hides it,
 * so SetListData depends on Start having set the cell size. Pressing a cell, or calling
 * SetSelectedIndex, moves the selection. After a drag the content can snap to the nearest cell.
 */
using Altetia.Core;
using Altetia.Data;
using Altetia.DelayedExecution;
using Altetia.TK2D.Interaction;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Altetia.TK2D.UIControl
{
	public class KList : KScrollableContainer
	{
		public event EventHandler<KListEventArgs> OnCellSelected;

		[SerializeField]
		public KListCell ReferenceCell;

		[SerializeField]
		public bool ShouldSnapToCell;

		private System.Collections.IList m_Data;
		private List<KListCell> m_Cells;
		private KListCell m_SelectedCell;
		private int m_SelectedIndex;
		/// <summary>
		/// Spacing between cells along the scroll axis, taken from the template's width or height.
		/// </summary>
		private float m_CellLocalSize;

		public override void Awake ()
		{
			base.Awake ();

			m_Cells = new List<KListCell> ();
		}

		public override void Start ()
		{
			base.Start (); 

			Debug.Log ("CALCULATING CELL SIZE");
			CalculateCellSize ();
            ReferenceCell.gameObject.SetActive(false);
		}

		private void CalculateCellSize ()
		{
			if (ScrollDirection == ScrollDirectionEnum.HORIZONTAL) {
				m_CellLocalSize = ReferenceCell.LocalWidth;
			} else if (ScrollDirection == ScrollDirectionEnum.VERTICAL) {
				m_CellLocalSize = ReferenceCell.LocalHeight;
			}

			Debug.Log ("CELL LOCAL SIZE " + m_CellLocalSize);
		}

		public void SetListData<T> (List<T> _data) where T : KAbstractDataVO
		{
			Debug.Log ("Setting Data");
			m_Data = _data;

			RecalculateCellRequirements ();

			// The cell list now matches the data count, so cell i is paired with item i.
			for (int i = 0, n = m_Data.Count; i < n; i++) {
				KListCell cell = m_Cells [i];
				cell.InitData (m_Data [i]);
			}

			RemeasureContentSize ();

            Vector3 contentPos = Content.position;
            contentPos.x = m_ScrollArea.xMax;
            contentPos.y = m_ScrollArea.yMin;

            Content.position = contentPos;
			
        }

		public void SetSelectedIndex (int _index)
		{
			if (_index >= m_Data.Count) {
				throw new Exception ("Index " + _index + " is out of Range. Data is Count " + m_Data.Count);
			}

			if (m_SelectedCell != null) {
				m_SelectedCell.IsSelected = false;
			}

			m_SelectedIndex = _index;
			m_SelectedCell = m_Cells [m_SelectedIndex];
			// The previously selected cell is cleared above, so only one cell shows as selected.
			m_SelectedCell.IsSelected = true;

			Vector3 contentPos = Content.position;
			if (ScrollDirection == ScrollDirectionEnum.HORIZONTAL) {
				// Puts the selected cell's slot at the scroll area's edge: index 2 with cell size
				// 100 gives xMin - 200.
				contentPos.x = m_ScrollArea.xMin - m_SelectedIndex * m_CellLocalSize;
			} else if (ScrollDirection == ScrollDirectionEnum.VERTICAL) {
				contentPos.y = m_ScrollArea.yMin - m_SelectedIndex * m_CellLocalSize;
			}

			ScrollToWorldPosition (contentPos);
		}

		private void HandleCellOnPressed (object _sender, InteractionEventArgs _e)
		{
			if (m_SelectedCell != null) {
				m_SelectedCell.IsSelected = false;
			}

			m_SelectedCell = _e.Target.gameObject.GetComponent<KListCell> ();
			m_SelectedIndex = m_Cells.IndexOf (m_SelectedCell);
			m_SelectedCell.IsSelected = true;

			Debug.Log ("CELL PRESSED " + m_SelectedIndex);

			// The data item is read at the cell's index in m_Cells, so cells and data stay in
			// matching order.
			OnCellSelected.Dispatch (this, new KListEventArgs (this, m_SelectedCell, m_SelectedIndex, m_Data [m_SelectedIndex]));
		}

		private void RecalculateCellRequirements ()
		{
			// A positive diff means new cells are cloned, a negative one means surplus cells are
			// disposed from the end, and zero leaves the list unchanged.
			int diff = m_Data.Count - m_Cells.Count;
			int endDiff;

			int lastCellIndex = m_Cells.Count;
			// Offset of the last cell's slot: with 3 items of size 100 it is 200.
			float contentMax = (m_Data.Count - 1) * m_CellLocalSize;

			Debug.Log ("CONTENT MAX " + contentMax + " m_CellLocalSize " + m_CellLocalSize + " m_Data.Count " + m_Data.Count);

			if (diff > 0) {
				for (int i = 0; i < diff; i++) {
					GameObject cellInstance = GameObject.Instantiate (ReferenceCell.gameObject) as GameObject;
					KListCell cell = cellInstance.GetComponent<KListCell> ();
					cell.transform.parent = Content;
					cell.gameObject.SetActive (true);

					cell.OnPressed += HandleCellOnPressed;
					m_Cells.Add (cell);
				}
			} else {
				endDiff = lastCellIndex + diff;
				// Walks down from the last cell so removals never shift indexes still to visit.
				// With 5 cells and 3 items it removes indexes 4 and 3.
				for (int i = lastCellIndex - 1; i >= endDiff; i--) {					
					KListCell cell = m_Cells [i];
					cell.OnPressed -= HandleCellOnPressed;
					cell.Dispose ();

					m_Cells.Remove (cell);		
				}
			}

			lastCellIndex = endDiff = m_Cells.Count;
			for (int i = 0; i < endDiff; i++) {					
				KListCell cell = m_Cells [i];
				Vector3 cellLocalPosition = ReferenceCell.transform.localPosition;
				if (ScrollDirection == ScrollDirectionEnum.HORIZONTAL) {					
					// Subtracting the MinBounds offset lines up the cell's minimum bound, not its
					// pivot, with the slot start.
					cellLocalPosition.x = i * m_CellLocalSize - cell.MinBounds.localPosition.x;
				} else if (ScrollDirection == ScrollDirectionEnum.VERTICAL) {					
					// Vertical order is reversed so item 0 sits highest: for 3 items of size 100
					// the slots are 200, 100 and 0.
					cellLocalPosition.y = contentMax - i * m_CellLocalSize - cell.MinBounds.localPosition.y;
				}
				cell.transform.localPosition = cellLocalPosition;							
			}

			//CALCULATE MAX BOUNDS
			Vector3 maxBoundsPosition = ContentMaxBounds.localPosition;
			if (ScrollDirection == ScrollDirectionEnum.HORIZONTAL) {
				// The max bound marks the full content length, 300 for 3 items of size 100.
				maxBoundsPosition.x = contentMax + m_CellLocalSize;
			} else if (ScrollDirection == ScrollDirectionEnum.VERTICAL) {
				maxBoundsPosition.y = contentMax + m_CellLocalSize;
			}
			ContentMaxBounds.localPosition = maxBoundsPosition;
		}

		protected override void FinalizeContentPositionAfterDrag ()
		{
			if (ShouldSnapToCell == true) {

				Vector3 contentPos = Content.position;
				int cellIndex = 0;
				KListCell cell;
				float tempPos = 0f;
				if (ScrollDirection == ScrollDirectionEnum.HORIZONTAL) {
					// Shifting back half a cell and then truncating toward zero rounds a
					// non-positive position to the nearest cell. With size 100, x -260 becomes
					// -310, giving index -3. That picks m_Cells[3] and snaps to -300 plus that
					// cell's MinBounds offset.
					tempPos = contentPos.x - m_CellLocalSize * 0.5f;
					cellIndex = (int)(tempPos / m_CellLocalSize);
					cell = m_Cells [-cellIndex];
					contentPos.x = cellIndex * m_CellLocalSize + cell.MinBounds.localPosition.x;
				} else if (ScrollDirection == ScrollDirectionEnum.VERTICAL) {
					tempPos = contentPos.y - m_CellLocalSize * 0.5f;
					cellIndex = (int)(tempPos / m_CellLocalSize);
					cell = m_Cells [-cellIndex];
					contentPos.y = cellIndex * m_CellLocalSize + cell.MinBounds.localPosition.y;
				}

				ScrollToWorldPosition (contentPos);
			}
		}

		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}
	}
}
