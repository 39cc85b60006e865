/*
 * Wraps any non-null object and calls its public methods by name through reflection. The
 * constructor builds a name-to-MethodInfo table once, and derived classes check a name with
 * AssertMethodExists before invoking it with Call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class DllProxy
    {
        private object wrappedObject;
        /// <summary>
        /// GetMethods returns public instance and static methods, including inherited ones such as
        /// ToString.
        /// </summary>
        Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public DllProxy(object wrappedObject)
        {
            if (wrappedObject == null)
            {
                throw new Exception("Can't make proxy to null object");
            }

            this.wrappedObject = wrappedObject;
            // Methods are keyed by name alone, so for an overloaded method name only the first one
            // found is kept.
            foreach (var method in wrappedObject.GetType().GetMethods())
            {
                if (!methods.ContainsKey(method.Name))
                {
                    methods.Add(method.Name, method);
                }
            }
        }

        protected void AssertMethodExists(string name)
        {
            if (!methods.ContainsKey(name))
            {
                throw new Exception("Method " + name + " does not exist in object of type " + wrappedObject.GetType().FullName);
            }
        }

        protected object Call(string name, params object[] args)
        {
            // There is no existence check here, so an unknown name throws KeyNotFoundException.
            // The args must fit the single overload kept for that name.
            return methods[name].Invoke(wrappedObject, args);
        }
    }

}
