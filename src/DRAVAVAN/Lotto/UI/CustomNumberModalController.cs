/*
 * Drives a modal where custom numbers are chosen for a lotto ticket and submitted through
 * CustomNumberService. After the prefab loads it reads the starting numbers from the data object
 * and builds the pool used for random picks. Once the slide-in finishes it attaches the button and
 * selection listeners and applies the starting numbers. Save is enabled and attached after a
 * random pick or a complete selection, and disabled on clear or an incomplete selection. A
 * successful save stores the returned ticket and closes the modal, while a failure raises a fatal
 * error.
 */
using Altetia.AssetManagement;
using Altetia.Audio;
using Altetia.Command;
using Altetia.Net;
using Altetia.TK2D.Interaction;
using DG.Tweening;
using DRAVAVAN.Lotto.Command;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using System;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class CustomNumberModalController : BaseLottoTK2DController
	{
		#region Constructor

		/// <summary>
		/// The modal loads into the upper modal layer with the common asset library; the data
		/// object supplies the starting numbers and the ticket the numbers are saved against.
		/// </summary>
		public CustomNumberModalController(CustomNumberDataVO _data) : base("TK2D UPPERMODAL", "CustomNumberModal_KProc.prefab", new string[] { "LibraryCommonAssets" }) 
		{			
			data = _data;
		}

		#endregion

		#region GetterSetters

		private CustomNumberModalContent m_Content;

		/// <summary>
		/// This is only a default, because data.customNumbers replaces it as soon as the prefab has
		/// loaded.
		/// </summary>
		private int[] numbersSelected = { 4, 16, 8, 6, 13 };//array of initial selected numbers
		private int[] numbers;//array of available numbers

		private LottoTicketVO savedLottoTicket;//set after saving successfully
		public LottoTicketVO SavedLottoTicket
		{
			get{ return savedLottoTicket;}
		}

		private CustomNumberDataVO data;//data object to allow for different conditionals within this controller
		public CustomNumberDataVO Data
		{
			get{ return data;}
		}

		/// <summary>
		/// Handle to the repeating flip sound started by the clear button, kept so the random,
		/// selection-complete and dispose paths can stop it.
		/// </summary>
		private AudioElement sfxTicketFlipLoop;

		#endregion

		#region Preload 

		protected override void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
		{
			// Inserting at index 0 puts the loading indicator ahead of the other preload steps;
			// PlayIn hides it again.
			_preloadContentCommand.InsertCommand(0, new ShowLoaderCommand("LOADING", ReturnContentLoadProgress));
		}

		#endregion

		#region ContentInits

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<CustomNumberModalContent>();

			numbersSelected = data.customNumbers;//sets the initial selected numbers
				
			// Reset so that SavedLottoTicket stays null unless a save succeeds.
			savedLottoTicket = null;

			// Pool of every ball value: with a BallTotal of 20 it holds 1 through 20, and the
			// random button shuffles it and takes the first five.
			numbers = new int[ AppContent.Instance.AppData.GamePlayBlastMode.BallTotal ];

			for( int i = 0; i < numbers.Length; ++i )
			{
				numbers[i] = i + 1;
			}

			m_Content.numberSelect.Init();

			// Save starts disabled and unsubscribed, and from then on IsEnabled records whether
			// HandleSaveBtnOnPressed is attached, so the handler is added or removed only when
			// that flag flips.
			m_Content.saveBtn.IsEnabled = false;

			m_Content.saveBtn.OnPressed -= HandleSaveBtnOnPressed;

		}


		#endregion

		#region OverridableMethods

		protected override void PlayIn()
		{
			AppContent.Instance.GenericLoader.HideLoader();

			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");//slight woosh in audio

			// The prefab's resting position is the tween target; the panel is moved one screen
			// height above it and slides back down after a half-second delay.
			Vector3 initModalPos = m_Content.modalTransform.position;

			Vector3 modalPos = initModalPos;

			initModalPos.y += AppContent.Instance.Camera2DTK2D.ScreenExtents.height;

			m_Content.modalTransform.position = initModalPos;

			// Killing running tweens first stops an earlier animation on the same transform from
			// fighting this one.
			m_Content.modalTransform.DOKill();
			m_Content.modalTransform.DOMove(modalPos,.5f)
				.SetEase(Ease.OutBack)
				.SetDelay( .5f )//Extra amount of delay before moving
				.OnComplete(PlayInComplete);

			//fade blocker
			m_Content.blockerSprite.color = new Color(0f,0f,0f,0f);
			// The blocker starts as fully transparent black and fades to 85% opacity with the same
			// delay and duration as the slide.
			m_Content.blockerSprite.DOKill();
			m_Content.blockerSprite.DOFade(.85f,.5f)
				.SetEase(Ease.OutQuad)
				.SetDelay( .5f );//Extra amount of delay before fading
		}

		protected override void PlayInComplete()
		{
			AppContent.Instance.AudioManager.PlayUnique("LBTIKRDM.wav");//since the custom numbers have been initialized by this point, play the random/initial selection sound
			base.PlayInComplete();
		}
			
		//Used for adding all listeners in one location for use after the modal has finished its play in animation
		protected override void InitAfterPlayInComplete()
		{
			AppContent.Instance.TrackingManager.TrackEvent("GP_NumberPicker_Open", null, TrackingConstants.SDK_LOTTO_SET);

			// Listeners are attached only here, so buttons and selection events do nothing while
			// the modal is still sliding in.
			AddListeners();

			// Applied after AddListeners, so any selection events this raises reach the handlers.
			m_Content.numberSelect.SetSelection( numbersSelected );//set initial selected numbers and animations

		}	

		#region Button Listeners

		private void HandleCloseBtnOnPressed( object _sender, InteractionEventArgs _args )
		{
			AppContent.Instance.AudioManager.Play("LBBTN3.wav");
			CloseModal();
		}

		private void HandleClearBtnOnPressed( object _sender, InteractionEventArgs _args )
		{

			AppContent.Instance.AudioManager.Play("LBWOOSH2.wav");
			
			// Stopping the old handle before starting a new loop keeps repeated clears from
			// stacking sounds.
			if( sfxTicketFlipLoop != null )
			{
				sfxTicketFlipLoop.Stop();

			}

			sfxTicketFlipLoop = AppContent.Instance.AudioManager.Play("LBTIKRDM.wav",-1,int.MaxValue);


			// A cleared selection is never complete, so save is disabled and detached
			// unconditionally; removing a handler that is not attached does nothing.
			m_Content.saveBtn.IsEnabled = false;
			m_Content.saveBtn.OnPressed -= HandleSaveBtnOnPressed;

			m_Content.numberSelect.ClearSelection();
		}

		private void HandleRandomBtnOnPressed( object _sender, InteractionEventArgs _args )
		{
			AppContent.Instance.TrackingManager.TrackEvent("GP_NumberPicker_Randomize", null, TrackingConstants.SDK_LOTTO_SET);

			AppContent.Instance.AudioManager.Play("LBBTN2.wav");

			if( sfxTicketFlipLoop != null )
			{
				sfxTicketFlipLoop.Stop();

			}


			// Random picks are the first five entries of the shuffled pool, so BallTotal must be
			// at least five or the indexing throws.
			numbers.Shuffle();

			m_Content.numberSelect.SetSelection( new int[]{ numbers[0], numbers[1], numbers[2], numbers[3], numbers[4] } );//randomly set the numbers

			AppContent.Instance.AudioManager.PlayUnique("LBTIKRDM.wav");

			// Subscribing only on the disabled-to-enabled flip keeps repeated random presses from
			// attaching the save handler twice.
			if( m_Content.saveBtn.IsEnabled == false )
			{
				m_Content.saveBtn.IsEnabled = true;
				m_Content.saveBtn.OnPressed += HandleSaveBtnOnPressed;
			}
		}

		private void HandleSaveBtnOnPressed( object _sender, InteractionEventArgs _args )
		{
			AppContent.Instance.AudioManager.Play("LBBTN2.wav");

			// The service call runs in the callback handed to the loader, and it sends the user
			// id, the pending email address, the current selection and the ticket id from the data
			// object.
			AppContent.Instance.GenericLoader.ShowLoader( "SAVING",delegate {  

				CustomNumberService service = new CustomNumberService( AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, m_Content.numberSelect.SelectedNumbers, data.lottoTicketElement.DataVO.ID, null );

				service.Call( HandleCustomNumberServiceSuccess, HandleCustomNumberServiceFailure, null, true );

			}, null );
		}

		private void HandleCustomNumberServiceSuccess( object sender, RESTServiceEventArgs e )
		{
			//remove loader
			AppContent.Instance.GenericLoader.HideLoader();

			CustomNumberService service = e.CastService<CustomNumberService>();//get service, could also access service through external eventhandler variable

			AppContent.Instance.TrackingManager.TrackEvent("GP_NumberPicker_Submit", null, TrackingConstants.SDK_LOTTO_SET);

			// Callers read this through SavedLottoTicket after the modal has closed.
			savedLottoTicket = service.Ticket;//store the ticket

			CloseModal();
		}

		private void HandleCustomNumberServiceFailure( object sender, RESTServiceEventArgs e )
		{
			AppContent.Instance.GenericLoader.HideLoader();

			// On failure the modal stays open with its listeners attached, and only the fatal
			// error is shown.
			AppContent.Instance.ShowFatalError( GenericErrorDataVO.Create().AddHeader( "ERROR" ).AddMessage( "Unable to sync with server." ), e.Service.DebugLog, e.Service.CalledURL, "HandleCustomNumberServiceFailure");
		}

		private void HandleOnSelectComplete( object sender, EventArgs e )
		{
			// A finished selection ends the flip loop that the clear button started.
			if( sfxTicketFlipLoop != null )
			{
				sfxTicketFlipLoop.Stop();

			}
			AppContent.Instance.AudioManager.PlayUnique("LBTIKRDM.wav");

			if( m_Content.saveBtn.IsEnabled == false )
			{
				m_Content.saveBtn.IsEnabled = true;
				m_Content.saveBtn.OnPressed += HandleSaveBtnOnPressed;
			}
		}

		private void HandleOnSelectIncomplete( object sender, EventArgs e )
		{
			// This only flips when save was enabled, the mirror of the guard used when enabling
			// it.
			if( m_Content.saveBtn.IsEnabled == true )
			{
				m_Content.saveBtn.IsEnabled = false;
				m_Content.saveBtn.OnPressed -= HandleSaveBtnOnPressed;
			}
		}

		#endregion

		private void AddListeners()
		{
			//btn handling
			m_Content.closeBtn.OnPressed += HandleCloseBtnOnPressed;
			m_Content.clearBtn.OnPressed += HandleClearBtnOnPressed;
			m_Content.randomBtn.OnPressed += HandleRandomBtnOnPressed;

			//number selection handling
			m_Content.numberSelect.OnSelectComplete += HandleOnSelectComplete;
			m_Content.numberSelect.OnSelectIncomplete += HandleOnSelectIncomplete;
		}

		private void RemoveListeners()
		{
			//btn handling
			m_Content.closeBtn.OnPressed -= HandleCloseBtnOnPressed;
			m_Content.clearBtn.OnPressed -= HandleClearBtnOnPressed;
			m_Content.randomBtn.OnPressed -= HandleRandomBtnOnPressed;
			// Save is detached here as well, because the random button or a complete selection may
			// have attached it.
			m_Content.saveBtn.OnPressed -= HandleSaveBtnOnPressed;

			//number selection handling
			m_Content.numberSelect.OnSelectComplete -= HandleOnSelectComplete;
			m_Content.numberSelect.OnSelectIncomplete -= HandleOnSelectIncomplete;
		}
			
		protected override void PlayOut()
		{

			AppContent.Instance.AudioManager.Play("LBWOOSH3.wav");

			Vector3 modalPos = m_Content.modalTransform.position;

			// The panel moves one screen height down from its current position, so it leaves
			// downward after entering from above.
			modalPos.y -= AppContent.Instance.Camera2DTK2D.ScreenExtents.height;
			m_Content.modalTransform.DOKill();
			m_Content.modalTransform.DOMove(modalPos,.5f)
				.SetEase(Ease.InBack)
				.OnComplete(PlayOutComplete);
			
			//fade blocker out
			m_Content.blockerSprite.DOKill();
			m_Content.blockerSprite.DOFade(0f,.5f)
				.SetEase(Ease.InQuad);
		}

		private void CloseModal()
		{
			// Listeners are removed first so no button can fire again while the modal plays out.
			RemoveListeners();
			ClearSelf();
		}

		protected override void PlayOutComplete()
		{
			base.PlayOutComplete();
		}

		protected override void DisposeSelf()
		{

			//stop the looping sound
			if( sfxTicketFlipLoop != null )
			{
				// This stops the flip loop if the modal is disposed while it is still playing.
				sfxTicketFlipLoop.Stop();
				sfxTicketFlipLoop = null;
			}

			//stop tweens
			m_Content.modalTransform.DOKill();
			m_Content.blockerSprite.DOKill();

			// On the close path CloseModal has already run this, and repeating it does no harm
			// because removing absent handlers does nothing.
			RemoveListeners();

			base.DisposeSelf();
		}
	
		#endregion

	}
}
