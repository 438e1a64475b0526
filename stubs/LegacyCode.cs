// Stands in for the legacy C++ code, which is not in this repository.
namespace Legacy
{
	public enum LegacyCodeEnum
	{
		First,
		Second,
		Third
	}

	public static unsafe class LegacyCode
	{
		public static delegate* unmanaged<LegacyCodeEnum, int> DoSomethingWithAEnumValueFunction;
		public static delegate* unmanaged<int, int*, sbyte*> LoadStringOutOfResourceFunction;
	}
}
