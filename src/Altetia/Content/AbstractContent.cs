/*
 * Base component for loaded content that links back to the controller that created it; disposing
 * either side disposes the other. IsContentDisposed is set first so the controller's disposal,
 * which checks it, does not dispose this content again.
 */
using Altetia.Core;
using UnityEngine;

namespace Altetia.Content
{
    /// <summary>
    /// Default class for instantiating into a ContentGroup via a ContentController.
    /// </summary>
    public abstract class AbstractContent : KMonoBehaviour
    {
        private AbstractContentController m_Controller;

        protected AbstractContent()
        {
        }

        public bool IsContentDisposed
        {
            get;
            private set;
        }
        
        public override void Awake()
        {
            base.Awake();
        }
        
        protected override void DisposeSelf()
        {
            IsContentDisposed = true;
            // Both flags are checked because IsDisposed is only set after DisposeSelf returns,
            // while IsControllerDisposed is set partway through the controller's disposal.
            if(m_Controller != null && !m_Controller.IsControllerDisposed && !m_Controller.IsDisposed) 
            {
                m_Controller.Dispose();
            }
            m_Controller = null;
            
            base.DisposeSelf();
        }

        internal void InternalSetController(AbstractContentController _controller)
        {
            m_Controller = _controller;
        }

        public T GetController<T>() 
            where T : AbstractContentController
        {
            // Returns null when no controller is set or it is not a T.
            return m_Controller as T;
        }
    }
}
