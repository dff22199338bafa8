/*
 * ContentManager is checked with a single content group: showing a second controller must play the
 * first one out and dispose it. FrameworkTestControllerA and B record their lifecycle steps, and
 * their content is expected to be parented to the group's transform.
 */
using System;
using Altetia.Content;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class ContentTests : IDisposable
    {
        private readonly FrameworkTestScope m_Scope = new FrameworkTestScope();

        public void Dispose()
        {
            m_Scope.Dispose();
        }

        [Fact]
        public void SingleGroupPlaysTheShownControllerOutBeforeTheNextLoads()
        {
            FrameworkTestScope.InitAssets();
            var contentManager = new ContentManager();
            ContentGroup group = contentManager.CreateNewContentGroup(ContentGroupDataVO.Create("Main"));

            FrameworkTestControllerA first = contentManager.Show(new FrameworkTestControllerA());
            // The first controller reaches three steps: loaded, played in and initialised.
            Assert.True(StandInPlayer.RunUntil(() => first.Steps.Count == 3, 5f));
            Assert.Equal(new[] { "Loaded", "PlayIn", "Init" }, first.Steps);
            FrameworkTestContentA firstContent = first.GetContent<FrameworkTestContentA>();
            Assert.Same(group.transform, firstContent.transform.parent);

            FrameworkTestControllerB second = contentManager.Show(new FrameworkTestControllerB());
            Assert.True(StandInPlayer.RunUntil(() => second.Steps.Count == 3, 5f));
            // Showing the second adds PlayOut to the first and disposes both it and its content.
            Assert.Equal(new[] { "Loaded", "PlayIn", "Init", "PlayOut" }, first.Steps);
            Assert.True(first.IsDisposed);
            Assert.True(firstContent.IsDisposed);
            Assert.Same(group.transform, second.GetContent<FrameworkTestContentB>().transform.parent);

            // The manager is disposed here, since the scope above doesn't own it.
            contentManager.Dispose();
        }
    }
}
