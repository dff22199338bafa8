using Altetia.TK2D.UIControl;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// One number of the NumberSelect board: a selectable button that shows the number it stands
	/// for.
	/// </summary>
	public class NumberSelectButton : KSimpleButton
	{
		[Header("TextMeshPros")]
		[SerializeField]
		public TMPro.TextMeshPro NumberLbl;

		private int m_BtnValue;

		public int BtnValue
		{
			get { return m_BtnValue; }
			set
			{
				m_BtnValue = value;
				NumberLbl.text = value.ToString();
			}
		}
	}
}
