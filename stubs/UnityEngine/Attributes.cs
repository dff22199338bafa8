// Stand-in for Unity's script attributes and serialization callback interface.
using System;

namespace UnityEngine
{
    /// <summary>Marks a non-public field as serialized (copied by Instantiate).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string _header)
        {
            header = _header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>AddComponent of a class carrying this first adds the named components when missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type _requiredComponent)
        {
            m_Type0 = _requiredComponent;
        }

        public RequireComponent(Type _requiredComponent, Type _requiredComponent2)
        {
            m_Type0 = _requiredComponent;
            m_Type1 = _requiredComponent2;
        }

        public RequireComponent(Type _requiredComponent, Type _requiredComponent2, Type _requiredComponent3)
        {
            m_Type0 = _requiredComponent;
            m_Type1 = _requiredComponent2;
            m_Type2 = _requiredComponent3;
        }
    }

    /// <summary>Told before a serialized object is copied and after its copy is filled.</summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
