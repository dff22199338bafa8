/*
 * Shows tutorial screens and records which tutorial steps the user has finished. ShowTutorial
 * checks a chain of gates (order requirement, the global tutorial switch, already passed) before
 * building a controller from the flag key and handing it to the content manager. SaveFlag updates
 * the user's local step set at once and then sends the same change to the server. The server reply
 * raises OnSaveFlagComplete on success or shows a fatal error on failure. IsFlagPassed reads only
 * the local set, so a flag counts as passed as soon as SaveFlag returns, even before the server
 * answers.
 */
namespace DRAVAVAN.Lotto.Manager
{
	/// <summary>
	/// Tutorial manager.
	/// </summary>
	public class TutorialManager : Altetia.Core.KAbstractDisposable
	{
		/// <summary>
		/// Occurs when on save flag complete.
		/// </summary>
		public event System.EventHandler OnSaveFlagComplete;
		
		public bool ShouldForce2OutOfOrder;
		public bool ShouldForce2InOrder;
		private string m_LastFlag;
		private static System.Collections.Generic.Dictionary<string, int> fq;
		
		public TutorialManager()
		{
		}
		/// <summary>
		/// Maps a tutorial flag key to its own controller type and passes _data to it. Keys must
		/// match a case exactly, since the switch compares strings case-sensitively.
		/// </summary>
		private DRAVAVAN.Lotto.UI.BaseTutorialController CreateTutorialController(string _key, object _data)
		{
			DRAVAVAN.Lotto.UI.BaseTutorialController result;
			switch (_key)
			{
			case "BMTutorial01":
				result = new DRAVAVAN.Lotto.UI.BMTutorial01Controller(_data);
				break;
			case "BMTutorial02":
				result = new DRAVAVAN.Lotto.UI.BMTutorial02Controller(_data);
				break;
			case "M5Tutorial01":
				result = new DRAVAVAN.Lotto.UI.M5Tutorial01Controller(_data);
				break;
			case "M5Tutorial02":
				result = new DRAVAVAN.Lotto.UI.M5Tutorial02Controller(_data);
				break;
			case "MMTutorial01":
				result = new DRAVAVAN.Lotto.UI.MMTutorial01Controller(_data);
				break;
			case "MMTutorial02":
				result = new DRAVAVAN.Lotto.UI.MMTutorial02Controller(_data);
				break;
			case "MMTutorial03":
				result = new DRAVAVAN.Lotto.UI.MMTutorial03Controller(_data);
				break;
			case "MMTutorial04":
				result = new DRAVAVAN.Lotto.UI.MMTutorial04Controller(_data);
				break;
			case "MMTutorial05":
				result = new DRAVAVAN.Lotto.UI.MMTutorial05Controller(_data);
				break;
			case "MMTutorial06":
				result = new DRAVAVAN.Lotto.UI.MMTutorial06Controller(_data);
				break;
			case "MMTutorial07":
				result = new DRAVAVAN.Lotto.UI.MMTutorial07Controller(_data);
				break;
			case "MMTutorial08":
				result = new DRAVAVAN.Lotto.UI.MMTutorial08Controller(_data);
				break;
			case "MMTutorial09":
				result = new DRAVAVAN.Lotto.UI.MMTutorial09Controller(_data);
				break;
			case "MMTutorial10":
				result = new DRAVAVAN.Lotto.UI.MMTutorial10Controller(_data);
				break;
			case "MMTutorial11":
				result = new DRAVAVAN.Lotto.UI.MMTutorial11Controller(_data);
				break;
			case "OOCTutorial01":
				result = new DRAVAVAN.Lotto.UI.OOCTutorial1Controller(_data);
				break;
			case "OOCTutorial02":
				result = new DRAVAVAN.Lotto.UI.OOCTutorial2Controller(_data);
				break;
			case "OOCTutorial03":
				result = new DRAVAVAN.Lotto.UI.OOCTutorial3Controller(_data);
				break;
			case "OOCTutorial04":
				result = new DRAVAVAN.Lotto.UI.OOCTutorial4Controller(_data);
				break;
			case "OOCTutorial05":
				result = new DRAVAVAN.Lotto.UI.OOCTutorial5Controller(_data);
				break;
			case "OOCTutorial06":
				result = new DRAVAVAN.Lotto.UI.OOCTutorial6Controller(_data);
				break;
			case "PWTutorial01":
				result = new DRAVAVAN.Lotto.UI.PWTutorial01Controller(_data);
				break;
			case "TBTutorial01":
				result = new DRAVAVAN.Lotto.UI.TBTutorial01Controller(_data);
				break;
			case "TBTutorial02":
				result = new DRAVAVAN.Lotto.UI.TBTutorial02Controller(_data);
				break;
			case "TBTutorial03":
				result = new DRAVAVAN.Lotto.UI.TBTutorial03Controller(_data);
				break;
			case "TCTutorial01":
				result = new DRAVAVAN.Lotto.UI.TCTutorial01Controller(_data);
				break;
			case "TCTutorial02":
				result = new DRAVAVAN.Lotto.UI.TCTutorial02Controller(_data);
				break;
			// An unknown key still yields a controller, a bare BaseTutorialController built with
			// null, so the caller never receives null and _data is dropped.
			default:
				result = new DRAVAVAN.Lotto.UI.BaseTutorialController(null);
				return result;
			}
			return result;
		}
		/// <summary>
		/// Shows the tutorial.
		/// </summary>
		/// <param name="_flag">Flag.</param>
		/// <param name="_lastFlagRequirement">Last flag requirement.</param>
		public void ShowTutorial(string _flag, string _lastFlagRequirement, object _data)
		{
			UnityEngine.Debug.Log("Showing FLAG " + _flag + " with requirement " + _lastFlagRequirement + " ISPassed " + this.IsFlagPassed(_flag) + "TutorialEnabled: " + AppContent.Instance.AppData.Config.TutorialEnabled);
			// Enforces order only once a tutorial has been shown and the caller names a
			// requirement. For example, after "MMTutorial01" was shown, a call that requires
			// "MMTutorial02" is ignored. If either value is null, the call goes on.
			if (this.m_LastFlag != null && _lastFlagRequirement != null && this.m_LastFlag != _lastFlagRequirement)
			{
				return;
			}
			if (AppContent.Instance.AppData.Config.TutorialEnabled == false)
			{
				return;
			}
			// Checking this before recording the flag keeps m_LastFlag at the last tutorial
			// actually shown, not the last one asked for.
			if (this.IsFlagPassed(_flag))
			{
				return;
			}
			// Set before the show call so that a later ShowTutorial, for example one made from the
			// shown controller, can use this flag as its requirement.
			this.m_LastFlag = _flag;
			DRAVAVAN.Lotto.UI.BaseTutorialController tc = this.CreateTutorialController(_flag, _data);
			AppContent.Instance.ContentManager.Show<DRAVAVAN.Lotto.UI.BaseTutorialController>(tc, false);
		}
		/// <summary>
		/// Saves the flag.
		/// </summary>
		/// <param name="_flag">Flag.</param>
		/// <param name="_status">If set to <c>true</c> _status.</param>
		public void SaveFlag(string _flag, bool _status)
		{
			// Adds or removes the flag only when that changes the local set, so repeated calls
			// leave no duplicate entries.
			if (_status && !AppContent.Instance.UserData.TutorialStepLookupByValue.Contains(_flag))
			{
				AppContent.Instance.UserData.TutorialStepLookupByValue.Add(_flag);
			}
			else if (!_status && AppContent.Instance.UserData.TutorialStepLookupByValue.Contains(_flag))
			{
				AppContent.Instance.UserData.TutorialStepLookupByValue.Remove(_flag);
			}
			// The request is sent even when the local set did not change, so every SaveFlag call
			// costs one server round trip and raises one completion or failure callback.
			DRAVAVAN.Lotto.Net.SetTutorialFlagService setTutorialFlagService = new DRAVAVAN.Lotto.Net.SetTutorialFlagService(AppContent.Instance.UserData.UUID, AppContent.Instance.PendingLocalLoadUserData.EmailAddress, _flag, _status);
			setTutorialFlagService.Call(new System.EventHandler<Altetia.Net.RESTServiceEventArgs>(this.HandleSaveFlagSuccess), new System.EventHandler<Altetia.Net.RESTServiceEventArgs>(this.HandleSaveFlagFailure), null, true);
		}
		/// <summary>
		/// Raised once per successful SaveFlag request. A caller that saves several flags in a row
		/// gets one event for each.
		/// </summary>
		private void HandleSaveFlagSuccess(object sender, Altetia.Net.RESTServiceEventArgs e)
		{
			EventHandlerExtensions.Dispatch(this.OnSaveFlagComplete, this);
		}
		/// <summary>
		/// Any failed sync is treated as fatal and shows a generic error that carries the service's
		/// debug log and URL.
		/// </summary>
		private void HandleSaveFlagFailure(object sender, Altetia.Net.RESTServiceEventArgs e)
		{
			AppContent.Instance.ShowFatalError(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddMessage<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVOExtensions.AddHeader<DRAVAVAN.Lotto.Data.GenericErrorDataVO>(DRAVAVAN.Lotto.Data.GenericErrorDataVO.Create(), "ERROR", false), "Unable to sync with server.", false), e.Service.DebugLog, e.Service.CalledURL, "HandleSaveFlagFailure", true, false);
		}
		/// <summary>
		/// Determines whether this instance is flag passed the specified _flag.
		/// </summary>
		/// <returns><c>true</c> if this instance is flag passed the specified _flag; otherwise, <c>false</c>.</returns>
		/// <param name="_flag">Flag.</param>
		public bool IsFlagPassed(string _flag)
		{
			// When tutorials are switched off, every flag counts as passed, so nothing is shown
			// and CheckLegacyTutorialCompletion does nothing.
			if (AppContent.Instance.AppData.Config.TutorialEnabled == false)
			{
				return true;
			}
			if (AppContent.Instance.UserData.TutorialStepLookupByValue.Contains(_flag) == false)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Checks the legacy tutorial completion.
		/// </summary>
		public void CheckLegacyTutorialCompletion()
		{
			// Converts older progress: a user who passed "MMTutorial10" but has no
			// "MMTutorialCompleted" gets the first, eleventh and completed flags. This starts
			// three separate server saves and raises three completion events.
			if (this.IsFlagPassed("MMTutorialCompleted") == false && this.IsFlagPassed("MMTutorial10"))
			{
				this.SaveFlag("MMTutorial01", true);
				this.SaveFlag("MMTutorial11", true);
				this.SaveFlag("MMTutorialCompleted", true);
			}
		}
		/// <summary>
		/// Clears the tutorial.
		/// </summary>
		public void ClearTutorial()
		{
			// Removes whatever the content manager holds under this group name, which is where
			// shown tutorials are expected to live.
			AppContent.Instance.ContentManager.Clear("TK2D TUTORIAL");
		}
		/// <summary>
		/// Dispose OverRide State Of Managed or Unmanaged Objects
		/// </summary>
		protected override void DisposeSelf()
		{
			// Resets the public switches and drops all OnSaveFlagComplete subscribers before the
			// base disposal runs.
			this.ShouldForce2OutOfOrder = false;
			this.ShouldForce2InOrder = false;
			this.OnSaveFlagComplete = null;
			base.DisposeSelf();
		}
	}
}
