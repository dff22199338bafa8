using System;
using UnityEngine;

namespace Altetia.Core
{
    /// <summary>
    /// MonoBehaviour twin of KAbstractDisposable: subclasses release their state in DisposeSelf and
    /// call base. Disposing destroys the GameObject, and destroying the GameObject disposes.
    /// </summary>
    public abstract class KMonoBehaviour : MonoBehaviour, IDisposable
    {
        private bool m_IsBeingDestroyed;

        public bool IsDisposed
        {
            get;
            private set;
        }

        public virtual void Awake()
        {
        }

        public virtual void Start()
        {
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            DisposeSelf();
            // As in KAbstractDisposable, IsDisposed reads false inside DisposeSelf.
            IsDisposed = true;
            if (!m_IsBeingDestroyed)
            {
                Destroy(gameObject);
            }
        }

        protected virtual void DisposeSelf()
        {
        }

        protected virtual void OnDestroy()
        {
            m_IsBeingDestroyed = true;
            Dispose();
        }
    }
}
