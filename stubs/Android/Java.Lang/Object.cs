// Stand-in for Java.Interop: the base of every Java peer.
namespace Java.Lang
{
    public class Object : System.IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}
