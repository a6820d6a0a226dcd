/// <summary>
/// Holds process-wide static state behind one lock object: a dictionary of boolean flags, two
/// dictionaries of string values keyed by string, and an integer counter, all private.
/// </summary>
internal static class SharedState {
	private static readonly object syncRoot = new object();
	private static readonly System.Collections.Generic.Dictionary<string, bool> flags = new System.Collections.Generic.Dictionary<string, bool>();
	private static readonly System.Collections.Generic.Dictionary<string, string> primaryValues = new System.Collections.Generic.Dictionary<string, string>();
	private static readonly System.Collections.Generic.Dictionary<string, string> secondaryValues = new System.Collections.Generic.Dictionary<string, string>();
	private static int counter = 0;
}
