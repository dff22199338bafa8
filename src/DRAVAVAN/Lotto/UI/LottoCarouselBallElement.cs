/*
 * Places a carousel ball under a parent at a given local position, with unit scale and no
 * rotation, and sets its sprite by name.
 */
using UnityEngine;

using Altetia.Core;
using Altetia.DelayedExecution;
using Altetia.TK2D.Interaction;
using DG.Tweening;
using Altetia.Data;

namespace DRAVAVAN.Lotto.UI
{
  public class LottoCarouselBallElement : KMonoBehaviour
  {
    #region Editor Fields
    [SerializeField]
    public tk2dSprite BallSprite;
    #endregion

    #region Initialization
    /// <summary>
    /// The parent is set first, so the local values that follow are relative to _parent.
    /// </summary>
    public void Init(Transform _parent, string _sprite, Vector3 _startPosition)
    {
      transform.SetParent(_parent);
      transform.localScale = Vector3.one;
      transform.localPosition = _startPosition;
      transform.localRotation = Quaternion.identity;

      BallSprite.SetSprite(_sprite);
    }
    #endregion
  }
}
