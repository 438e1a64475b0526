/*
 * Declares the delegate type used to wrap the enum converter for native callers.
 */
using GarvaTec.Article.UseLegacyCppFromCSharp.ManagedCodeInterfaces;

namespace GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode
{
	public delegate int DoSomethingWithAEnumValueMixedModeDelegate(Legacy.LegacyCodeEnum legacyCodeEnum);
}
