using System;
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Core;
using UnityEngine;

namespace Altetia.Content
{
    /// <summary>
    /// Abstract class for creating a Content and its controller logic.
    /// </summary>
    public abstract class AbstractContentController : KAbstractDisposable
    {
        private SequentialCommand m_ContentRequiredAssetsCommand;
        private AbstractContent m_Content;
        /// <summary>
        /// The group ID picks the display group, the prefab ID the asset to create, and the
        /// libraries must be loaded before it.
        /// </summary>
        private readonly string m_ContentGroupID, m_ContentPrefabID;
        private readonly string[] m_ContentRequiredLibraries;
        private LibraryHandle m_LibraryHandle;
        
        /// <summary>
        /// The progress fields run from 0 to 1 and are set to exactly 1 on completion, whatever the
        /// last progress report was.
        /// </summary>
        protected float m_ContentPrefabLoadProgress;
        
        protected float m_LibraryDownloadToDiskProgress;
        protected float m_LibraryLoadIntoMemoryProgress;
        
        /// <summary>
        /// With no libraries given, contentRequiredLibraries is an empty array, not null.
        /// </summary>
        protected AbstractContentController(string contentGroupID, string contentPrefabID, params string[] contentRequiredLibraries)
        {
            m_ContentGroupID = contentGroupID;
            m_ContentPrefabID = contentPrefabID;
            m_ContentRequiredLibraries = contentRequiredLibraries;
        }

        public event EventHandler OnLoadContentSuccess;
        public event EventHandler OnPlayInComplete;
        public event EventHandler OnPlayOutComplete;
        internal event EventHandler OnRequestClear;

        internal bool IsClearRequested
        {
            get;
            private set;
        }
        
        public string ContentGroupID
        {
            get { return m_ContentGroupID; }
        }
        
        public string ContentPrefabID
        {
            get { return m_ContentPrefabID; }
        }

        public bool IsControllerDisposed
        {
            get;
            private set;
        }

        /// <summary>
        /// Listeners are cleared first so no event fires from a controller being torn down.
        /// </summary>
        protected override void DisposeSelf()
        {
            OnLoadContentSuccess = null;
            OnPlayInComplete = null;
            OnPlayOutComplete = null;
            OnRequestClear = null;
            
            if (m_LibraryHandle != null)
            {
                m_LibraryHandle.Dispose();
                m_LibraryHandle = null;
            }
            
            if (m_ContentRequiredAssetsCommand != null)
            {
                m_ContentRequiredAssetsCommand.Dispose();
                m_ContentRequiredAssetsCommand = null;
            }
            
            // The flag is set before disposing the content, so the content's back-call skips
            // disposing this controller again.
            IsControllerDisposed = true;
            if(m_Content != null && !m_Content.IsContentDisposed && !m_Content.IsDisposed) 
            {
                m_Content.Dispose();
            }
            m_Content = null;

            base.DisposeSelf();
        }
        
        public T GetContent<T>() 
            where T : AbstractContent
        {
            return m_Content as T;
        }
        
        /// <summary>
        /// Entry point for ContentGroup
        /// </summary>
        internal void InternalLoadContent()
        {
            m_ContentRequiredAssetsCommand = new SequentialCommand();

            // ToString names the handle, so subclasses overriding it change that name.
            m_LibraryHandle = LibraryHandle.Create(ToString(), m_ContentRequiredLibraries);
            m_LibraryHandle.OnDownloadToDiskProgress += HandleLibraryDownloadToDiskProgress;
            m_LibraryHandle.OnLoadIntoMemoryProgress += HandleLibraryLoadIntoMemoryProgress;
	        
            DownloadLibraryHandleToDiskCommand dlCmp = new DownloadLibraryHandleToDiskCommand(m_LibraryHandle);
            // This listener is disposed together with its command by the sequence, so it goes away
            // with the command.
            dlCmp.OnComplete += HandleLibraryDownloadComplete;
            m_ContentRequiredAssetsCommand.AppendCommand(dlCmp);
	        
            LoadLibraryHandleIntoMemoryCommand loadCmd = new LoadLibraryHandleIntoMemoryCommand(m_LibraryHandle);
            loadCmd.OnComplete += HandleLibraryLoadComplete;
            m_ContentRequiredAssetsCommand.AppendCommand(loadCmd);

            // Subclasses may append or insert commands here; they run after the library load, and
            // before it if inserted at an earlier index.
            PreloadContentHook(m_ContentRequiredAssetsCommand, m_LibraryHandle);
            
            m_ContentRequiredAssetsCommand.OnComplete += HandlePreloadContentCommandComplete;
            
            // If every step completes synchronously, the complete handler runs before Execute
            // returns.
            m_ContentRequiredAssetsCommand.Execute();
        }

        private void HandleLibraryDownloadComplete(object sender, EventArgs e)
        {
            m_LibraryDownloadToDiskProgress = 1;
        }

        private void HandleLibraryDownloadToDiskProgress(object sender, EventArgs e)
        {
            m_LibraryDownloadToDiskProgress = m_LibraryHandle.ProgressDownloadToDisk;
        }
        
        private void HandleLibraryLoadComplete(object sender, EventArgs e)
        {
            m_LibraryLoadIntoMemoryProgress = 1;
        }

        private void HandleLibraryLoadIntoMemoryProgress(object sender, EventArgs e)
        {
            m_LibraryLoadIntoMemoryProgress = m_LibraryHandle.ProgressLoadIntoMemory;
        }

        private void HandlePreloadContentCommandComplete(object sender, EventArgs e)
        {
            // Progress listeners are detached here, but the library handle stays loaded until the
            // controller is disposed.
            m_LibraryHandle.OnDownloadToDiskProgress -= HandleLibraryDownloadToDiskProgress;
            m_LibraryHandle.OnLoadIntoMemoryProgress -= HandleLibraryLoadIntoMemoryProgress;
            
            // The finished sequence is disposed while still inside its own completion dispatch;
            // the field is nulled so DisposeSelf skips it.
            m_ContentRequiredAssetsCommand.Dispose();
            m_ContentRequiredAssetsCommand = null;
            
            // Checked only after the libraries have loaded, so a missing prefab ID fails late, as
            // an exception thrown from a callback.
            if (string.IsNullOrEmpty(ContentPrefabID))
            {
                throw new ArgumentNullException("[Content] - ContentPrefabID is null or empty. Did you set the ContentPrefabID on your ContentController?");
            }
            AssetManager.Instance.CreateUnmanagedComponentAsync<AbstractContent>(ContentPrefabID, HandleContentPrefabLoadComplete,
                                                                                 HandleContentPrefabLoadProgress);
        }

        private void HandleContentPrefabLoadComplete(AbstractContent _content)
        {
            if (IsControllerDisposed)
            {
                if (_content != null)
                {
                    _content.Dispose();
                }
                return;
            }
            m_ContentPrefabLoadProgress = 1;
            m_Content = _content;
            // The back-link is set before success is dispatched, so listeners can reach the
            // controller through the content.
            m_Content.InternalSetController(this);
            DispatchLoadContentSuccess();
        }
        
        private void HandleContentPrefabLoadProgress(float _progress)
        {
            m_ContentPrefabLoadProgress = _progress;
        }

        /// <summary>
        /// Called by internally after the prefab has loaded, if you need to do any inits immediately.
        /// </summary>
        public virtual void InitAfterPrefabLoadComplete()
        {
            
        }
        
        /// <summary>
        /// Entry point for the play in lifecycle. Calls PlayIn.
        /// </summary>
        internal void InternalPlayIn()
        {
            PlayIn();
        }

        /// <summary>
        /// Entry point for the init lifecycle. Calls InitAfterPlayInComplete.
        /// </summary>
        internal void InternalInit()
        {
            InitAfterPlayInComplete();
        }

        /// <summary>
        /// Entry point for the play out lifecycle. Calls PlayOut.
        /// </summary>
        internal void InternalPlayOut()
        {
            PlayOut();
        }

        protected virtual void PreloadContentHook(SequentialCommand _preloadContentCommand, LibraryHandle _libraryHandle)
        {
            
        }

        /// <summary>
        /// Should call this when loading and initialization of this controller is complete.
        /// </summary>
        protected void DispatchLoadContentSuccess()
        {
            OnLoadContentSuccess.Dispatch(this);
        }

        /// <summary>
        /// Hook for play in lifecycle, to be implemented by the child controller.
        /// </summary>
        protected virtual void PlayIn()
        {
            PlayInComplete();
        }

        /// <summary>
        /// Convienence method for ending the play in lifecycle.
        /// </summary>
        protected virtual void PlayInComplete()
        {
            DispatchPlayInComplete();
        }

        /// <summary>
        /// Should only be called after the Content and Controller are ready to be interactable. Normally called after VisualState animations, but if none, then after PlayIn.
        /// </summary>
        protected void DispatchPlayInComplete()
        {
            OnPlayInComplete.Dispatch(this);
        }

        /// <summary>
        /// Hook for initialization lifecycle, to be implemented by child controller. More initializations can occr here instead of PlayIn.
        /// </summary>
        protected virtual void InitAfterPlayInComplete()
        {

        }

        /// <summary>
        /// Hook for play out lifecycle, to be implemented by child controller.
        /// </summary>
        protected virtual void PlayOut()
        {
            PlayOutComplete();
        }
        
        /// <summary>
        /// Convienence method for ending play out lifecycle. Dispatches OnPlayOutComplete event. 
        /// </summary>
        protected virtual void PlayOutComplete()
        {
            DispatchPlayOutComplete();
        }

        /// <summary>
        /// Dispatches a request to get cleared.
        /// </summary>
        protected void ClearSelf()
        {
            // The flag is set before dispatch so the group can tell a self-requested clear from an
            // external one.
            IsClearRequested = true;
            OnRequestClear.Dispatch(this);
        }

        protected void DispatchPlayOutComplete()
        {
            OnPlayOutComplete.Dispatch(this);
        }
    }
}
