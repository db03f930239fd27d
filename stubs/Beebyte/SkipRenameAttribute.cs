// Stand-in for Beebyte Obfuscator's SkipRename attribute (not served on NuGet). It only marks a
// name for the obfuscator, which is not run here.
using System;

namespace Beebyte.Obfuscator
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class SkipRenameAttribute : Attribute
	{
	}
}
