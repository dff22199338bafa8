/*
 * Empty subclass of KListCell with no members of its own.
 */
using Altetia.TK2D.UIControl;

namespace DRAVAVAN.Lotto.UI
{
	public class AbstractStoreCell : KListCell
	{
	}
}
