/*
 * Replaces a tk2d sprite's collection and animation library with versions fetched by name from the
 * AssetManager singleton. Awake caches the manager and the sprite and animator on the same object,
 * runs the AcquireAssetKey hook, and swaps at once only when IsSwappable is set. SwapAsset
 * rescales sliced and tiled sprites by the current asset mode multiplier, restarts the animator on
 * the named clip, and ends with UpdateShaders.
 */
using UnityEngine;

using Altetia.Util;
using Altetia.AssetManagement;

namespace Altetia.TK2D.AssetManagement
{
    public class TK2DAssetPlatformSwapper : AbstractAssetPlatformSwapper
	{
		[SerializeField]
		public string						SpriteName;
		
		[SerializeField]
		public string						SpriteCollectionName;
		
		[SerializeField]
		public Vector2						OriginalDimensions;
		
		[SerializeField]
		public bool							IsSwappable;
		
		[SerializeField]
		public string						AnimationClipName;
		
		[SerializeField]
		public string						AnimationName;
		
		protected AssetManager				m_AssetManager;
		
		protected tk2dBaseSprite			m_TK2DSprite;
		
		protected tk2dSpriteAnimator		m_TK2DAnimator;

		public TK2DAssetPlatformSwapper()
			: base()
		{
		}
		
		// ------------------------------------------------------
		// VIRTUALS
		// ------------------------------------------------------
		public override void Awake()
		{
			base.Awake();
			
			m_AssetManager = AssetManager.Instance;
			
			m_TK2DSprite = GetComponent<tk2dBaseSprite>();
			m_TK2DAnimator = GetComponent<tk2dSpriteAnimator>();
			
			// Runs after the components are cached and before SwapAsset, so an override can set
			// the names SwapAsset reads.
			AcquireAssetKey();
			
			if (IsSwappable) SwapAsset();
		}
		
		// ------------------------------------------------------
		// INTERNAL
		// ------------------------------------------------------
        
		protected override void DisposeSelf()
		{
			m_AssetManager = null;
			
			m_TK2DSprite = null;
			m_TK2DAnimator = null;
			
			base.DisposeSelf();
		}
		
		/// <summary>
		/// Does nothing here; subclasses may override it, and it runs during Awake before any swap.
		/// </summary>
		protected virtual void AcquireAssetKey()
		{
			return;
		}

		// ------------------------------------------------------
		// PUBLIC METHODS
		// ------------------------------------------------------
        
		public void SwapAsset()
		{
			// The sprite part is skipped without a collection name; the animator part below runs
			// independently of it.
			if (!string.IsNullOrEmpty(SpriteCollectionName))
			{
				tk2dSpriteCollectionData spriteCollection = null;
				spriteCollection = m_AssetManager.GetManagedComponent<tk2dSpriteCollectionData>(SpriteCollectionName);
                
				m_TK2DSprite.SetSprite(spriteCollection, SpriteName);
                
				// Sliced and tiled sprites keep explicit dimensions, so these are scaled:
				// OriginalDimensions (100, 40) with multiplier 2 becomes (200, 80).
				if (m_TK2DSprite is tk2dSlicedSprite)
				{
					(m_TK2DSprite as tk2dSlicedSprite).dimensions = OriginalDimensions * m_AssetManager.CurrentAssetMode.AssetMultiplier;
				}
				else if (m_TK2DSprite is tk2dTiledSprite)
				{
					(m_TK2DSprite as tk2dTiledSprite).dimensions = OriginalDimensions * m_AssetManager.CurrentAssetMode.AssetMultiplier;
				}
			}
            
			// Runs whenever an animator component exists, whatever AnimationName holds.
			if (m_TK2DAnimator != null)
			{
				tk2dSpriteAnimation anim = null;
				anim = m_AssetManager.GetManagedComponent<tk2dSpriteAnimation>(AnimationName);
                
				m_TK2DAnimator.Library = anim;
				m_TK2DAnimator.Play(anim.GetClipByName(AnimationClipName));
				
				// Playing and then stopping leaves the named clip selected but not running when
				// automatic play is off.
				if (!m_TK2DAnimator.playAutomatically)
				{
					m_TK2DAnimator.Stop();
				}
			}
			
			UpdateShaders();
		}
	}
}
