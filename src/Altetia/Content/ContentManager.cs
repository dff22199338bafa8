/*
 * Keeps a registry of content groups keyed by ID and routes controllers to them. Groups are added
 * onto an existing GameObject or created fresh from a ContentGroupDataVO; both paths register
 * through InternalAddContentGroup, which rejects duplicate IDs, keeps root objects across scene
 * loads and hands each group the manager's one UpdateHandle. Show looks up the group named by the
 * controller's ContentGroupID and throws if the ID is empty or unknown. Disposal releases the
 * handle, then disposes every group and drops the registry.
 */
using System;
using System.Collections.Generic;
using Altetia.Command;
using Altetia.DelayedExecution;
using UnityEngine;

namespace Altetia.Content
{
    public class ContentManager : Core.KAbstractDisposable
    {
        private Dictionary<string, ContentGroup> m_ContentGroups;
        /// <summary>
        /// One handle per manager, shared by every group's mode, so the manager is the one that
        /// disposes it.
        /// </summary>
        private UpdateHandle m_UpdateHandle;

        public ContentManager()
        {
            m_ContentGroups = new Dictionary<string, ContentGroup>();
            m_UpdateHandle = UpdateHandle.Create("Content Manager");
        }

        protected override void DisposeSelf()
        {
            if (m_UpdateHandle != null)
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }
            
            DisposeContentHolders();
            base.DisposeSelf();
        }

        private void DisposeContentHolders()
        {
            if (m_ContentGroups != null)
            {
                foreach (var e in m_ContentGroups)
                {
                    e.Value.Dispose();
                }
                m_ContentGroups.Clear();
                m_ContentGroups = null;
            }
        }

        public ContentGroup AddContentGroupToExistingGameObject(GameObject _gameObject, ContentGroupDataVO _vo)
        {
            // An existing ContentGroup component is reused, so the GameObject never gets a second
            // one.
            ContentGroup group = _gameObject.GetComponent<ContentGroup>();
            if (group == null)
            {
                group = _gameObject.AddComponent<ContentGroup>();
            }
            return InternalAddContentGroup(group, _vo);
        }

        public ContentGroup CreateNewContentGroup(ContentGroupDataVO _vo)
        {
            GameObject groupGO = new GameObject("[CG] - " + _vo.ID);
            ContentGroup group = groupGO.AddComponent<ContentGroup>();
            Transform groupTransform = groupGO.transform;
            if (_vo.Parent != null)
            {
                // Parenting happens before the local values are set, so position and rotation end
                // up relative to the parent.
                groupTransform.parent = _vo.Parent;
            }
            
            groupTransform.localPosition = _vo.LocalPosition;
            groupTransform.localRotation = _vo.LocalOrientation;
            // Scale is forced to one whatever the parent's scale.
            groupTransform.localScale = Vector3.one;
            return InternalAddContentGroup(group, _vo);
        }

        public ContentGroup GetContentGroup(string _id)
        {
            // Unknown IDs give null rather than an exception, so callers must check.
            return m_ContentGroups.ContainsKey(_id) ? m_ContentGroups[_id] : null;
        }

        private ContentGroup InternalAddContentGroup(ContentGroup _group, ContentGroupDataVO _vo)
        {
            // Throws before InitData or registration, so the registry is unchanged on a duplicate
            // ID.
            if (m_ContentGroups.ContainsKey(_vo.ID))
            {
                throw new ArgumentException("[Content] - Tried to add existing group with id " + _vo.ID +
                                            " but it already exists!");
            }

            // Unity applies DontDestroyOnLoad only to root GameObjects; a parented group follows
            // its parent's lifetime.
            if (_group.gameObject.transform.parent == null)
            {
                GameObject.DontDestroyOnLoad(_group.gameObject);
            }
            
            _group.InitData(_vo, m_UpdateHandle);

            m_ContentGroups.Add(_vo.ID, _group);

            return _group;
        }

        public T Show<T>(T controller, bool _forceShow = false)
            where T : AbstractContentController
        {
            InternalShow(controller, _forceShow);
            // Returns the same controller typed as T so the caller can keep using it.
            return controller;
        }

        private void InternalShow(AbstractContentController _controller, bool _forceShow)
        {
            string cgid = _controller.ContentGroupID;
            if (string.IsNullOrEmpty(cgid))
            {
                throw new ArgumentException("[Content] - Controller " + _controller + 
                                            " doesn't have a Content Group ID. Did you add the ContentGroupAttribute or set the ContentGroupID?");
            }
            
            ContentGroup group = GetContentGroup(cgid);

            if (group == null)
            {
                throw new ArgumentException("[Content] - Tried to show " + _controller + " with Content Group ID of " + cgid + 
                                            " but no group exists with that ID!");
            }
            
            Debug.Log("Showing " + _controller.GetType() + " on " + cgid);
            
            group.Show(_controller, _forceShow);
        }

        public void Clear(string _groupID)
        {
            ContentGroup group = GetContentGroup(_groupID);
            // Clearing an unknown group ID does nothing.
            if (group != null)
            {
                group.Clear();
            }
        }
        
        public void SetActiveOnAllContentGroupGameObjects(bool _isActive)
        {
            // Only toggles the GameObjects; groups stay registered and their content is untouched.
            foreach (KeyValuePair<string, ContentGroup> pair in m_ContentGroups)
            {
                pair.Value.gameObject.SetActive(_isActive);
            }
        }
    }
}
