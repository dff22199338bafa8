/*
 * Empty subclass of BaseTutorialContent; it adds no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DRAVAVAN.Lotto.Controls;

namespace DRAVAVAN.Lotto.UI
{
	public class BMTutorial01Content : BaseTutorialContent
	{
	}
}
