/*
 * Gives subclasses one-time disposal: Dispose runs DisposeSelf once and then sets IsDisposed, so
 * IsDisposed still reads false during DisposeSelf and later calls return at once.
 */
using System;

namespace Altetia.Core
{
    public abstract class KAbstractDisposable : IDisposable
    {
        protected KAbstractDisposable()
        {
        }
	
        public bool IsDisposed
        {
            get;
            private set;
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            DisposeSelf();
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        protected virtual void DisposeSelf()
        {
        }
    }
}
