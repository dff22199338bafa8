namespace Altetia.TK2D.Data
{
	/// <summary>
	/// Camera anchor an AnchorHelper moves to: one of the nine points, or the ONLY_* edges that
	/// move a single axis.
	/// </summary>
	public enum AnchorHelperEnum
	{
		TOP_LEFT,
		TOP_MIDDLE,
		TOP_RIGHT,
		MIDDLE_LEFT,
		MIDDLE_MIDDLE,
		MIDDLE_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_MIDDLE,
		BOTTOM_RIGHT,
		ONLY_TOP,
		ONLY_BOTTOM,
		ONLY_LEFT,
		ONLY_RIGHT
	}
}
