using Altetia.Core;

namespace Altetia.Data
{
	/// <summary>
	/// K abstract data vo.
	/// </summary>
	public abstract class KAbstractDataVO : KAbstractDisposable
	{
		private SerializationHelper m_Serialization;
		private BindingHelper m_Bindings;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Altetia.Data.KAbstractDataVO"/> class.
		/// </summary>
		protected KAbstractDataVO()
		{
		}
		
		/// <summary>
		/// Gets the _serialization.
		/// </summary>
		/// <value>The _serialization.</value>
		public SerializationHelper Serialization
		{
			get
			{
				// The helper is created lazily on first use. Once the object is disposed this
				// returns null, and callers must handle that.
				if (m_Serialization == null && !IsDisposed)
				{
					m_Serialization = new SerializationHelper(this);
				}
				return m_Serialization;
			}
		}
		
		/// <summary>
		/// Gets the _bindings.
		/// </summary>
		/// <value>The _bindings.</value>
		public BindingHelper Bindings
		{
			get 
			{
				if (m_Bindings == null && !IsDisposed)
				{
					m_Bindings = new BindingHelper(this);
				}
				
				return m_Bindings;
			}
		}
		
		
		public virtual void SerializeProperties()
		{
			
		}
		
		public virtual void DeserializeProperties()
		{
			
		}
		
		/// <summary>
		/// Disposes the self.
		/// </summary>
		protected override void DisposeSelf()
		{
			if (m_Serialization != null)
			{
				m_Serialization.Dispose();
				// Setting the field to null, together with the IsDisposed check, keeps the getters
				// from creating a new helper after disposal.
				m_Serialization = null;
			}
			
			
			if (m_Bindings != null)
			{
				m_Bindings.Dispose();
				m_Bindings = null;
			}
			
			// Base disposal runs last, after the helpers this class owns are released.
			base.DisposeSelf();
		}
	}
}
