// Stand-in for the Boo runtime (no registry serves it): the two conversions MapButton uses.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool UnboxBoolean(object value)
		{
			return (bool)value;
		}

		public static bool ToBool(object value)
		{
			return value is bool ? (bool)value : value != null;
		}
	}
}
