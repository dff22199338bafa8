using System;

namespace DRAVAVAN.Lotto
{
	/// <summary>
	/// Flags for LottoBlastUserLoginUtil.AfterLoginViaDRAVAVAN, passed as their uint value.
	/// </summary>
	[Flags]
	public enum ELottoBlastUserLoginStepOption : uint
	{
		NONE = 0,
		/// <summary> Start with the registration prompt instead of the sign-in prompt. </summary>
		SHOW_REGISTRATION = 1,
		/// <summary> The flow is for a fully registered account, as lotto path play needs. </summary>
		REQUIRE_FULL_REGISTRATION = 2,
		/// <summary> Report success through OnLoginFlowMainViewRefresh, so the main view reloads. </summary>
		SHOW_MAIN = 4
	}
}
