/*
 * Holds the data for one app menu entry: the prefab used to build its cell, its label, divider
 * flag, scale, optional nested children and a click callback. Setting IsSelected dispatches the
 * "IsSelected" binding name, which the cell classes watch to redraw themselves.
 */
using Altetia.Data;
using System;
using System.Collections.Generic;

namespace DRAVAVAN.Lotto.AppMenu
{
	public class AppMenuItemVO : KAbstractDataVO
	{
		//--------------------------------------
		// PUBLIC VARIABLES
		//--------------------------------------

		public string Prefab;

		public string Label;

		public bool ShowDivider = true;

		public List<AppMenuItemVO> Children;

		public Action<AppMenuItemVO> Callback;

		public float Scale = 1f;

		//--------------------------------------
		// PRIVATE VARIABLES
		//--------------------------------------

		private bool m_IsSelected;

		//--------------------------------------
		// PUBLIC PROPERTIES
		//--------------------------------------

		public bool IsSelected
		{
			get { return m_IsSelected; }
			set 
			{
				m_IsSelected = value;
				Bindings.Dispatch("IsSelected");
			}	
		}

		public bool HasChildren
		{
			// False for both a null and an empty Children list.
			get { return Children != null && Children.Count > 0; }
		}

		//--------------------------------------
		// PUBLIC METHODS
		//--------------------------------------

		public override string ToString()
		{
			return string.Format("[AppMenuItemVO: Label={0}]", Label);
		}
	}
}
