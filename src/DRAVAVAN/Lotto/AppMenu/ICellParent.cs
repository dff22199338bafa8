using UnityEngine;

namespace DRAVAVAN.Lotto.AppMenu
{
	/// <summary>
	/// A menu cell that hosts the cells of its item's children inside ChildContainer.
	/// </summary>
	public interface ICellParent
	{
		RectTransform ChildContainer { get; }
	}
}
