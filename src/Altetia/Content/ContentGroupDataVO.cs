/*
 * Plain settings record for a content group: its ID, mode, parent transform and local pose. Every
 * Create overload funnels into the five-argument one, filling omitted values with SINGLE mode, no
 * parent, zero position and identity rotation; for example Create("HUD", someParent) gives a
 * SINGLE group at the parent's origin with no rotation.
 */
using Altetia.Data;
using UnityEngine;

namespace Altetia.Content
{
    public class ContentGroupDataVO : KAbstractDataVO
    {
        /// <summary>
        /// Used as the key in ContentManager's registry and in the created GameObject's name, so it
        /// must be unique per manager.
        /// </summary>
        public string ID;
        public ContentGroupModeEnum Mode;
        /// <summary>
        /// When null, a newly created group stays at the scene root, where ContentManager marks it
        /// to survive scene loads.
        /// </summary>
        public Transform Parent;
        public Vector3 LocalPosition;
        public Quaternion LocalOrientation;

        public static ContentGroupDataVO Create(string _id)
        {
            return Create(_id, ContentGroupModeEnum.SINGLE, null, Vector3.zero, Quaternion.identity);
        }
        
        public static ContentGroupDataVO Create(string _id, ContentGroupModeEnum _mode)
        {
            return Create(_id, _mode, null, Vector3.zero, Quaternion.identity);
        }

        public static ContentGroupDataVO Create(string _id, ContentGroupModeEnum _mode, Transform _parent)
        {
            return Create(_id, _mode, _parent, Vector3.zero, Quaternion.identity);
        }
				
        public static ContentGroupDataVO Create(string _id, ContentGroupModeEnum _mode, Transform _parent, Vector3 _localPosition)
        {
            return Create(_id, _mode, _parent, _localPosition, Quaternion.identity);
        }

        public static ContentGroupDataVO Create(string _id, Transform _parent)
        {
            return Create(_id, ContentGroupModeEnum.SINGLE, _parent, Vector3.zero, Quaternion.identity);
        }

        public static ContentGroupDataVO Create(string _id, Transform _parent, Vector3 _localPosition)
        {
            return Create(_id, ContentGroupModeEnum.SINGLE, _parent, _localPosition, Quaternion.identity);
        }		

        public static ContentGroupDataVO Create(string _id, Transform _parent, Vector3 _localPosition,
					                            Quaternion _localOrientation)
        {
            return Create(_id, ContentGroupModeEnum.SINGLE, _parent, _localPosition, _localOrientation);
        }

        public static ContentGroupDataVO Create(string _id, ContentGroupModeEnum _mode, Transform _parent, 
                                                Vector3 _localPosition, Quaternion _localOrientation)
        {
            return new ContentGroupDataVO{ID = _id, Mode = _mode, Parent = _parent, LocalPosition = _localPosition, LocalOrientation = _localOrientation};
        }

        protected override void DisposeSelf()
        {
            // Dropping the Transform reference keeps a disposed record from holding on to it.
            Parent = null;
            base.DisposeSelf();
        }
    }
}
