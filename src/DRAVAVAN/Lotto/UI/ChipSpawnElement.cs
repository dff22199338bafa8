/*
 * Moves one chip to a target point, staying hidden while its delayed tween waits, then hiding
 * again and notifying listeners when the move finishes.
 */
using UnityEngine;
using DG.Tweening;
using Altetia.Core;

namespace DRAVAVAN.Lotto.UI
{
  public class ChipSpawnElement : KMonoBehaviour
  {
    #region Events
    public System.EventHandler OnAnimateCompleted;
    #endregion

    #region Initialization
    public override void Awake()
    {
      base.Awake();

      gameObject.SetActive(false);
    }
    #endregion

    #region Animation
    public void AnimateTo(Vector3 _target, float _delay)
    {
      // The move lasts one second after _delay; OnStart fires only once the delay ends, so the
      // chip stays invisible while waiting.
      transform.DOMove(_target, 1).SetEase(Ease.InOutQuint).OnComplete(OnAnimateComplete).OnStart(OnAnimateStart).SetDelay(_delay);
    }

    private void OnAnimateStart()
    {
      gameObject.SetActive(true);
    }

    private void OnAnimateComplete()
    {
      gameObject.SetActive(false);
      OnAnimateCompleted.Dispatch(this);
    }
    #endregion

    #region Dispose
    protected override void DisposeSelf()
    {
      OnAnimateCompleted = null;

      DOTween.Kill(transform);

      base.DisposeSelf();
    }
    #endregion
  }
}
