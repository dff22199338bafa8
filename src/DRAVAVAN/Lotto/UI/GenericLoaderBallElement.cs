/*
 * Places a loader ball image: Init sets the parent, resets local scale, position and rotation,
 * sets the sprite, then sets the anchored position. Because the anchored position is set last, it
 * is measured from the new parent's anchors.
 */
using Altetia.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DRAVAVAN.Lotto.UI
{
	public class GenericLoaderBallElement : KMonoBehaviour
	{
		#region Public methods

		public void Init(Transform _parent, Sprite _sprite, Vector2 _startPosition)
		{
			transform.SetParent(_parent);
			transform.localScale = Vector3.one;
			transform.localPosition = Vector3.zero;
			transform.rotation = Quaternion.identity;

			BallImage.sprite = _sprite;
			
			RectTransform.anchoredPosition = _startPosition;
		}

		#endregion

		#region Public UI Fields
		[Header("Image")]
		[SerializeField] public RectTransform RectTransform;
		[SerializeField] public Image BallImage;
		
		#endregion

		#region IDisposable
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
		#endregion
	}
}
