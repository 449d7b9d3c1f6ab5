// Stand-in for Boo.Lang's List, which Unity once shipped: the same as the generic list.
namespace Boo.Lang
{
    public class List<T> : System.Collections.Generic.List<T>
    {
    }
}
