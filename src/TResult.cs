/// <summary>
/// Pairs a result with a flag that says whether the result is defined.
/// </summary>
public struct TResult<T>
{
	public T Result;
	public bool Defined;
	public TResult (T result, bool defined)
	{
		Result = result;
		Defined = defined;
	}
}
