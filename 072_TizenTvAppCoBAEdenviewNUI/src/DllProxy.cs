using System;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable CS0649

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// DLL API를 호출할 수 있는 Proxy 클래스
    /// </summary>
    internal class DllProxy
    {
        /// <summary> 감쌀 객체 </summary>
        private Object wrappedObject;

        /// <summary> 메서드 목록 </summary>
        private Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// 주어진 객체의 메서드를 수집하여 DLL API를 호출할 수 있는 Proxy를 초기화합니다.
        /// </summary>
        /// <param name="wrappedObject">감쌀 객체</param>
        public DllProxy(Object wrappedObject)
        {
            // A null target is rejected at construction, so Call never invokes on null.
            if (wrappedObject == null)
            {
                throw new Exception("Can't make proxy to null object");
            }
            this.wrappedObject = wrappedObject;

            // Only public methods are collected. Overloads share a name, so only the first one
            // found is kept.
            foreach (var method in wrappedObject.GetType().GetMethods())
            {
                if (!methods.ContainsKey(method.Name))
                {
                    methods.Add(method.Name, method);
                }
            }
        }

        /// <summary>
        /// 해당 메서드가 존재하는지 점검합니다.
        /// </summary>
        /// <param name="name">메서드 이름</param>
        protected void AssertMethodExists(string name)
        {
            // Throws with the type name so a missing API is reported clearly instead of as a bare
            // KeyNotFoundException from Call.
            if (!methods.ContainsKey(name))
            {
                throw new Exception("Method " + name + " does not exist in object of type " + wrappedObject.GetType().FullName);
            }
        }

        /// <summary>
        /// DLL API를 호출합니다.
        /// </summary>
        /// <param name="name">DLL API 명</param>
        /// <param name="args">인자들</param>
        /// <returns>호출한 DLL API의 결과값</returns>
        protected object Call(string name, params object[] args)
        {
            // Exceptions thrown by the target method arrive wrapped in TargetInvocationException;
            // a wrong argument count or type fails in Invoke.
            return methods[name].Invoke(wrappedObject, args);
        }

    }
}
