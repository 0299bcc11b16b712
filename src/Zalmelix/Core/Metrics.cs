/*
 * IsEqualList compares lists as multisets, ignoring order: each list's copy has the other's items
 * removed once per occurrence, and only two empty remainders mean equal.
 */
namespace Zalmelix.Core
{
	using System.Collections.Generic;
	
	public static class Metrics
	{
		public static bool IsEqualList<T>(List<T> first, List<T> second)
		{
			List<T> resultFrFirst = new List<T>();
			resultFrFirst.AddRange(first);
			
			for(int i = 0; i < second.Count; i++)
			{
				resultFrFirst.Remove(second[i]);
			}
			
			List<T> resultFrSecond = new List<T>();
			resultFrSecond.AddRange(second);
			
			for(int i = 0; i < first.Count; i++)
			{
				resultFrSecond.Remove(first[i]);
			}

			return resultFrFirst.Count == 0 && resultFrSecond.Count == 0;
		}
	}
}
