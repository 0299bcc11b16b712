namespace Zalmelix.Core
{
	using System;
	
	public static class SystemMetrics
	{
		public static T ParseEnum<T>(string enumAsString, T defaultEnum)
		{
			// IsDefined is case-sensitive, so a name in different case returns defaultEnum.
			if(Enum.IsDefined(typeof(T), enumAsString))
			{
				return (T)Enum.Parse(typeof(T), enumAsString, true);
			}
			
			return defaultEnum;
		}
	}
}
