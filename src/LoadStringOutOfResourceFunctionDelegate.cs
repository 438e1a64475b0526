/*
 * Declares the delegate type used to wrap the resource-string converter.
 */
namespace GarvaTec.Article.UseLegacyCppFromCSharp.MixedModeCode
{
	public unsafe delegate sbyte* LoadStringOutOfResourceMixedModeDelegate(int resourceId, int* resourceExistsReturnValue);
}
