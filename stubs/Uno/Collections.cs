// Stand-in for the Uno runtime's collections (Uno.Collections), which can't be had: the BCL's collections under Uno's names.
namespace Uno.Collections
{
	public interface IList<T> : System.Collections.Generic.IList<T> { }

	public class List<T> : System.Collections.Generic.List<T>, IList<T> { }

	public class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue> { }

	public class ArrayEnumerable<T> : System.Collections.Generic.IEnumerable<T>
	{
		readonly T[] _array;
		public ArrayEnumerable(T[] array) { _array = array; }
		public System.Collections.Generic.IEnumerator<T> GetEnumerator() { return ((System.Collections.Generic.IEnumerable<T>)_array).GetEnumerator(); }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
