/*
 * Connects function pointers in the legacy code to managed delegates. The constructor wraps each
 * converter method in a delegate, keeps it reachable with a GCHandle, and stores its native
 * function pointer in a static field of Legacy.LegacyCode. Calls from legacy code then enter the
 * converters, which translate arguments and forward to the delegates held by the
 * ManagedDelegateContainer. Dispose frees both handles, after which the stored pointers must not
 * be called.
 */
using System;
using System.Runtime.InteropServices;
using GarvaTec.Article.UseLegacyCppFromCSharp.ManagedCodeInterfaces;
using GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode;

namespace GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode
{
	public class LegacyCodeAdapter : ILegacyCodeAdapter, IDisposable
	{
		private ManagedDelegateContainer m_ManagedDelegateContainer;
		/// <summary>
		/// These handles keep the converter delegates reachable, because a native function pointer
		/// alone does not stop the garbage collector from collecting its delegate.
		/// </summary>
		private GCHandle m_DoSomethingWithAEnumValueGcHandle;
		private GCHandle m_LoadStringOutOfResourceGcHandle;

		public unsafe LegacyCodeAdapter(ManagedDelegateContainer managedDelegateContainer)
		{
			m_ManagedDelegateContainer = managedDelegateContainer;
			m_DoSomethingWithAEnumValueGcHandle = GCHandle.Alloc(new DoSomethingWithAEnumValueMixedModeDelegate(DoSomethingWithAEnumValueConverter));
			// The pointer comes from the handle's target, so it is the same delegate instance that
			// the handle roots.
			Legacy.LegacyCode.DoSomethingWithAEnumValueFunction = (delegate* unmanaged<Legacy.LegacyCodeEnum, int>)Marshal.GetFunctionPointerForDelegate((Delegate)m_DoSomethingWithAEnumValueGcHandle.Target);
			m_LoadStringOutOfResourceGcHandle = GCHandle.Alloc(new LoadStringOutOfResourceMixedModeDelegate(LoadStringOutOfResourceConverter));
			Legacy.LegacyCode.LoadStringOutOfResourceFunction = (delegate* unmanaged<int, int*, sbyte*>)Marshal.GetFunctionPointerForDelegate((Delegate)m_LoadStringOutOfResourceGcHandle.Target);
		}

		private void ReleaseManagedResources()
		{
			IfGcHandleAllocatedFreeThem(m_DoSomethingWithAEnumValueGcHandle);
			IfGcHandleAllocatedFreeThem(m_LoadStringOutOfResourceGcHandle);
		}

		public int DoSomethingWithAEnumValueConverter(Legacy.LegacyCodeEnum legacyCodeEnum)
		{
			// The conversion uses the underlying integer, and Enum.ToObject does not check that
			// the value is defined, so 5 becomes (ManagedEnum)5 even if no member has that value.
			ManagedEnum managedEnum = (ManagedEnum)Enum.ToObject(typeof(ManagedEnum), (int)legacyCodeEnum);
			return m_ManagedDelegateContainer.DoSomethingWithAEnumValueManagedDelegate(managedEnum);
		}

		public unsafe sbyte* LoadStringOutOfResourceConverter(int resourceId, int* resourceExistsReturnValue)
		{
			string resource = m_ManagedDelegateContainer.LoadStringOutOfResourceManagedDelegate(resourceId);
			*resourceExistsReturnValue = resource != null ? 1 : 0;
			return (sbyte*)Marshal.StringToHGlobalAnsi(resource);
		}

		private void IfGcHandleAllocatedFreeThem(GCHandle gcHandle)
		{
			// Free throws on an unallocated handle.
			if (gcHandle.IsAllocated)
				gcHandle.Free();
		}

		#region IDisposable Members

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Given false, the method releases nothing.
			if (disposing)
			{
				ReleaseManagedResources();
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
