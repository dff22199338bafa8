/*
 * One lotto number cell. Setting CurrentState hides all four backgrounds, then shows the one for
 * the state and sets the number label's face color to match. MVP and VIP share one look. Number
 * sets the label text directly.
 */
using UnityEngine;
using TMPro;

namespace DRAVAVAN.Lotto.UI
{
	public class LottoNumberCell : Altetia.Core.KMonoBehaviour 
	{
		public enum State
		{
			Default,
			MVP,
			Match,
			LuckyPick,
			VIP
		}
		
		public State CurrentState
		{
			set
			{
				m_backgroundDefault.SetActive(false);
				m_backgroundMatch.SetActive(false);
				m_backgroundMVP.SetActive(false);
				m_backgroundLuckyPick.SetActive(false);
				
				// Default and any value not listed get the default background and color.
				switch(value)
				{
				case State.Match:
					m_numberLbl.faceColor = m_labelColorMatch;
					m_backgroundMatch.SetActive(true);
					break;
				case State.MVP:
				case State.VIP:
					m_numberLbl.faceColor = m_labelColorMVP;
					m_backgroundMVP.SetActive(true);
					break;
				case State.LuckyPick:
					m_numberLbl.faceColor = m_labelColorLuckyPick;
					m_backgroundLuckyPick.SetActive(true);
					break;
				default:
					m_numberLbl.faceColor = m_labelColorDefault;
					m_backgroundDefault.SetActive(true);
					break;
				}
			}
		}
		
		public string Number 
		{
			set { m_numberLbl.text = value; }
		}
		
		[SerializeField] private TextMeshPro m_numberLbl;
		[SerializeField] private GameObject m_backgroundDefault;
		[SerializeField] private Color m_labelColorDefault;
		[SerializeField] private GameObject m_backgroundMatch;
		[SerializeField] private Color m_labelColorMatch;
		[SerializeField] private GameObject m_backgroundMVP;
		[SerializeField] private Color m_labelColorMVP;
		[SerializeField] private GameObject m_backgroundLuckyPick;
		[SerializeField] private Color m_labelColorLuckyPick;
	}
}
