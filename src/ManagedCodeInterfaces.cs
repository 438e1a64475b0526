/*
 * Declares the managed enum and a container of managed delegates for the adapter; a delegate left
 * unset stays null.
 */
using System;

namespace GarvaTec.Article.UseLegacyCppFromCSharp.ManagedCodeInterfaces
{
	public enum ManagedEnum
	{
		First,
		Second,
		Third
	}

	public class ManagedDelegateContainer
	{
		public Func<ManagedEnum, int> DoSomethingWithAEnumValueManagedDelegate;
		public Func<int, string> LoadStringOutOfResourceManagedDelegate;
	}

	public interface ILegacyCodeAdapter
	{
	}
}
