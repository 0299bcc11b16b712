namespace Zalmelix.Core
{
	using System;
	
	public static class SystemMetrics
	{
		public static T ParseEnum<T>(string enumAsString, T defaultEnum)
		{
			// A member name in any letter case is parsed; anything else returns defaultEnum.
			if(Array.Exists(Enum.GetNames(typeof(T)), name => string.Equals(name, enumAsString, StringComparison.OrdinalIgnoreCase)))
			{
				return (T)Enum.Parse(typeof(T), enumAsString, true);
			}
			
			return defaultEnum;
		}
	}
}
