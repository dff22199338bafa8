using System;
using Altetia.Core;

namespace Altetia.Data
{
	/// <summary>
	/// Tells listeners which property of its owner changed; the owner is the sender.
	/// </summary>
	public class BindingHelper : KAbstractDisposable
	{
		private object m_Owner;
		
		public event EventHandler<BindingEventArgs> OnPropertyChanged;
		
		public BindingHelper(object _owner)
		{
			m_Owner = _owner;
		}
		
		public void Dispatch(string _propertyName)
		{
			OnPropertyChanged.Dispatch(m_Owner, new BindingEventArgs(_propertyName));
		}
		
		protected override void DisposeSelf()
		{
			OnPropertyChanged = null;
			m_Owner = null;
			base.DisposeSelf();
		}
	}
}
