/*
 * Base for the strategies a ContentGroup forwards Show and Clear to; each mode holds its group and
 * the update handle given at construction. Disposal only drops these references without disposing
 * the handle, which ContentManager creates and disposes.
 */
using Altetia.Core;
using Altetia.Data;
using Altetia.DelayedExecution;
using UnityEngine;

namespace Altetia.Content
{
    public abstract class BaseGroupMode : KAbstractDisposable
    {
        protected ContentGroup m_Group;
        protected UpdateHandle m_UpdateHandle;

        public BaseGroupMode(ContentGroup _group, UpdateHandle _updateHandle)
        {
            m_Group = _group;
            m_UpdateHandle = _updateHandle;
        }

        protected override void DisposeSelf()
        {
            m_UpdateHandle = null;
            m_Group = null;
            
            base.DisposeSelf();
        }

        /// <summary>
        /// Entry point, used by ContentGroup
        /// </summary>
        /// <param name="_controller"></param>
        /// <param name="_forceShow"></param>
        public abstract void Show(AbstractContentController _controller, bool _forceShow = false);

        public abstract void Clear();
    }
}
