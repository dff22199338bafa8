/*
 * Shows jackpot amounts on a bet button and keeps a star-burst graphic spinning. Awake creates a
 * per-button update handle, Init fills the labels and hooks the per-frame rotation onto that
 * handle, UpdateState picks which jackpot object is visible and restarts the shine, and
 * DisposeSelf unhooks and disposes the handle before the base disposal.
 */
using UnityEngine;
using System.Collections.Generic;

using TMPro;

using Altetia.Core;
using Altetia.AssetManagement;
using Altetia.DelayedExecution;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.UI
{
  public class BetButton : BaseLottoBlastButton
  {
    #region Editor Properies
    [SerializeField]
    [Header("GameObjects")]
    public GameObject[] JackpotGOs;
    #endregion

    #region Transforms
    [SerializeField]
    [Header("Transforms")]
    public Transform StarBurst;
    #endregion

    #region TextMeshProperties
    [Header("TextMeshPros")]
    [SerializeField]
    public TextMeshPro InfoLbl;

    [SerializeField]
    public TextMeshPro[] JackpotDisabledLbls;

    [SerializeField]
    public TextMeshPro[] JackpotEnabledLbls;
    #endregion

    #region ParticleSystems
    [SerializeField]
    [Header("ParticleSystems")]
    public ParticleSystem ShineParticles;
    #endregion

    #region OtherProperties
    private UpdateHandle m_UpdateHandle;
    #endregion

    #region Initialization
    public override void Awake()
    {
      base.Awake();

      // Guarded so a repeated Awake keeps the existing handle instead of creating a second one.
      if (m_UpdateHandle == null)
        m_UpdateHandle = UpdateHandle.Create("Bet Button " + name);
    }

    /// <summary>
    /// Both label arrays must be at least as long as the jackpot list; labels past the list's count
    /// keep their old text. Each enabled and disabled pair gets the same text, a dollar sign
    /// followed by the amount's default string form.
    /// </summary>
    public void Init(List<JackpotVO> _jackpots)
    {
      for (int i = 0, count = _jackpots.Count; i < count; i++)
      {
        TextMeshPro  disabledLbl = JackpotDisabledLbls[i];
        string amountNumber =  "$" + _jackpots[i].Amount;
        JackpotEnabledLbls[i].text = amountNumber;
        disabledLbl.text = amountNumber;
      }

      m_UpdateHandle.OnUpdate += HandleOnUpdate;
    }
    #endregion

    #region Update Handler
    private void HandleOnUpdate(object _sender, System.EventArgs _args)
    {
      // Scaling by deltaTime makes the spin 10 degrees per second about the local z axis, whatever
      // the frame rate.
      StarBurst.Rotate(new Vector3(0, 0, -10*Time.deltaTime), Space.Self);
    }
    #endregion

    #region Behavior
    public void UpdateState(int _index, bool _showParticles)
    {
      for (int i = 0, count = JackpotGOs.Length; i < count; i++)
      {
        // Only the object at _index stays active; an index outside the array hides every jackpot
        // object.
        JackpotGOs[i].SetActive(i == _index);
      }

      // Stopping first makes the shine restart from the beginning even if it is already playing.
      ShineParticles.Stop();
      ShineParticles.Play();
    }
    #endregion

    #region Disposal
    protected override void DisposeSelf()
    {
      if (m_UpdateHandle != null)
      {
        m_UpdateHandle.OnUpdate -= HandleOnUpdate;
        m_UpdateHandle.Dispose();
        m_UpdateHandle = null;
      }

      ShineParticles.Stop();

      base.DisposeSelf();
    }
    #endregion
  }
}
