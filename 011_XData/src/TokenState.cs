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

	internal int af() {
		return tokenStart;
	}

	internal void af(int value) {
		tokenStart = value;
	}

	internal int ag() {
		return tokenEnd;
	}

	internal void ag(int value) {
		tokenEnd = value;
	}

	internal string cw() {
		return tokenText;
	}

	internal void af(string value) {
		tokenText = value;
	}

	internal Microsoft.SqlServer.Management.SqlParser.Parser.Tokens cx() {
		return tokenKind;
	}

	internal void af(Microsoft.SqlServer.Management.SqlParser.Parser.Tokens value) {
		tokenKind = value;
	}
}
