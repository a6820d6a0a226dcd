// The missing half of StringResolver. Its lookup member and the data behind it are not in the source we have;
// the hidden strings are not decoded and nothing stands in their place, so every call fails plainly.
using System;

internal static partial class StringResolver
{
	[Flags]
	internal enum j
	{
		FromReflection = 1,
		NoCaller = 2,
		ForeignAssembly = 4,
		OwnAssembly = 8
	}

	internal static string ar(int id)
	{
		throw new NotSupportedException("StringResolver.ar: the library's hidden strings are not available in this build.");
	}
}
