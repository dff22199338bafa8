namespace Altetia.TK2D.UIControl
{
	/// <summary>
	/// The one axis a KScrollableContainer scrolls along.
	/// </summary>
	public enum ScrollDirectionEnum
	{
		HORIZONTAL,
		VERTICAL
	}
}
