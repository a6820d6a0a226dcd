/// <summary>
/// Holds one token from the SQL parser library: two integer bounds named start and end, its text
/// and its Tokens kind. Each value sits in a private field that is reached only through a Get/Set
/// method pair with no checks, so nothing keeps end ordered against start, and the text may be
/// null.
/// </summary>
internal sealed class TokenState {
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int tokenStart;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int tokenEnd;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string tokenText;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Microsoft.SqlServer.Management.SqlParser.Parser.Tokens tokenKind;

	public TokenState() {
	}

	internal int GetStart() {
		return tokenStart;
	}

	internal void SetStart(int value) {
		tokenStart = value;
	}

	internal int GetEnd() {
		return tokenEnd;
	}

	internal void SetEnd(int value) {
		tokenEnd = value;
	}

	internal string GetText() {
		return tokenText;
	}

	internal void SetText(string value) {
		tokenText = value;
	}

	internal Microsoft.SqlServer.Management.SqlParser.Parser.Tokens GetKind() {
		return tokenKind;
	}

	internal void SetKind(Microsoft.SqlServer.Management.SqlParser.Parser.Tokens value) {
		tokenKind = value;
	}
}
