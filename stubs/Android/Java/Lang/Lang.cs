// Stand-in for java.lang (Mono.Android's Java.Lang): the thread, boxed integer and exception types the app uses.
// Java.Lang.Object is in Object.cs.
namespace Java.Lang
{
    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    /// <summary>java.lang.Integer: the app only uses one as a lock object.</summary>
    public class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public override string ToString() => value.ToString();
    }

    /// <summary>A Java thread running its delegate on a background thread.</summary>
    public class Thread : Object
    {
        readonly System.Threading.Thread thread;
        public Thread(System.Action runnable) { thread = new System.Threading.Thread(() => runnable()) { IsBackground = true }; }
        /// <summary>A second Start throws, as in Java.</summary>
        public void Start() => thread.Start();
        /// <summary>Android never supported Thread.stop(): it throws UnsupportedOperationException.</summary>
        public void Stop() => throw new Exception("java.lang.UnsupportedOperationException");
        /// <summary>An interrupted Sleep throws InterruptedException, as in Java.</summary>
        public void Interrupt() => thread.Interrupt();
        public static void Sleep(long millis)
        {
            try { System.Threading.Thread.Sleep(System.TimeSpan.FromMilliseconds(millis)); }
            catch (System.Threading.ThreadInterruptedException) { throw new InterruptedException(); }
        }
    }

    public class InterruptedException : Exception { }
}

namespace Java.Util { /* the app names the namespace, no type of it */ internal static class Namespace { } }
namespace Java.Text { internal static class Namespace { } }
namespace Java.Net { internal static class Namespace { } }
