// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass (host engine API): plain state, nothing is simulated. Own code.
using System;

namespace UnityEngine
{
    /// <summary>A Java object on a device that is not there: Call/Get answer default(T) and do nothing.</summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
