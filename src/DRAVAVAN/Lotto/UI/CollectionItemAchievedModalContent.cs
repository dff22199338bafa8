/*
 * Holds the serialized references used by the collection-item celebration: the chest animation,
 * the winning tile, the star burst, text groups, labels, the blocker and a sizer renderer.
 */
using UnityEngine;
using Altetia.TK2D.Interaction;
using DRAVAVAN.Lotto.Controls;

namespace DRAVAVAN.Lotto.UI
{
	public class CollectionItemAchievedModalContent : BaseLottoTK2DContent
	{
		#region REFS
		// GameObjects
		[Header("GameObjects")]
		[SerializeField] public GameObject WinningElementGO;

		// Transforms
		[Header("Transforms")]
 		[SerializeField] public Transform StarBurst;
 		/// <summary>
 		/// PlayOut moves this down by one screen height.
 		/// </summary>
 		[SerializeField] public Transform ModalTransform;
 		[SerializeField] public Transform ChestAnimationTransform;
 		[SerializeField] public Transform WinningElementTransform;
 		/// <summary>
 		/// The chest and tile tweens move toward this and the next transform.
 		/// </summary>
 		[SerializeField] public Transform FinalChestPositionTransform;
 		[SerializeField] public Transform FinalTilePositionTransform;
 		[SerializeField] public Transform TopText;
 		[SerializeField] public Transform BottomText;

 		// TextMeshPro
 		[Header("TextMeshPro")]
 		[SerializeField] public TMPro.TextMeshPro TitleLbl;
 		[SerializeField] public TMPro.TextMeshPro CollectionItemLbl;
 		[SerializeField] public TMPro.TextMeshPro SubTitleLbl;
 		[SerializeField] public TMPro.TextMeshPro TapToContinueLbl;
 		[SerializeField] public TMPro.TextMeshPro WinningElementLbl;

 		// Misc
		[Header("Misc")]
 		[SerializeField] public InteractiveObject Blocker;
 		/// <summary>
 		/// Faded to 0.85 alpha while the modal plays in, and back to 0 while it plays out.
 		/// </summary>
 		[SerializeField] public tk2dBaseSprite BlockerSprite;
 		[SerializeField] public tk2dBaseSprite StarBurstSprite;
 		[SerializeField] public tk2dSprite CollectionItem;
 		[SerializeField] public tk2dSpriteAnimator ChestAnimation;
 		/// <summary>
 		/// Its bounds define the box the collection item is scaled to fit. The controller then
 		/// hides it.
 		/// </summary>
 		[SerializeField] public Renderer Sizer;
 		[SerializeField] public ParticleSystem StarParticles;
		#endregion
	}
}
