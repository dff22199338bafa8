/*
 * Declares an empty BaseTutorialContent subclass that adds no members.
 */
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	public class OOCTutorial6Content : BaseTutorialContent
	{
	}
}
