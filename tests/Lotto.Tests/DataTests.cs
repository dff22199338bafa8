/*
 * Checks the data layer: value objects round-trip through JSON with their defaults and nested VO
 * lists, a setter reports its change through Bindings, disposing a VO tears down its helpers, and
 * the raw Json parser returns plain dictionaries, lists and boxed primitives. ItemVO is a minimal
 * VO whose serialized keys and setter drive these checks.
 */
using System.Collections.Generic;
using Altetia.Data;
using Altetia.Project;
using Xunit;

namespace Lotto.Tests
{
	public class DataTests
	{
		/// <summary>
		/// Serializes its flag under "owned" and its children under "children". Deserialization
		/// writes the field directly, so loading never dispatches an IsOwned change, and it
		/// replaces the Children list instead of filling the existing one.
		/// </summary>
		private class ItemVO : KAbstractDataVO
		{
			private bool m_IsOwned;
			public List<ItemVO> Children = new List<ItemVO>();

			public bool IsOwned
			{
				get { return m_IsOwned; }
				set
				{
					m_IsOwned = value;
					Bindings.Dispatch("IsOwned");
				}
			}

			public override void SerializeProperties()
			{
				Serialization.SerializeElement("owned", m_IsOwned);
				Serialization.SerializeListVO("children", Children);
			}

			public override void DeserializeProperties()
			{
				m_IsOwned = Serialization.DeserializeElement<bool>("owned");
				Children = Serialization.DeserializeListVO<ItemVO>("children");
			}
		}

		[Fact]
		public void SettingsRoundTripThroughJson()
		{
			KUserSettingsVO settings = new KUserSettingsVO();
			settings.ShouldLoadExternalBundlesLocally = true;
			settings.OverrideAssetModeAssetMultiplier = 1.5f;
			settings.OverrideAssetModePackageFallbackOrder = new List<string> { "Package1X", "PackageCommon" };
			KUserCompilerFlagsVO flags = new KUserCompilerFlagsVO();
			flags.Flags["DEBUG_MENU"] = true;
			settings.UserCompilerFlags["editor"] = flags;

			KUserSettingsVO copy = new KUserSettingsVO();
			copy.Serialization.DeserializeFromJSONString(settings.Serialization.SerializeToJSONString());

			// Never set on either object, so this pins the default value after the round trip.
			Assert.True(copy.ShouldClearEditorLogOnStart);
			Assert.True(copy.ShouldLoadExternalBundlesLocally);
			Assert.False(copy.ShouldUseAssetModeOverrides);
			Assert.Equal(1.5f, copy.OverrideAssetModeAssetMultiplier);
			Assert.Equal(new[] { "Package1X", "PackageCommon" }, copy.OverrideAssetModePackageFallbackOrder);
			Assert.True(copy.UserCompilerFlags["editor"].Flags["DEBUG_MENU"]);
		}

		[Fact]
		public void NullEntriesOfAVOListKeepTheirIndex()
		{
			ItemVO item = new ItemVO();
			item.Children.Add(null);
			item.Children.Add(new ItemVO { IsOwned = true });

			// Entry 0 is null, and the copy must keep it as a null slot instead of dropping it, so
			// the owned child stays at index 1.
			ItemVO copy = SerializationUtil.DeserializeFromJSONString<ItemVO>(item.Serialization.SerializeToJSONString());

			Assert.Equal(2, copy.Children.Count);
			Assert.Null(copy.Children[0]);
			Assert.True(copy.Children[1].IsOwned);
		}

		[Fact]
		public void BindingReportsTheChangedProperty()
		{
			ItemVO item = new ItemVO();
			object sender = null;
			string property = null;
			item.Bindings.OnPropertyChanged += (s, e) =>
			{
				sender = s;
				property = e.PropertyName;
			};

			item.IsOwned = true;

			Assert.Same(item, sender);
			Assert.Equal("IsOwned", property);
		}

		[Fact]
		public void DisposedVOHasNoHelpers()
		{
			ItemVO item = new ItemVO();
			SerializationHelper helper = item.Serialization;
			// Dispose disposes the SerializationHelper and nulls both helper properties, so the
			// local reference taken above is the only way left to check the helper.
			item.Dispose();
			Assert.True(helper.IsDisposed);
			Assert.Null(item.Serialization);
			Assert.Null(item.Bindings);
		}

		[Fact]
		public void JsonGivesThePlainTree()
		{
			// Whole numbers come back as long (3L, not int), fractions as double, a date-like
			// string stays a string, and a JSON null inside an array is kept as a null element.
			Dictionary<string, object> tree = (Dictionary<string, object>)Json.Deserialize("{\"n\":3,\"f\":0.5,\"d\":\"2020-01-01\",\"l\":[true,null]}");
			Assert.Equal(3L, tree["n"]);
			Assert.Equal(0.5, tree["f"]);
			Assert.Equal("2020-01-01", tree["d"]);
			Assert.Equal(new List<object> { true, null }, tree["l"]);
		}
	}
}
