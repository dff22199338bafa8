using System;

namespace Altetia.Data
{
	/// <summary>
	/// Names the property a BindingHelper reports as changed.
	/// </summary>
	public class BindingEventArgs : EventArgs
	{
		public BindingEventArgs(string _propertyName)
		{
			PropertyName = _propertyName;
		}
		
		public string PropertyName
		{
			get;
			private set;
		}
	}
}
