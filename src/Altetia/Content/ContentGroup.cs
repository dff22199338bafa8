/*
 * Scene component for one named slot: InitData stores its settings and builds a mode object from
 * the configured Mode, and Show and Clear are passed straight to that mode. InitData must have set
 * a mode before Show or Clear is called.
 */
using Altetia.Core;
using Altetia.Data;
using Altetia.DelayedExecution;
using UnityEngine;

namespace Altetia.Content
{
    public class ContentGroup : KMonoBehaviour
    {
        private ContentGroupDataVO m_GroupDataVO;
        private BaseGroupMode m_GroupMode;

        public ContentGroup()
        {
            
        }

        public ContentGroupDataVO GroupDataVO
        {
            get { return m_GroupDataVO; }
        }

        public override void Awake()
        {
            base.Awake();
        }

        internal void InitData(ContentGroupDataVO _vo, UpdateHandle _updateHandle)
        {
            m_GroupDataVO = _vo;
            // The manager's update handle is passed through to the mode.
            if (m_GroupDataVO.Mode == ContentGroupModeEnum.SINGLE)
            {
                m_GroupMode = new SingleGroupMode(this, _updateHandle);
            }
            else if (m_GroupDataVO.Mode == ContentGroupModeEnum.MULTIPLE)
            {
                
            }
        }
        
        public void Show(AbstractContentController _controller, bool _forceShow = false)
        {
            // _forceShow is forwarded unchanged; what it does is decided by the mode.
            m_GroupMode.Show(_controller, _forceShow);
        }

        public void Clear()
        {
            m_GroupMode.Clear();
        }

        protected override void DisposeSelf()
        {
            base.DisposeSelf();
        }
    }
}
