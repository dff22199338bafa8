/*
 * Plays a reward effect in which pooled chips fly from beside an amount label to the HUD chip icon
 * while the label fades in and drifts upward. Initialize records the reference chip and label
 * positions and must run before AnimateChips. Chips come from a pool shared by every spawner; the
 * user is credited once when the first chip lands, and each chip goes back to the pool when it
 * finishes.
 */
using System.Collections.Generic;
using Altetia.Core;
using TMPro;
using DG.Tweening;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
  public class ChipSpawnerElement : KMonoBehaviour
  {
    #region GameObjects
    [Header("GameObjects")]
    [SerializeField]
    public GameObject ReferenceChip;
    #endregion

    #region TextMeshes
    [Header("TextMeshPros")]
    [SerializeField]
    public TextMeshPro AmountLbl;
    #endregion

    #region Locals
    private Vector3 m_SpawnTargetPoint;
    private int m_Amount;
    private bool m_FirstChipArrived;
    private Vector3 m_OriginalAmountLblPosition;
    private float m_OriginalAmountZ;
    private List<ChipSpawnElement> m_ActiveChips;
    private Color m_InitialAmountColor;

    /// <summary>
    /// Static, so every spawner draws from and refills this one queue.
    /// </summary>
    private static Queue<ChipSpawnElement> m_Pool = new Queue<ChipSpawnElement>();
    #endregion

    #region Initialization
    public void Initialize()
    {
      m_SpawnTargetPoint = ReferenceChip.transform.position;

      m_OriginalAmountLblPosition = AmountLbl.transform.position;
      m_OriginalAmountZ = m_OriginalAmountLblPosition.z;

      ReferenceChip.SetActive(false);
      AmountLbl.gameObject.SetActive(false);

      m_ActiveChips = new List<ChipSpawnElement>();

      m_InitialAmountColor = AmountLbl.color;
    }
    #endregion

    #region Pooling
    private ChipSpawnElement GetChip()
    {
      ChipSpawnElement chip;

      // When fewer than 10 chips remain, 20 more are cloned from this spawner's reference chip;
      // since one call takes at most six chips, the queue never runs dry.
      if (m_Pool.Count < 10)
      {
        for (int i = 0; i < 20; i++)
        {
          chip = ((GameObject)Instantiate(ReferenceChip, m_SpawnTargetPoint, Quaternion.identity))
            .GetComponent<ChipSpawnElement>();
          chip.gameObject.SetActive(true);
          m_Pool.Enqueue(chip);
        }
      }

      chip = m_Pool.Dequeue();
      m_ActiveChips.Add(chip);
      chip.transform.position = m_SpawnTargetPoint;
      // Clears handlers left from the chip's previous use, so a reused chip cannot credit or
      // return itself twice.
      chip.OnAnimateCompleted = null;
      return chip;
    }

    private void ReturnChip(ChipSpawnElement _chip)
    {
      m_ActiveChips.Remove(_chip);
      m_Pool.Enqueue(_chip);
    }
    #endregion

    #region Interface
    public void AnimateChips(int _amount)
    {
      // During a tutorial the label's z is offset by -70 from its recorded depth; otherwise it
      // returns to that depth.
      if (AppContent.Instance.IsTutorialPresent)
        m_OriginalAmountLblPosition.z = m_OriginalAmountZ + -70;
      else
        m_OriginalAmountLblPosition.z = m_OriginalAmountZ;

      AmountLbl.transform.position = m_OriginalAmountLblPosition;

      // A zero amount returns right after this, with the label repositioned but still hidden.
      m_Amount = _amount;

      // If 0 Return
      if (m_Amount == 0)
        return;

      // Set Bool
      m_FirstChipArrived = false;

      // Set full amount to lbl text
      AmountLbl.text = m_Amount.ToString("N0");
      AmountLbl.gameObject.SetActive(true);

      // Calculate how many chips to deposit
      int chipAmount = m_Amount / 50;

      // Default to full chips
      if (chipAmount > 6)
        chipAmount = 6;
      else if (chipAmount < 1)
        chipAmount = 1;

      // Prep
      int i;
      // The chip count is the amount divided by 50 and clamped to 1..6: 120 gives 2 chips, 30
      // gives 1, and 400 gives 6.
      ChipSpawnElement spawn;
      Vector3 newLocation = m_SpawnTargetPoint;

      // Turn Chips From Slot Machine to HUD
      for (i = 0; i < chipAmount; i++)
      {
        // Get Spawn
        spawn = GetChip();

        // Define Spawn Location
        newLocation.x = m_SpawnTargetPoint.x + AmountLbl.GetComponent<Renderer>().bounds.extents.x + spawn.GetComponent<Renderer>().bounds.extents.x;
        // Each chip starts to the right of the spawn point by the label's half-width plus its own,
        // at 0.1 below the HUD icon's z.
        newLocation.z = AppContent.Instance.HUDChipIconWorldPosition.z - 0.1f;

        // Set Spawn Location
        spawn.transform.position = newLocation;

        // Spawn and move chip
        if (i == 0)
          spawn.OnAnimateCompleted += HandleOnAnimateCompleted;
        // The lambda captures a per-iteration copy, because spawn is declared outside the loop and
        // capturing it would return only the last chip.
        ChipSpawnElement landedChip = spawn;
        spawn.OnAnimateCompleted += (_sender, _args) => ReturnChip(landedChip);

        // Delays step by 0.1 s, so six chips leave between 0 and 0.5 s, and only the first one
        // carries the credit handler.
        spawn.AnimateTo(AppContent.Instance.HUDChipIconWorldPosition, i * 0.1f);
      }

      // Animate Lbl
      DOTween.Kill(AmountLbl);
      // Killing existing label tweens stops a repeated call from stacking fades and moves on the
      // label.
      DOTween.Kill(AmountLbl.transform);

      // Alpha
      AmountLbl.DOColor(new Color(m_InitialAmountColor.r, m_InitialAmountColor.g, m_InitialAmountColor.b, 1f),
        0.5f).SetEase(Ease.InQuad);

      // Animate Position
      newLocation = AmountLbl.transform.position;
      newLocation.y += 0.3f;
      AmountLbl.transform.DOMove(newLocation, 2)
        .SetEase(Ease.InOutQuad).OnComplete(OnAmountAnimationComplete);
    }

    private void OnAmountAnimationComplete()
    {
      AmountLbl.transform.position = m_OriginalAmountLblPosition;
      AmountLbl.gameObject.SetActive(false);
    }
    #endregion

    #region Event Handler
    private void HandleOnAnimateCompleted(object _sender, System.EventArgs _args)
    {
      // The flag is reset by each AnimateChips call, so the credit happens once per call.
      if (!m_FirstChipArrived)
      {
        m_FirstChipArrived = true;
        AppContent.Instance.UserData.ChangeChips(m_Amount, false);
      }
    }
    #endregion

    #region Disposal
    protected override void DisposeSelf()
    {
      DOTween.Kill(AmountLbl);
      DOTween.Kill(AmountLbl.transform);

      // Because the pool is static, this disposes chips queued by every spawner and leaves the
      // shared queue empty.
      int i = 0;
      if (m_Pool != null)
      {
        for (int c = m_Pool.Count; i < c; i++)
        {
          ChipSpawnElement chip = m_Pool.Dequeue();
          chip.Dispose();
        }
      }

      if (m_ActiveChips != null)
      {
        i = 0;
        for (int c = m_ActiveChips.Count; i < c; i++)
        {
          ChipSpawnElement chip = m_ActiveChips[i];
          chip.Dispose();
        }

        m_ActiveChips = null;
      }

      base.DisposeSelf();
    }
    #endregion
  }
}
