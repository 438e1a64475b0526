/*
 * Builds an adapter whose enum callback returns the managed enum's integer value times 100, then
 * calls the legacy enum function and prints the result.
 */
#:project src/MixedModeCode.csproj
#:property AllowUnsafeBlocks=true
using GarvaTec.Article.UseLegacyCppFromCSharp.ManagedCodeInterfaces;
using GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode;

using LegacyCodeAdapter adapter = new LegacyCodeAdapter(new ManagedDelegateContainer { DoSomethingWithAEnumValueManagedDelegate = managedEnum => (int)managedEnum * 100 });
unsafe
{
	// The using declaration keeps the adapter undisposed until the file ends, after this call.
	Console.WriteLine(Legacy.LegacyCode.DoSomethingWithAEnumValueFunction(Legacy.LegacyCodeEnum.Second));
}
