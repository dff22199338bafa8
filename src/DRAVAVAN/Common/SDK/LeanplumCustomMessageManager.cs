/*
 * Wraps a Java class for Leanplum custom messages behind a Unity component that survives scene
 * loads. Awake renames the GameObject and creates the Java class handle, so every other method
 * depends on Awake having run; before that, the handle is null. DefineLeanplumAction sends a
 * serialized action definition. The GetContext methods read values from a named message context,
 * and the Run, Mute and Release methods act on that context. OnCustomMessageTriggered raises
 * OnCustomMessageReceived with the context name.
 */
using System;
using Altetia.Core;
using UnityEngine;

namespace DRAVAVAN.Common.SDK
{
	/// <summary>
	/// Carries the context name that the Get, Run, Mute and Release calls take as their first
	/// argument.
	/// </summary>
	public class LeanplumCustomMessageEventArgs : EventArgs
	{
		public string ContextName;

		public LeanplumCustomMessageEventArgs(string _contextName)
		{
			ContextName = _contextName;
		}
	}
	
	public class LeanplumCustomMessageManager : KMonoBehaviour
	{
		public const string GO_NAME = "LeanplumCustomMessageManager";
		
		private const string EDITOR_NOT_IMPLEMENTED_STRING = "Not Implemented";
		private const string EDITOR_NOT_IMPLEMENTED_COLOR = "0xFFFFFFFF";
		
		private AndroidJavaClass m_LeanplumCustomMessaging = null;
		
		
		public event EventHandler<LeanplumCustomMessageEventArgs> OnCustomMessageReceived;
		
		public override void Awake ()
		{
			base.Awake ();
			
			// Fixed name, equal to GO_NAME, so the object can be found by name.
			name = GO_NAME;
			DontDestroyOnLoad(this);
			m_LeanplumCustomMessaging = new AndroidJavaClass("com.dravavan.leanplumcustommessaging.UnityLeanplumCustomMessaging");
		}
		
		/// <summary>
		/// Releases the Java class handle and drops all event subscribers before base disposal.
		/// </summary>
		protected override void DisposeSelf ()
		{
			if (m_LeanplumCustomMessaging != null)
			{
				m_LeanplumCustomMessaging.Dispose ();
				m_LeanplumCustomMessaging = null;
			}
			
			OnCustomMessageReceived = null;
			
			base.DisposeSelf ();
		}
		
		/// <summary>
		/// Serializes the VO to JSON and passes it, with the current activity, to the Java
		/// DefineLeanplumAction. Returns that call's success flag after disposing the activity and
		/// player references.
		/// </summary>
		public bool DefineLeanplumAction(LPDefineActionVO vo)
		{
			string strVO = vo.Serialization.SerializeToJSONString();
			
			AndroidJavaClass unityPlayerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activityObject = unityPlayerClass.GetStatic<AndroidJavaObject> ("currentActivity");
			
			bool success = m_LeanplumCustomMessaging.CallStatic<bool>("DefineLeanplumAction", activityObject, strVO);
			activityObject.Dispose ();
			unityPlayerClass.Dispose ();
			
			return success;
		}
		
		public string GetContextString(string _contextName, string _stringName)
		{
			return m_LeanplumCustomMessaging.CallStatic<string>("GetContextString", _contextName, _stringName);
		}
		
		public string GetContextFile(string _contextName, string _fileName)
		{
			return m_LeanplumCustomMessaging.CallStatic<string>("GetContextFile", _contextName, _fileName);
		}
		
		public int GetContextInt(string _contextName, string _intName)
		{
			return m_LeanplumCustomMessaging.CallStatic<int>("GetContextInt", _contextName, _intName);
		}
		
		public float GetContextFloat(string _contextName, string _floatName)
		{
			return m_LeanplumCustomMessaging.CallStatic<float>("GetContextFloat", _contextName, _floatName);
		}
		
		public bool GetContextBool(string _contextName, string _boolName)
		{
			return m_LeanplumCustomMessaging.CallStatic<bool>("GetContextBool", _contextName, _boolName);
		}
		
		public Color GetContextColor(string _contextName, string _colorName)
		{
			string strColor = String.Empty;
			
			strColor = m_LeanplumCustomMessaging.CallStatic<string>("GetContextColor", _contextName, _colorName);
			
			// The Java side returns the color as a hex string, which ColorUtil.HexToColor32
			// decodes.
			return Altetia.Util.ColorUtil.HexToColor32(strColor);
		}
		
		public void RunContextAction(string _contextName, string _actionName)
		{
			m_LeanplumCustomMessaging.CallStatic("RunContextAction", _contextName, _actionName);
		}
		
		public void RunContextTrackedAction(string _contextName, string _actionName)
		{
			m_LeanplumCustomMessaging.CallStatic("RunContextTrackedAction", _contextName, _actionName);
		}
		
		public void MuteFutureMessagesOfSameKind(string _contextName)
		{
			m_LeanplumCustomMessaging.CallStatic("MuteFutureMessagesOfSameKind", _contextName);
		}
		
		public void ReleaseContext(string _contextName)
		{
			m_LeanplumCustomMessaging.CallStatic("ReleaseContext", _contextName);
		}
		
		/// <summary>
		/// Wraps the context name in LeanplumCustomMessageEventArgs and raises
		/// OnCustomMessageReceived to subscribers such as LeanplumManager.
		/// </summary>
		private void OnCustomMessageTriggered(string _contextName)
		{
			OnCustomMessageReceived.Dispatch(this, new LeanplumCustomMessageEventArgs (_contextName));
		}
	}
}
