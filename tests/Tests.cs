#:package xunit.v3@3.2.2
#:project ../src/MixedModeCode.csproj
#:property AllowUnsafeBlocks=true
using System.Runtime.CompilerServices;
using GarvaTec.Article.UseLegacyCppFromCSharp.ManagedCodeInterfaces;
using GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode;
using Legacy;
using Xunit;

public unsafe class LegacyCodeAdapterTests
{
	[Fact]
	public void LegacyEnumReachesManagedDelegateAsManagedEnum()
	{
		ManagedDelegateContainer container = new ManagedDelegateContainer();
		container.DoSomethingWithAEnumValueManagedDelegate = managedEnum => managedEnum == ManagedEnum.Third ? 3 : 0;
		using LegacyCodeAdapter adapter = new LegacyCodeAdapter(container);
		Assert.Equal(3, LegacyCode.DoSomethingWithAEnumValueFunction(LegacyCodeEnum.Third));
	}

	[Fact]
	public void DisposeReleasesPinnedCallbacks()
	{
		WeakReference adapter = CreateAndDisposeAdapter();
		GC.Collect();
		Assert.False(adapter.IsAlive);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static WeakReference CreateAndDisposeAdapter()
	{
		LegacyCodeAdapter adapter = new LegacyCodeAdapter(new ManagedDelegateContainer());
		adapter.Dispose();
		return new WeakReference(adapter);
	}
}
