/// <summary>
/// Pairs a value with a validity flag; the one-argument constructor marks the value as validated.
/// </summary>
public struct ValidatedValue<T>
{
	public T Value;
	public bool Validated;
	public ValidatedValue (T value)
	{
		Value = value;
		Validated = true;
	}
	public ValidatedValue (T value, bool validated)
	{
		Value = value;
		Validated = validated;
	}
}
