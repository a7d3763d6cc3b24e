// Stand-in for Android.Runtime: the handle ownership and binding attribute the app names.
using System;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Field | AttributeTargets.Property)]
    public class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Runtime
{
    /// <summary>Names the app's Resource class (Resource.designer.cs): Device reads resource ids through it.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        /// <summary>Library resource ids are final in an app built here: nothing to update.</summary>
        public static void UpdateIdValues() { }
    }
}
