/*
 * Command that loads a scene by name additively and completes when the load finishes, polling the
 * AsyncOperation on each update of the AssetManager singleton and reporting progress until then.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Altetia;
using Altetia.Core;
using Altetia.Command;
using Altetia.AssetManagement;

namespace Altetia.AssetManagement
{
	public class LoadSceneCommand : AbstractCommand {
		private AsyncOperation m_SceneLoader;
		private string m_SceneName;
		private AssetManager m_AssetManager;
		private Action<float> m_ProgressCallback;

		/// <summary>
		/// The parameter shares the field's name, hence the this qualifier when storing it.
		/// </summary>
		public LoadSceneCommand( string _sceneName, Action<float> m_ProgressCallback = null)
		{
			m_SceneName = _sceneName;
			this.m_ProgressCallback = m_ProgressCallback;
			m_AssetManager = AssetManager.Instance;
		}

		protected override void DisposeSelf()
		{
			if( m_AssetManager != null )
			{
				// Unsubscribes in case the command is disposed while the scene is still loading.
				m_AssetManager.UpdateHandle.OnUpdate -= HandleSceneLoadOnUpdate;
			}
			m_AssetManager = null;
			m_SceneLoader = null;
			m_ProgressCallback = null;
			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			// Additive mode keeps scenes already loaded open alongside the new one.
			m_SceneLoader = SceneManager.LoadSceneAsync( m_SceneName, LoadSceneMode.Additive);
			m_AssetManager.UpdateHandle.OnUpdate += HandleSceneLoadOnUpdate;
		}

		private void HandleSceneLoadOnUpdate(object sender, EventArgs e)
		{
			if( m_SceneLoader.isDone )
			{
				m_AssetManager.UpdateHandle.OnUpdate -= HandleSceneLoadOnUpdate;
				CompleteCommand();
			}
			else if( m_ProgressCallback != null )
			{
				// Progress is reported only on updates where the load is not yet done, so no final
				// value is sent.
				m_ProgressCallback.Invoke( m_SceneLoader.progress );
			}
		}       
	}
}
