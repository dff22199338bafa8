/*
 * One card of the theme carousel: it shows a theme's title, unlock level and jackpot buttons,
 * loads the theme's asset library and then builds the animated theme art. InitData with a new
 * theme clears the old card, fills the labels and starts a download to disk. When the download
 * completes, a load into memory starts, and its completion builds the art, wires the jackpot
 * buttons and raises OnThemeLoadComplete after a delay. InitData with the same theme only updates
 * the animation and raises the event again if loading has finished.
 */
using System;
using Altetia.AssetManagement;
using Altetia.Core;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.AssetManagement;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class ThemeCarouselCard : KMonoBehaviour
	{
		#region Inspector
		[Header( "GameObjects" )]
		[SerializeField]
		public GameObject LockedState;

		[SerializeField]
		[Header( "TextMeshPros" )]
		public TMPro.TextMeshPro TitleLbl;
		[SerializeField]
		public TMPro.TextMeshPro LevelRequiredLbl;

		[Header( "Buttons" )]
		[SerializeField]
		public JackpotButton[] JackpotButtons;

		[Header( "Loader" )]
		[SerializeField]
		public LottoCarouselLoader Loader;
		#endregion

		#region Public Events
		public event EventHandler OnThemeLoadComplete;
		public event EventHandler OnUnlockStatusChanged;
		#endregion

		#region Public Properties
		/// <summary>
		/// Only stored here. The next InitData or RefreshUnlockLockStatus reads it to decide
		/// whether the card animation plays.
		/// </summary>
		public bool IsActiveCard
		{
			get
			{
				return m_IsActiveCard;
			}
			set
			{
				if ( value != m_IsActiveCard )
				{
					m_IsActiveCard = value;
				}
			}
		}

		public ThemeInstanceVO DataVO
		{
			get
			{
				return m_DataVO;
			}
		}
		#endregion

		#region Private Variables
		private ThemeInstanceVO m_DataVO;
		/// <summary>
		/// Handle taken from the lookup; ClearData gives it back with ReleaseHandle.
		/// </summary>
		private LibraryHandle m_LibraryHandle;
		private Animation m_ThemeCardAnimation;
		private GameObject m_ThemeCard;
		private bool m_IsActiveCard;
		/// <summary>
		/// True only after the memory load completes. Jackpot presses and the repeat-InitData event
		/// both wait on it.
		/// </summary>
		private bool m_IsBundleLoaded;
		private AssetManager m_AssetManager;
		private LottoCarouselThemeLoaderLookup m_HandleLookup;
		#endregion

		#region MonoBehaviour
		public override void Awake()
		{
			base.Awake();

			Loader.gameObject.SetActive( false );

			m_AssetManager = AssetManager.Instance;
		}
		#endregion

		#region Public Methods
		public void InitData( ThemeInstanceVO _data, LottoCarouselThemeLoaderLookup _handleLookup )
		{
			m_HandleLookup = _handleLookup;

			// Reference comparison: the same VO instance takes the cheap path below, and any other
			// instance triggers a full reload.
			if ( _data != m_DataVO )
			{
				m_DataVO = _data;

				// Runs after m_DataVO is replaced and tears down the previous art and handle
				// before the new load starts.
				ClearData();

				Loader.gameObject.SetActive( true );
				Loader.ShowLoader();

				SetThemeData();

				UnityEngine.Debug.Log( "LOADING LIBS " + m_DataVO.Theme.Name );

				// Reset before the load so jackpot presses are ignored until the new library is in
				// memory.
				m_IsBundleLoaded = false;
				//Load the bundle
				m_LibraryHandle = m_HandleLookup.GetHandle( _data );
				m_LibraryHandle.OnDownloadToDiskProgress += HandleBundleOnProgress;
				m_LibraryHandle.OnDownloadToDiskComplete += HandleBundleDownloadOnComplete;
				m_LibraryHandle.DownloadToDisk( LibraryDownloadStrategyEnum.IN_PARALLEL );

			}
			else
			{
				// The animation plays only on the active card of an unlocked theme; every other
				// case stops it.
				if ( m_IsActiveCard && m_ThemeCardAnimation != null )
				{
					if ( m_DataVO.IsUnlocked == true )
					{
						
						m_ThemeCardAnimation.Play();
					}
					else
					{
						m_ThemeCardAnimation.Stop();
					}
				}
				else if(m_ThemeCardAnimation != null)
				{
					m_ThemeCardAnimation.Stop();
				}

				if ( m_IsBundleLoaded == true )
				{
					
					// The library is already loaded, so no load event will arrive. The event is
					// raised again one frame later, after the 0.6 s wait in
					// DispatchThemeLoadComplete.
					m_AssetManager.UpdateHandle.CallLaterFrames( 1, DispatchThemeLoadComplete );
				}
			}
		}

		private void DispatchThemeLoadComplete()
		{
			// Every path to OnThemeLoadComplete passes through this 0.6 second wait.
			m_AssetManager.UpdateHandle.CallLaterSeconds( 0.6f, DispatchThemeLoadActualComplete );
		}

		private void DispatchThemeLoadActualComplete()
		{
			OnThemeLoadComplete.Dispatch( this );
		}
		#endregion

		#region Private Methods
		private void HandleBundleDownloadOnComplete( object _sender, EventArgs _args )
		{
			// Download handlers come off and memory handlers go on, so the shared progress handler
			// follows the second stage.
			m_LibraryHandle.OnDownloadToDiskProgress -= HandleBundleOnProgress;
			m_LibraryHandle.OnDownloadToDiskComplete -= HandleBundleDownloadOnComplete;
			m_LibraryHandle.OnLoadIntoMemoryProgress += HandleBundleOnProgress;
			m_LibraryHandle.OnLoadIntoMemoryComplete += HandleBundleMemLoadOnComplete;
			m_LibraryHandle.LoadIntoMemory( GlobalAssetLookupMergeRuleEnum.OVERWRITE_EXISTING );
		}

		private void HandleBundleMemLoadOnComplete( object _sender, EventArgs e )
		{
			// Does nothing once the handle field has been cleared.
			if(m_LibraryHandle == null)
			{
				return;
			}

			m_LibraryHandle.OnLoadIntoMemoryProgress -= HandleBundleOnProgress;
			m_LibraryHandle.OnLoadIntoMemoryComplete -= HandleBundleMemLoadOnComplete;
			m_IsBundleLoaded = true;
			// Refresh must come after the memory load because it creates the theme card asset from
			// the library.
			Refresh();
			Loader.gameObject.SetActive( false );
			UnityEngine.Debug.Log( "LIBS COMPLETE " + m_DataVO.Theme.Name );
			DispatchThemeLoadComplete();
		}

		private void HandleBundleOnProgress( object _sender, EventArgs _args )
		{
			if(m_LibraryHandle != null && Loader != null && Loader.LoadlingLbl != null)
			{
				// The download counts for 95 points and the memory load for 5. Download progress 1
				// and memory progress 0.4 give 95 + 2 = 97, shown as "LOADING 97%".
				Loader.LoadlingLbl.text = "LOADING " +
					Mathf.RoundToInt( ( m_LibraryHandle.ProgressDownloadToDisk * 95 ) +
									  ( m_LibraryHandle.ProgressLoadIntoMemory * 5 ) ) + "%";
			}
		}

		private void ClearData()
		{
			if ( m_ThemeCard != null )
			{
				if ( m_ThemeCardAnimation != null )
				{
					m_ThemeCardAnimation.Stop();
					m_ThemeCardAnimation = null;
				}

				GameObject.Destroy(m_ThemeCard);
				m_ThemeCard = null;
			}

			// Jackpot handlers are removed even when no art was built, because
			// ClearUnlockLockStatus removes the handler from every button.
			ClearUnlockLockStatus();

			if ( m_LibraryHandle != null )
			{
				m_LibraryHandle.OnDownloadToDiskProgress -= HandleBundleOnProgress;
				m_LibraryHandle.OnDownloadToDiskComplete -= HandleBundleDownloadOnComplete;
				m_LibraryHandle.OnLoadIntoMemoryProgress -= HandleBundleOnProgress;
				m_LibraryHandle.OnLoadIntoMemoryComplete -= HandleBundleMemLoadOnComplete;

				// Handlers come off before the release so the released handle can no longer call
				// into this card.
				m_HandleLookup.ReleaseHandle( m_LibraryHandle );
				m_LibraryHandle = null;
			}
		}

		private void ClearUnlockLockStatus()
		{
			for ( int i = 0; i < JackpotButtons.Length; i++ )
			{
				JackpotButtons[i].OnPressed -= HandleJackpotBtnOnPressed;
			}
		}

		private void Refresh()
		{
			// The theme card asset needs an Animation component, because Stop is called on it
			// below without a null check; the instance sits 0.35 up under the card.
			m_ThemeCard = UnityEngine.Object.Instantiate(AssetManager.Instance.CreateUnmanagedAsset<GameObject>(m_DataVO.Theme.ThemeCardID));
			m_ThemeCardAnimation = m_ThemeCard.GetComponent<Animation>();
			m_ThemeCard.transform.parent = this.transform;
			m_ThemeCard.transform.localPosition = new Vector3( 0, 0.35f, 0 );
			m_ThemeCardAnimation.Stop();
			RefreshUnlockLockStatus();
		}

		private void RefreshUnlockLockStatus()
		{
			if ( m_DataVO.IsUnlocked )
			{
				if ( m_IsActiveCard )
					m_ThemeCardAnimation.Play();

				LockedState.SetActive( false );
			}
			else
			{
				LockedState.SetActive( true );
			}

			// Subscribes one button per theme jackpot, so JackpotButtons must hold at least as
			// many buttons as the theme has jackpots. Any extra buttons stay unsubscribed.
			for(int i = 0, length = m_DataVO.Theme.Jackpots.Count; i < length; i++)
			{
				JackpotButton jpButton = JackpotButtons[i];
				jpButton.OnPressed += HandleJackpotBtnOnPressed;
			}
		}

		private void SetThemeData()
		{
			// "N0" formats with group separators and no decimals, so 12000 shows as 12,000 in an
			// en-US culture.
			LevelRequiredLbl.text = "Unlock at Level: " + m_DataVO.Theme.UnlockLevel.ToString( "N0" );
			TitleLbl.text = m_DataVO.Theme.Name;

			for(int i = 0, length = m_DataVO.Theme.Jackpots.Count; i < length; i++)
			{
				JackpotButton jpButton = JackpotButtons[i];
				jpButton.DataVO = m_DataVO.Theme.Jackpots[i];
				jpButton.TokenMultiplierLbl.text = m_DataVO.Theme.TokenMultiplier + "X DRAVAVAN TOKENS";
				// Each button keeps its index so a press can tell the game view which jackpot was
				// chosen.
				jpButton.JackpotIndex = i;
			}
		}
		#endregion

		#region Handlers
		private void HandleJackpotBtnOnPressed( object _sender, Altetia.TK2D.Interaction.InteractionEventArgs _args )
		{
			// Presses are ignored on locked themes and before the library is loaded.
			if ( m_DataVO.IsUnlocked == false || m_IsBundleLoaded == false )
				return;

			AppContent.Instance.AudioManager.Play( "LBCHIME1.wav" );

			JackpotButton jpButton = (JackpotButton)_sender;
			// The pressed button unsubscribes so a repeated press cannot open a second game view.
			// The next RefreshUnlockLockStatus subscribes it again.
			jpButton.OnPressed -= HandleJackpotBtnOnPressed;

			LottoGameViewDataVO dataVO = new LottoGameViewDataVO();
			dataVO.JackpotIndex = jpButton.JackpotIndex;
			dataVO.ThemeInstanceData = m_DataVO;

			// These static fields are set before the game view is shown and hold the IDs of the
			// last pressed theme.
			ThemedAssetPlatformSwapper.SCD_THEME_BACKGROUND = m_DataVO.Theme.SCDBackgroundID;
			ThemedAssetPlatformSwapper.SCD_THEME_UI = m_DataVO.Theme.SCDUIID;

			var eventData = new System.Collections.Generic.Dictionary<string, object>();
			eventData.Add("Theme", m_DataVO.Theme.Name);
			eventData.Add("Bet", jpButton.DataVO.Bet.ToString());
			AppContent.Instance.TrackingManager.TrackEvent("Lobby_Load", eventData, TrackingConstants.SDK_LOTTO_SET);

			AppContent.Instance.ContentManager.Show<LottoGameViewController>( new LottoGameViewController( dataVO ), false );
		}
		#endregion

		#region KMonoBehaviour
		protected override void DisposeSelf()
		{

			// ClearData releases the library handle and destroys the art before the events and
			// data are dropped.
			ClearData();
			OnThemeLoadComplete = null;
			OnUnlockStatusChanged = null;
			m_DataVO = null;
			base.DisposeSelf();
		}
		#endregion
	}
}
