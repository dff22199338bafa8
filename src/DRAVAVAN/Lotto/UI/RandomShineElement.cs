/*
 * Runs a pool of shine sprites for random shine effects. Awake hides every sprite in Shines at
 * zero scale and full transparency and puts each one in a pool. Start schedules ShowNextShine
 * after a random 0.3 to 0.6 s delay. Each run moves one random sprite from the pool to the active
 * list and schedules itself again, so the chain repeats. After Shines.Length runs the pool is
 * empty and GetNextShine returns null, but the rescheduling still goes on.
 */
using System.Collections.Generic;
using Altetia.Core;
using Altetia.DelayedExecution;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
    /// <summary>
    /// Each instance keeps its own pool of the serialized shine sprites.
    /// </summary>
    public class RandomShineElement : KMonoBehaviour
    {
        // <header name="Static Attributes"/>
        public const float SHINE_SHOW_MIN = 0.3f;       // Minimum amount of seconds before showing next shine
        public const float SHINE_SHOW_MAX = 0.6f;       // Maximum ^

        // <header name="Serialized Fields"/>
        [SerializeField]
        public tk2dBaseSprite[] Shines;
        [SerializeField]
        public Vector3 shineScale = Vector3.one;

        // <header name="Private Attributes"/>
        private Color m_TransparentColor;
        private Color m_FullAlphaColor;
        /// <summary>
        /// This is the id of the pending call, kept so that Start can cancel it.
        /// </summary>
        private uint m_ShineShowTimeoutID;
        /// <summary>
        /// Each sprite is in exactly one of these two lists, and GetNextShine moves sprites from
        /// the pool to this one.
        /// </summary>
        private List<tk2dBaseSprite> m_ActiveShines;
        private List<tk2dBaseSprite> m_ShinePool;
        private UpdateHandle m_UpdateHandle;

        public override void Awake()
        {
            base.Awake();

            if( m_UpdateHandle == null )
            {
                m_UpdateHandle = UpdateHandle.Create( "Random Shine Element " + this.name );
            }

            m_TransparentColor = new Color( 1, 1, 1, 0 );
            m_FullAlphaColor = new Color( 1, 1, 1, 1 );
            m_ShinePool = new List<tk2dBaseSprite>();
            m_ActiveShines = new List<tk2dBaseSprite>();

            // Shines must be assigned and every entry must be non-null, because each one is
            // dereferenced here.
            int shineCount = Shines.Length;
            tk2dBaseSprite shine = null;
            for( int i = 0; i < shineCount; ++i )
            {
                shine = Shines[i];
                shine.scale = Vector3.zero;
                shine.color = m_TransparentColor;
                m_ShinePool.Add( shine );
            }
        }

        public override void Start()
        {
            base.Start();

            // Cancelling first means that running Start again leaves only one chain of timed
            // calls.
            m_UpdateHandle.CancelCall( m_ShineShowTimeoutID );
            m_ShineShowTimeoutID = m_UpdateHandle.CallLaterSeconds( Random.Range( SHINE_SHOW_MIN, SHINE_SHOW_MAX ), ShowNextShine );
        }

        private void ShowNextShine()
        {
            tk2dBaseSprite shine = GetNextShine();
            if( shine != null )
            {
                Transform shineTrans = shine.transform;
            }

            // The next call is scheduled even when no sprite was available, so the chain keeps
            // going.
            m_ShineShowTimeoutID = m_UpdateHandle.CallLaterSeconds( Random.Range( SHINE_SHOW_MIN, SHINE_SHOW_MAX ), ShowNextShine );
        }

        private tk2dBaseSprite GetNextShine()
        {
            if( m_ShinePool.Count <= 0 )
            {
                return null;
            }

            // The int overload of Random.Range excludes its upper bound. Example: with Count 3 the
            // index is 0, 1 or 2.
            int shineID = Random.Range( 0, m_ShinePool.Count );

            tk2dBaseSprite shine = m_ShinePool[shineID];

            // Removing the sprite from the pool stops it from being picked again.
            m_ShinePool.RemoveAt( shineID );
            m_ActiveShines.Add( shine );

            return shine;
        }

        protected override void DisposeSelf()
        {
            if( m_UpdateHandle != null )
            {
                m_UpdateHandle.Dispose();
                m_UpdateHandle = null;
            }

            m_ActiveShines = null;
            m_ShinePool = null;

            base.DisposeSelf();
        }
    }
}
