/*
 * Marks a method with a JavaScript entry-point string; one method may carry several, and
 * overriding methods do not inherit the mark.
 */
namespace EvnoTec.ZaldeLix.Runtime
{
    using System;

    [AttributeUsage(AttributeTargets.Method, AllowMultiple=true, Inherited=false)]
    public sealed class JavaScriptCallbackAttribute : Attribute, IJavaScriptCallable
    {
        private string m_entryPoint;

        public JavaScriptCallbackAttribute(string entryPoint) {
            m_entryPoint = entryPoint;
        }

        public string EntryPoint {
            get { return m_entryPoint; }
        }
    }

}
