/*
 * Progress bar made of 2D Toolkit sprites and a label. Progress stretches the bar sprite
 * horizontally, and Text replaces the label.
 */
using Altetia.Core;
using UnityEngine;
using System;

namespace Altetia.TK2D.UIControl
{
	public class KProgressBar : KMonoBehaviour
	{
		[SerializeField]
		public tk2dBaseSprite TrackSP;
		[SerializeField]
		public tk2dBaseSprite BarSP;
		[SerializeField]
		public tk2dTextMesh InfoTXT;

		private string m_Text;
		public string Text {
			get {
				return m_Text;
			}
			set {
				if (value != m_Text) {
					m_Text = value;
					InfoTXT.text = m_Text;
					InfoTXT.Commit ();
				}
			}
		}

		private float m_Progress;
		public float Progress {
			get {
				return m_Progress;
			}
			set {
				if (value != m_Progress) {
					m_Progress = value;
					// Progress is used directly as the x scale: 0 collapses the bar, 0.5 shows
					// half its width and 1 shows its full width.
					BarSP.scale = new Vector3 (m_Progress, 1f, 1f);
				}
			}
		}

		public void SetPlatformAssets (tk2dSpriteCollectionData _data)
		{
		}

		public override void Awake ()
		{
			base.Awake ();

			// Seeds the cached text from the label so that setting the same text later does not
			// commit again.
			m_Text = InfoTXT.text;		
			Progress = 0f;
		}

		protected override void DisposeSelf ()
		{
			base.DisposeSelf ();
		}
	}
}
