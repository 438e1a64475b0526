using System;
using System.Runtime.InteropServices;
using GarvaTec.Article.UseLegacyCppFromCSharp.ManagedCodeInterfaces;
using GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode;

namespace GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode
{
	public class LegacyCodeAdapter : ILegacyCodeAdapter, IDisposable
	{
		private ManagedDelegateContainer m_ManagedDelegateContainer;
		private GCHandle m_DoSomethingWithAEnumValueGcHandle;

		public unsafe LegacyCodeAdapter(ManagedDelegateContainer managedDelegateContainer)
		{
			m_ManagedDelegateContainer = managedDelegateContainer;
			DoSomethingWithAEnumValueMixedModeDelegate doSomethingWithAEnumValueDelegate = DoSomethingWithAEnumValueConverter;
			m_DoSomethingWithAEnumValueGcHandle = GCHandle.Alloc(doSomethingWithAEnumValueDelegate);
			Legacy.LegacyCode.DoSomethingWithAEnumValueFunction = (delegate* unmanaged<Legacy.LegacyCodeEnum, int>)Marshal.GetFunctionPointerForDelegate(doSomethingWithAEnumValueDelegate);
		}

		private void ReleaseManagedResources()
		{
			IfGcHandleAllocatedFreeThem(m_DoSomethingWithAEnumValueGcHandle);
		}

		public int DoSomethingWithAEnumValueConverter(Legacy.LegacyCodeEnum lagacyCodeEnum)
		{
			// The conversion goes by the underlying integer, not by name, so the two enums must
			// keep matching numeric values; Enum.ToObject accepts an undefined number without
			// throwing.
			ManagedEnum lagacyCodeEnum2 = (ManagedEnum)Enum.ToObject(typeof(ManagedEnum), (int)lagacyCodeEnum);
			return m_ManagedDelegateContainer.DoSomethingWithAEnumValueManagedDelegate(lagacyCodeEnum2);
		}

		private void IfGcHandleAllocatedFreeThem(GCHandle gcHandle)
		{
			bool flag = true;
			if (gcHandle.IsAllocated == flag)
				gcHandle.Free();
		}

		#region IDisposable Members

		/// <summary>
		/// Only the managed release step depends on disposing; the finalizer path skips it.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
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
