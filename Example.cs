#:project src/MixedModeCode.csproj
#:property AllowUnsafeBlocks=true
using GarvaTec.Article.UseLegacyCppFromCSharp.ManagedCodeInterfaces;
using GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode;

ManagedDelegateContainer container = new ManagedDelegateContainer();
container.DoSomethingWithAEnumValueManagedDelegate = managedEnum => (int)managedEnum * 100;
using LegacyCodeAdapter adapter = new LegacyCodeAdapter(container);
unsafe
{
	Console.WriteLine(Legacy.LegacyCode.DoSomethingWithAEnumValueFunction(Legacy.LegacyCodeEnum.Second));
}
