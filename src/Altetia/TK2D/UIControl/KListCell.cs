/*
 * Button cell for KList that measures its size from two marker transforms and holds one data item
 * set through InitData.
 */
using UnityEngine;
using Altetia.Core;

namespace Altetia.TK2D.UIControl
{
	public class KListCell : KSimpleButton
	{
		[SerializeField]
		public Transform MinBounds;
		[SerializeField]
		public Transform MaxBounds;

		protected System.Object m_Data;

		private float m_LocalWidth;
		public float LocalWidth {
			get {
				return m_LocalWidth;
			}
			private set {
				m_LocalWidth = value;
			}
		}

		private float m_LocalHeight;
		public float LocalHeight {
			get {
				return m_LocalHeight;
			}
			private set {
				m_LocalHeight = value;
			}
		}

		public override void Awake ()
		{
			base.Awake (); 

			// Size is the offset from MinBounds to MaxBounds in the cell's local space, and KList
			// uses it as the spacing between cells.
			m_LocalWidth = MaxBounds.localPosition.x - MinBounds.localPosition.x;
			m_LocalHeight = MaxBounds.localPosition.y - MinBounds.localPosition.y;
		}

		/// <summary>
		/// Virtual so derived cells can extend it; the base version only stores the item.
		/// </summary>
		public virtual void InitData (System.Object _data)
		{
			m_Data = _data;
		}

		protected override void DisposeSelf ()
		{
			m_Data = null;

			base.DisposeSelf ();
		}
	}
}
