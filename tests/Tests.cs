/*
 * Tests that calls through the legacy function pointers reach the delegates the adapter was built
 * with, and that a disposed adapter can be garbage collected.
 */
#:package xunit.v3@3.2.2
#:project ../src/MixedModeCode.csproj
#:property AllowUnsafeBlocks=true
using System.Runtime.InteropServices;
using GarvaTec.Article.UseLegacyCppFromCSharp.ManagedCodeInterfaces;
using GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode;
using Legacy;
using Xunit;

public unsafe class LegacyCodeAdapterTests
{
	[Fact]
	public void LegacyEnumReachesManagedDelegateAsManagedEnum()
	{
		using LegacyCodeAdapter adapter = new LegacyCodeAdapter(new ManagedDelegateContainer { DoSomethingWithAEnumValueManagedDelegate = managedEnum => managedEnum == ManagedEnum.Third ? 3 : 0 });
		// LegacyCodeEnum.Third must reach the delegate as ManagedEnum.Third to return 3; any other
		// value gives 0.
		Assert.Equal(3, LegacyCode.DoSomethingWithAEnumValueFunction(LegacyCodeEnum.Third));
	}

	[Fact]
	public void LoadStringOutOfResourceReturnsNativeBufferAndSetsExists()
	{
		using LegacyCodeAdapter adapter = new LegacyCodeAdapter(new ManagedDelegateContainer { LoadStringOutOfResourceManagedDelegate = resourceId => resourceId == 7 ? "Seven" : null });
		int exists = 0;
		// The result is a native null-terminated string, and the flag is written through the
		// pointer.
		sbyte* text = LegacyCode.LoadStringOutOfResourceFunction(7, &exists);
		Assert.Equal("Seven", new string(text));
		Assert.Equal(1, exists);
		// The test frees the returned buffer itself with FreeHGlobal.
		Marshal.FreeHGlobal((IntPtr)text);
		// Id 8 makes the delegate return null, so the test expects a null pointer and a zero flag.
		Assert.True(LegacyCode.LoadStringOutOfResourceFunction(8, &exists) == null);
		Assert.Equal(0, exists);
	}

	[Fact]
	public void DisposeReleasesPinnedCallbacks()
	{
		WeakReference adapter = CreateAndDisposeAdapter();
		GC.Collect();
		Assert.False(adapter.IsAlive);
	}

	/// <summary>
	/// Keeping the adapter in a separate method leaves no local reference to it during GC.Collect.
	/// </summary>
	private static WeakReference CreateAndDisposeAdapter()
	{
		using LegacyCodeAdapter adapter = new LegacyCodeAdapter(new ManagedDelegateContainer());
		return new WeakReference(adapter);
	}
}
