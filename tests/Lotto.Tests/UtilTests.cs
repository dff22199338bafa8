/*
 * Engine-free checks of three Altetia helpers: placeholder filling, Subscriber issue and
 * unsubscribe, and build number comparison.
 */
using System.Collections.Generic;
using Altetia.Plugins;
using Altetia.Util;
using Xunit;

namespace Lotto.Tests
{
	public class UtilTests
	{
		[Fact]
		public void ContextualizerFillsPlaceholders()
		{
			Dictionary<string, string> variables = new Dictionary<string, string> { { "amount", "$5" } };
			// A placeholder with no matching key is left as written.
			Assert.Equal("You won $5! {unknown}", StringContextualizer.ParseVars("You won {amount}! {unknown}", variables));
		}

		[Fact]
		public void SubscriberIssuesToSubscribersUntilTheyUnsubscribe()
		{
			int calls = 0;
			System.Action callback = () => calls++;
			System.Action once = null;
			// Once removes itself during the first Issue, which still reaches callback: 2 calls,
			// then callback is removed and the second Issue adds none.
			once = () => { calls++; Subscriber.Instance.Unsubscribe("util_tests_key", once); };
			Subscriber.Instance.Subscribe("util_tests_key", once);
			Subscriber.Instance.Subscribe("util_tests_key", callback);
			Subscriber.Instance.Issue("util_tests_key");
			Subscriber.Instance.Unsubscribe("util_tests_key", callback);
			Subscriber.Instance.Issue("util_tests_key");
			Assert.Equal(2, calls);
		}

		/// <summary>
		/// The first case shows parts compare as numbers: 10 is above 9 though "10" sorts below "9"
		/// as text.
		/// </summary>
		[Theory]
		[InlineData("2.3.10", "2.3.9", 1)]
		[InlineData("2.3", "2.3.1", -1)]
		[InlineData("2.3", "2.3", 0)]
		[InlineData("2.3", "2.3.0", 1)]
		public void BuildNumbersCompareByComponent(string _current, string _reference, int _expected)
		{
			Assert.Equal(_expected, BuildNumberPlugin.CompareBuildNumbers(_current, _reference));
		}
	}
}
