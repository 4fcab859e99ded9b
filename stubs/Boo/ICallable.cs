// Stand-in for the Boo runtime's Boo.Lang.ICallable (the Boo runtime is not available here):
// anything that can be called with an argument list.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}
