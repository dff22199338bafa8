/*
 * Provides a generic object pool. A loading strategy decides when Acquire creates a new item
 * through the factory and when it takes one from the item store; Release always hands the item
 * back to that store. The store is a stack that either pushes at once (LIFO) or collects releases
 * and pushes them one frame later (LIFODeferred). Disposing the pool disposes the stored items
 * that implement IDisposable.
 */
namespace Altetia.Core.Collection
{
    using System;
    using System.Collections.Generic;
    using Altetia.DelayedExecution;
    using Altetia.Util;

    public class Pool<T> : KAbstractDisposable where T : class
    {
        public enum AccessMode
        {
            LIFO,
            LIFODeferred
        }

        public enum LoadingStrategy
        {
            Eager,
            Lazy,
            FillThenReuse
        }

        private interface IItemStore
        {
            T Fetch();
            void Store(T item);
            int Count { get; }
        }

        private interface ILoadinngStrategy
        {
            T Acquire();
        }

        /// <summary>
        /// Creates bufferedSize items up front and never creates more. Acquire only pops, so taking
        /// more items than are stored makes Stack.Pop throw InvalidOperationException.
        /// </summary>
        private class EagerLoadingStrategy : ILoadinngStrategy
        {
            private Func<T> m_CreateItem;
            private Pool<T>.IItemStore m_ItemStore;

            public EagerLoadingStrategy(Pool<T>.IItemStore itemStore, int bufferedSize, Func<T> createItem)
            {
                m_ItemStore = itemStore;
                m_CreateItem = createItem;
                Preload(bufferedSize);
            }

            private void Preload(int count)
            {
                for (int i = 0; i < count; ++i)
                {
                    m_ItemStore.Store(m_CreateItem());
                }
            }

            public T Acquire()
            {
                return m_ItemStore.Fetch();
            }
        }

        /// <summary>
        /// The first bufferedSize Acquire calls create new items without touching the store; later
        /// calls only pop. With bufferedSize 3, calls one to three create items, and call four
        /// returns the most recently released item, failing if none has been released.
        /// </summary>
        private class FillThenReuseLoadingStrategy : ILoadinngStrategy
        {
            private Func<T> m_CreateItem;
            private Pool<T>.IItemStore m_ItemStore;
            private int m_BufferedSize;
            private int m_CreateCount;

            public FillThenReuseLoadingStrategy(Pool<T>.IItemStore itemStore, int bufferedSize, Func<T> createItem)
            {
                m_ItemStore = itemStore;
                m_CreateItem = createItem;
                m_BufferedSize = bufferedSize;
                m_CreateCount = 0;
            }

            public T Acquire()
            {
                if (m_CreateCount < m_BufferedSize)
                {
                    m_CreateCount++;
                    return m_CreateItem();
                }

                return m_ItemStore.Fetch();
            }
        }

        /// <summary>
        /// Pops when the store holds items and otherwise creates one. bufferedSize only sets the
        /// stack's initial capacity here, so the number of items made is not capped.
        /// </summary>
        private class LazyLoadingStrategy : ILoadinngStrategy
        {
            private Func<T> m_CreateItem;
            private Pool<T>.IItemStore m_ItemStore;

            public LazyLoadingStrategy(Pool<T>.IItemStore itemStore, Func<T> createItem)
            {
                m_ItemStore = itemStore;
                m_CreateItem = createItem;
            }

            public T Acquire()
            {
                return (m_ItemStore.Count > 0) ? m_ItemStore.Fetch() : m_CreateItem();
            }
        }

        private class LIFOStore : Stack<T>, IItemStore
        {
            public LIFOStore(int capacity) : base(capacity)
            {
            }

            public T Fetch()
            {
                return base.Pop();
            }

            public void Store(T item)
            {
                base.Push(item);
            }
        }

        /// <summary>
        /// Declaring IItemStore again maps the interface to the new Fetch and Store below, so calls
        /// made through IItemStore reach the deferred versions.
        /// </summary>
        private class LIFODeferredStore : LIFOStore, IItemStore
        {
            private const string UPDATE_HANDLE_ID = "LIFODeferredStore_UpdateHandle";

            private readonly List<T> m_DeferredStores;
            private UpdateHandle m_Update;
            private bool m_IsDeferredStorePending;

            public LIFODeferredStore(int capacity) : base(capacity)
            {
                m_DeferredStores = new List<T>();
                m_Update = UpdateHandle.Create(UPDATE_HANDLE_ID);
            }

            public new T Fetch()
            {
                return base.Fetch();
            }

            /// <summary>
            /// Released items cannot be fetched until the next frame, so under Lazy loading an
            /// Acquire in the same frame creates a new item instead.
            /// </summary>
            public new void Store(T item)
            {
                m_DeferredStores.Add(item);
                if (!m_IsDeferredStorePending)
                {
                    m_Update.CallLaterFrames(1, StoreDeferred);
                }
            }

            /// <summary>
            /// Pushes in reverse release order, so the first item released ends on top. Releasing
            /// A, B, C pushes C, B, A, and the next Fetch returns A.
            /// </summary>
            private void StoreDeferred()
            {
                for (int i = m_DeferredStores.Count - 1; i >= 0; --i)
                {
                    base.Store(m_DeferredStores[i]);
                }

                m_DeferredStores.Clear();
                m_IsDeferredStorePending = false;
            }
        }

        private Pool<T>.IItemStore m_ItemStore;
        private Pool<T>.ILoadinngStrategy m_LoadingStrategy;

        /// <summary>
        /// The store is built before the strategy because EagerLoadingStrategy fills it from its
        /// constructor.
        /// </summary>
        public Pool(Func<T> createItem, AccessMode accessMode, LoadingStrategy loadingStrategy, int bufferedSize)
        {
            if (bufferedSize <= 0) throw new ArgumentOutOfRangeException("size", bufferedSize, "BufferedSize must be greater than 0");
            if (createItem == null) throw new ArgumentNullException("Factory cannot be null");
            m_ItemStore = InitItemStore(accessMode, bufferedSize);
            m_LoadingStrategy = InitLoadingStrategy(loadingStrategy, m_ItemStore, bufferedSize, createItem);
        }

        /// <summary>
        /// Only items held in the store are disposed; items still out with callers are not touched.
        /// The as cast passes null for items that are not IDisposable.
        /// </summary>
        protected override void DisposeSelf()
        {
            while (m_ItemStore.Count > 0)
            {
                Janitor.SafeDispose(m_ItemStore.Fetch() as IDisposable);
            }

            base.DisposeSelf();
        }

        private Pool<T>.IItemStore InitItemStore(AccessMode accessMode, int bufferedSize)
        {
            switch (accessMode)
            {
                case AccessMode.LIFO:
                    return new LIFOStore(bufferedSize);

                case AccessMode.LIFODeferred:
                    return new LIFODeferredStore(bufferedSize);
            }

            throw new NotImplementedException("AccessMode, " + Enum.GetName(typeof(AccessMode), accessMode) + ", not implemented");
        }

        private Pool<T>.ILoadinngStrategy InitLoadingStrategy(LoadingStrategy loadingStrategy, Pool<T>.IItemStore itemStore, int bufferedSize, Func<T> createItem)
        {
            switch (loadingStrategy)
            {
                case LoadingStrategy.Eager:
                    return new EagerLoadingStrategy(itemStore, bufferedSize, createItem);

                case LoadingStrategy.FillThenReuse:
                    return new FillThenReuseLoadingStrategy(itemStore, bufferedSize, createItem);

                case LoadingStrategy.Lazy:
                    return new LazyLoadingStrategy(itemStore, createItem);
            }

            throw new NotImplementedException("LoadingStrategy, " + Enum.GetName(typeof(LoadingStrategy), loadingStrategy) + ", not implemented");
        }

        /// <summary>
        /// Acquires count items and then releases them all, so they end up in the store. Under
        /// FillThenReuse this uses up the creation allowance, and under Eager a count above the
        /// stored items throws. With LIFODeferred, the released items arrive in the store one frame
        /// later.
        /// </summary>
        public void Warm(int count)
        {
            T[] items = new T[count];
            for (int i = 0; i < count; ++i)
            {
                items[i] = m_LoadingStrategy.Acquire();
            }

            for (int i = 0; i < count; ++i)
            {
                this.Release(items[i]);
            }
        }

        public T Acquire()
        {
            return m_LoadingStrategy.Acquire();
        }

        public void Release(T item)
        {
            m_ItemStore.Store(item);
        }
    }
}
