/*
 * Sets the colours of the four layered sprites of a theme carousel background. Each public setter
 * either tweens its sprite to the new colour over one second with an in-out quadratic ease, or
 * assigns the colour at once.
 */
using DG.Tweening;
using Altetia.Core;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class ThemeCarouselBackground : KMonoBehaviour
	{
		#region Inspector
		[SerializeField]
		public tk2dBaseSprite Base;
		[SerializeField]
		public tk2dBaseSprite Shadow;
		[SerializeField]
		public tk2dBaseSprite StarBurst;
		[SerializeField]
		public tk2dBaseSprite LockedBlocker;
		#endregion

		#region Private Variables
		private Color m_BaseColor;
		private Color m_ShadowColor;
		private Color m_StarBurstColor;
		private Color m_LockedBlockerColor;
		#endregion

		#region Public Methods
		public void SetBaseColor( Color _value, bool _shouldAnim )
		{
			if ( _shouldAnim )
				TweenColor( _value, Base );
			else
				SnapColor( _value, Base );
		}

		public void SetLockedBlockerColor( Color _value, bool _shouldAnim )
		{
			if ( _shouldAnim )
				TweenColor( _value, LockedBlocker );
			else
				SnapColor( _value, LockedBlocker );
		}

		public void SetShadowColor( Color _value, bool _shouldAnim )
		{
			if ( _shouldAnim )
				TweenColor( _value, Shadow );
			else
				SnapColor( _value, Shadow );
		}

		public void SetStarBurstColor( Color _value, bool _shouldAnim )
		{
			if ( _shouldAnim )
				TweenColor( _value, StarBurst );
			else
				SnapColor( _value, StarBurst );
		}
		#endregion

		#region Private Methods
		private void TweenColor( Color _value, tk2dBaseSprite _base )
		{
			// The tween starts from the sprite's current colour, so a call made mid-tween
			// continues from whatever colour has been reached.
			_base.DOColor( _value, 1.0f )
				.SetEase( Ease.InOutQuad  );
		}

		private void SnapColor( Color _value, tk2dBaseSprite _base )
		{
			_base.color = _value;
		}
		#endregion
	}
}
