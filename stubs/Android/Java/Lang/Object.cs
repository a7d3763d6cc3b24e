// Stand-in for Mono.Android's Java.Lang.Object: the base of the Android classes (no Java VM here).
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; private set; }
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }

        /// <summary>A .NET string as a Java object (java.lang.String), as Mono.Android converts it.</summary>
        public static implicit operator Object(string value) => value == null ? null : new JavaString(value);
        public static explicit operator string(Object value) => value?.ToString();
        sealed class JavaString : Object
        {
            readonly string value;
            internal JavaString(string value) { this.value = value; }
            public override string ToString() => value;
            public override bool Equals(object o) => o is JavaString s && s.value == value;
            public override int GetHashCode() => value.GetHashCode();
        }
    }
}
