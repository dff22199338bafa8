/*
 * Controls a slide-in app menu whose prefab loads after construction, so the item list and the
 * showing flag are kept in the controller and applied once the content exists.
 * InitAfterPrefabLoadComplete scales the menu, places it on or off screen, sets the username and
 * builds a cell for each stored item. Later additions and removals build or destroy cells straight
 * away once content is loaded, and each item VO, nested children included, maps to its cell in
 * m_DataCellLookup. Show and Hide tween the menu's x position and turn multi-touch off while it is
 * open, restoring the saved setting on hide.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAVAVAN.Lotto.UI;
using Altetia.AssetManagement;
using Altetia.Audio;
using DG.Tweening;
using DRAVAVAN.Lotto.Util;
using Altetia.UGUI.Controls;
using Altetia.Util;
using System;
using Altetia.Data;

namespace DRAVAVAN.Lotto.AppMenu
{
	public class ViewAppMenuController : BaseLottoUGUIController
	{
		//--------------------------------------
		// PRIVATE VARIABLES
		//--------------------------------------

		private const float m_PositionXOnScreen = 0f;
		/// <summary>
		/// Anchored x used when hidden; Show and Hide tween between this and m_PositionXOnScreen.
		/// </summary>
		private const float m_PositionXOffScreen = -641f;

		private ViewAppMenuContent m_Content = null;
		private ViewAppMenuInitData m_Data;

		private bool m_IsShowing;
		private float m_HideShowDuration = 0.6f;
		private Tweener m_MenuTween;
		/// <summary>
		/// Multi-touch setting saved when the menu opens and restored when it closes.
		/// </summary>
		private bool m_MultiTouchState;

		private readonly List<AppMenuItemVO> m_MenuItemVOs = new List<AppMenuItemVO>();
		/// <summary>
		/// Holds every built cell keyed by its VO, child items included, so removal can find the
		/// GameObject to destroy.
		/// </summary>
		private readonly Dictionary<AppMenuItemVO, AbstractAppMenuCell> m_DataCellLookup = new Dictionary<AppMenuItemVO, AbstractAppMenuCell>();

		//--------------------------------------
		// PUBLIC PROPERTIES
		//--------------------------------------

		public bool IsShowing { get { return m_IsShowing; } }

		//--------------------------------------
		// INITIALIZATION
		//--------------------------------------

		public ViewAppMenuController(ViewAppMenuInitData _data) : base(
			"UGUI APP MENU",
			"ViewAppMenu_KProc.prefab",
			new string[]
			{
				"LibraryAudioExternalCommon",
				"LibraryL22ViewAppMenuAssets",
			})
		{
			m_Data = _data;

			// Content is not loaded yet, so AddItems only records the items here; their cells are
			// built in InitAfterPrefabLoadComplete.
			if (m_Data.MenuItems != null)
			{
				AddItems(m_Data.MenuItems);
			}
		}

		//--------------------------------------
		// INIT AFTER CONTENT
		//--------------------------------------

		public override void InitAfterPrefabLoadComplete()
		{
			base.InitAfterPrefabLoadComplete();

			m_Content = GetContent<ViewAppMenuContent>();

			// Initialize menu options.
			Vector2 menuContainerSize = m_Content.MenuContainer.sizeDelta;
			// Only the width is multiplied by the aspect scale factor; the height is left as laid
			// out.
			menuContainerSize.x *= AspectRatioUtil.GetScale();
			m_Content.MenuContainer.sizeDelta = menuContainerSize;

			m_Content.CellContainer.localScale = AspectRatioUtil.GetFullScale();

			// Initialize the location off/on screen.
			if (m_IsShowing)
			{
				ShowInstant();
			}
			else
			{
				HideInstant();
			}

			Vector2 anchoredPosition = m_Content.MenuContainer.anchoredPosition;
			anchoredPosition.x = m_IsShowing ? m_PositionXOnScreen : m_PositionXOffScreen;
			m_Content.MenuContainer.anchoredPosition = anchoredPosition;

			// Set the user name
			SetUsername(m_Data.Username);

			// Add the pre existing menu items
			CreateCells(m_MenuItemVOs, m_Content.CellContainer);
		}

		//--------------------------------------
		// POST CONTENT
		//--------------------------------------

		protected override void InitAfterPlayInComplete()
		{
			base.InitAfterPlayInComplete();

			AddListeners();
		}

		//--------------------------------------
		// DISPOSE
		//--------------------------------------

		protected override void DisposeSelf()
		{
			RemoveListeners();

			base.DisposeSelf();
		}
		
		//--------------------------------------
		// PUBLIC METHODS
		//--------------------------------------

		public void Show()
		{
			if (m_IsShowing)
				return;

			m_IsShowing = true;

			if (m_Content != null)
			{
				// Pausing a running tween keeps a half-finished hide from fighting the new show.
				if (m_MenuTween != null)
				{
					m_MenuTween.Pause();
				}

				m_MultiTouchState = UnityEngine.Input.multiTouchEnabled;
				UnityEngine.Input.multiTouchEnabled = false;

				m_MenuTween = m_Content.MenuContainer.DOAnchorPosX(m_PositionXOnScreen, m_HideShowDuration)
					.SetEase(Ease.OutExpo)
					.OnStart(() => m_Content.gameObject.SetActive(true));
			}
		}

		public void ShowInstant()
		{
			m_IsShowing = true;

			if (m_Content != null)
			{
				m_MultiTouchState = UnityEngine.Input.multiTouchEnabled;
				UnityEngine.Input.multiTouchEnabled = false;

				m_Content.MenuContainer.anchoredPosition = new Vector2(m_PositionXOnScreen, m_Content.MenuContainer.anchoredPosition.y);
				m_Content.gameObject.SetActive(true);
			}
		}

		public void Hide()
		{
			if (!m_IsShowing)
				return;

			m_IsShowing = false;

			if (m_Content != null)
			{
				if (m_MenuTween != null)
				{
					m_MenuTween.Pause();
				}
				
				m_MenuTween = m_Content.MenuContainer.DOAnchorPosX(m_PositionXOffScreen, m_HideShowDuration)
					.SetEase(Ease.OutExpo)
					.OnComplete(() => m_Content.gameObject.SetActive(false));

				UnityEngine.Input.multiTouchEnabled = m_MultiTouchState;
			}
		}

		public void HideInstant()
		{
			bool wasShowing = m_IsShowing;
			m_IsShowing = false;

			if (m_Content != null)
			{
				m_Content.MenuContainer.anchoredPosition = new Vector2(m_PositionXOffScreen, m_Content.MenuContainer.anchoredPosition.y);

				m_Content.gameObject.SetActive(false);

				// Restoring only when the menu was open avoids writing back a setting that was
				// never saved.
				if (wasShowing)
				{
					UnityEngine.Input.multiTouchEnabled = m_MultiTouchState;
				}
			}
		}

		public void AddItem(AppMenuItemVO itemVO)
		{
			// Duplicate VOs are ignored here, since the lookup's Dictionary.Add would throw on a
			// VO already mapped to a cell.
			if (m_MenuItemVOs.Contains(itemVO))
				return;

			m_MenuItemVOs.Add(itemVO);

			if (m_Content != null)
			{
				CreateCell(itemVO, m_Content.CellContainer);
			}
		}
		
		private void AddItems(List<AppMenuItemVO> itemVOs)
		{
			m_MenuItemVOs.AddRange(itemVOs);

			if (m_Content != null)
			{
				CreateCells(itemVOs, m_Content.CellContainer);
			}
		}

		public void AddItemAt(int index, AppMenuItemVO itemVO)
		{
			if (m_MenuItemVOs.Contains(itemVO))
				return;

			// Add the new item to our list of menu items
			m_MenuItemVOs.Insert(index, itemVO);

			if (m_Content != null)
			{
				// Create the cell
				AbstractAppMenuCell cell = CreateCell(itemVO, m_Content.CellContainer);

				// Set it's sibling index correctly now that it's parent is set
				cell.rectTransform.SetSiblingIndex(index);
			}
		}

		public void RemoveItem(AppMenuItemVO itemVO)
		{
			if (itemVO == null)
				return;

			if (m_MenuItemVOs.Contains(itemVO))
			{
				m_MenuItemVOs.Remove(itemVO);

				DestroyCell(itemVO);
			}
		}

		public void RemoveItems(int index, int count)
		{
			// The range is copied before it is removed so that the same VOs' cells are destroyed;
			// an invalid range throws from GetRange.
			DestroyCells(m_MenuItemVOs.GetRange(index, count));
			m_MenuItemVOs.RemoveRange(index, count);
		}

		public void RemoveItemAt(int index)
		{
			AppMenuItemVO vo = m_MenuItemVOs[index];
			
			if (m_DataCellLookup.ContainsKey(vo))
			{
				GameObject.Destroy(m_DataCellLookup[vo].gameObject);
				m_DataCellLookup.Remove(vo);
			}

			m_MenuItemVOs.RemoveAt(index);
		}

		public void SetUsername(string name)
		{
			// m_Content is null until the prefab loads, so this can only be used from
			// InitAfterPrefabLoadComplete onward.
			m_Content.UsernameTxt.text = name;
		}

		public bool HasItem(string label)
		{
			// Only top-level items are searched, by exact label match.
			return m_MenuItemVOs.Find((AppMenuItemVO vo) => vo.Label == label) != null;
		}

		//--------------------------------------
		// PRIVATE METHODS
		//--------------------------------------

		private void AddListeners()
		{
			// The close button is hooked up once play-in completes and unhooked in DisposeSelf.
			m_Content.CloseBtn.OnUp += HandleCloseButtonOnUp;
		}

		private void RemoveListeners()
		{
			m_Content.CloseBtn.OnUp -= HandleCloseButtonOnUp;
		}
	
		private AbstractAppMenuCell CreateCell(AppMenuItemVO itemVO, RectTransform parent)
		{
			AbstractAppMenuCell cell = FullyCreateCell(itemVO, parent);

			return cell;
		}
		
		private void CreateCells(List<AppMenuItemVO> itemVOs, RectTransform parent)
		{
			foreach (AppMenuItemVO vo in itemVOs)
			{
				FullyCreateCell(vo, parent);
			}
		}
		
		private AbstractAppMenuCell FullyCreateCell(AppMenuItemVO itemVO, RectTransform parent)
		{
			AbstractAppMenuCell cell = AssetManager.Instance.CreateUnmanagedComponent<AbstractAppMenuCell>(itemVO.Prefab);
			cell.transform.SetParent(parent, false);

			cell.Data = itemVO;
			m_DataCellLookup.Add(itemVO, cell);

			// Take care of Children
			if (itemVO.HasChildren)
			{
				// Children are built inside the parent cell's ChildContainer, recursing through
				// CreateCells for any depth.
				if (cell is ICellParent)
				{
					ICellParent parentCell = (ICellParent) cell;
					CreateCells(itemVO.Children, parentCell.ChildContainer);
				}
				else
				{
					string error = "{0} contains children but the cell prefab:{1} does not support displaying children. Try using a prefab type that supports displaying children.";
					Debug.LogError(string.Format(error, itemVO.ToString(), itemVO.Prefab));
				}
			}

			return cell;
		}

		private void DestroyCell(AppMenuItemVO itemVO)
		{
			if (m_DataCellLookup.ContainsKey(itemVO))
			{
				GameObject.Destroy(m_DataCellLookup[itemVO].gameObject);
				m_DataCellLookup.Remove(itemVO);
			}
		}

		private void DestroyCells(List<AppMenuItemVO> itemVOs)
		{
			foreach (AppMenuItemVO vo in itemVOs)
			{
				DestroyCell(vo);
			}
		}

		//--------------------------------------
		// EVENT HANDLERS
		//--------------------------------------

		private void HandleCloseButtonOnUp(object sender, UGUIInteractionEventArgs e)
		{
			Hide();
		}
	}

	//--------------------------------------
	// DATA
	//--------------------------------------

	public class ViewAppMenuInitData
	{
		/// <summary>
		/// Startup values for the controller; MenuItems may be null, in which case the menu starts
		/// empty.
		/// </summary>
		public string Username;

		public List<AppMenuItemVO>	MenuItems;
	}
}
