// Stand-in for Microsoft.SqlServer.Management.SqlParser (not served by any registry), written from the
// calls in 011_XData/src/DorsaRia/XData/SqlParser.cs and TokenState.cs only. It is not a part of the
// product: the tokenizing is handed to Microsoft.SqlServer.TransactSql.ScriptDom.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Microsoft.SqlServer.Management.SqlParser.Parser
{
    /// <summary>Token kinds. The numbers of Identifier, As and Separator are the ones 011 compares with.</summary>
    public enum Tokens
    {
        EOF = 0,
        Other = 1,
        Identifier = 171,
        As = 201,
        Separator = 306
    }

    /// <summary>Scanner options; the stand-in has none to set.</summary>
    public class ParseOptions
    {
    }

    /// <summary>Splits T-SQL text into tokens, skipping white space and comments.</summary>
    public class Scanner
    {
        private IList<TSqlParserToken> tokens = new List<TSqlParserToken>();
        private int sourceLength;
        private int sourceOffset;

        public Scanner(ParseOptions options)
        {
        }

        public void SetSource(string source, int offset)
        {
            IList<ParseError> errors;
            tokens = new TSql160Parser(true).GetTokenStream(new StringReader(source), out errors);
            sourceLength = source.Length;
            sourceOffset = offset;
        }

        /// <summary>
        /// Returns the kind of the first token that starts at or after <paramref name="state"/> (a text
        /// position) and moves state past it. end is the position of the token's last character.
        /// </summary>
        public int GetNext(ref int state, out int start, out int end, out bool isPairMatch, out bool isExecAutoParamHelp)
        {
            isPairMatch = false;
            isExecAutoParamHelp = false;
            int from = Math.Max(state, sourceOffset);
            for (int i = 0; i < tokens.Count; i++)
            {
                TSqlParserToken token = tokens[i];
                Tokens kind = KindOf(token.TokenType);
                if (token.Offset < from || kind == Tokens.Other && Skipped(token.TokenType))
                {
                    continue;
                }
                int length = token.Text == null ? 0 : token.Text.Length;
                // ScriptDom splits two-character comparison operators (>=, <=, <>, !=, !<, !>) in two; they are one token here.
                if (i + 1 < tokens.Count && length == 1 && tokens[i + 1].Offset == token.Offset + 1
                    && Array.IndexOf(new[] { ">=", "<=", "<>", "!=", "!<", "!>" }, token.Text + tokens[i + 1].Text) >= 0)
                {
                    length = 2;
                }
                start = token.Offset;
                end = token.Offset + length - 1;
                state = token.Offset + Math.Max(length, 1);
                return (int)kind;
            }
            start = sourceLength;
            end = sourceLength - 1;
            state = sourceLength;
            return (int)Tokens.EOF;
        }

        private static bool Skipped(TSqlTokenType type)
        {
            return type == TSqlTokenType.WhiteSpace || type == TSqlTokenType.SingleLineComment || type == TSqlTokenType.MultilineComment;
        }

        private static Tokens KindOf(TSqlTokenType type)
        {
            switch (type)
            {
                case TSqlTokenType.EndOfFile:
                    return Tokens.EOF;
                case TSqlTokenType.Identifier:
                case TSqlTokenType.QuotedIdentifier:
                    return Tokens.Identifier;
                case TSqlTokenType.As:
                    return Tokens.As;
                case TSqlTokenType.Semicolon:
                case TSqlTokenType.Go:
                    return Tokens.Separator;
                default:
                    return Tokens.Other;
            }
        }
    }
}
