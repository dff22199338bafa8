/*
 * Carries the RESTService an event concerns; CastService returns it as a derived type with an
 * explicit cast, which throws InvalidCastException when the service is not that type.
 */
using System;

namespace Altetia.Net
{
    public class RESTServiceEventArgs : EventArgs
    {
        RESTService m_Service;

        public RESTServiceEventArgs(RESTService _service)
        {
            m_Service = _service;
        }

        public RESTService Service
        {
            get
            {
                return m_Service;
            }
        }

        public T CastService<T>() where T : RESTService
        {
            return (T)m_Service;
        }
    }
}
