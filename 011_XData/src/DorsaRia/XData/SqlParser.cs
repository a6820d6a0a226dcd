/*
 * Rewrites a SQL query string so that columns listed in a built-in keyword table are replaced by a
 * generated expression, but only when the supplied setting equals a text assembled from resolved
 * strings. RewriteEncryptedQuery first calls IViewGetTableName, which collects table names through
 * PullTableSQL into the shared _tableValue field, may swap a single view for its stored query and
 * expands star selections into field lists. The resulting text is split into tokens by
 * cmdLexicalAnalyze. Each matching column token is confirmed through ModChkEncryptedData before it
 * is substituted. Because ModChkEncryptedData reads _tableValue, the table pass must finish before
 * the token loop starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.SqlParser;
using Microsoft.SqlServer.Management.SqlParser.Parser;
using DorsaRia.XData;

namespace DorsaRia.XData
{
    /// <summary>
    /// Holds per-instance state: the keyword table built once in the constructor and the table list
    /// that each rewrite refills. Concurrent rewrites on one instance would overwrite each other's
    /// _tableValue.
    /// </summary>
    internal sealed class SqlParser
    {
        #region "Define Constant."
        /// <summary>
        /// Token-kind numbers compared with the int value of each token's GetKind();
        /// RewriteEncryptedQuery branches on which of the three kinds a token has.
        /// </summary>
        private const int IdentifierTokenType = 171;
        private const int AliasTokenType = 201;
        private const int SeparatorTokenType = 306;
        #endregion

        #region "Define Variable."
        /// <summary>
        /// Rows of four texts. PrimaryText is matched against lower-cased column tokens,
        /// TertiaryText against table names, and SecondaryText and QuaternaryText are placed inside
        /// the generated expression.
        /// </summary>
        private List<KeyWordColumn> KWordIsEncryptColumn;
        /// <summary>
        /// Trimmed and combined with another resolved text to form the prefix that starts every
        /// replacement expression.
        /// </summary>
        private string SQLCONST = StringResolver.ar(1298337791);
        /// <summary>
        /// Table entries from the most recent PullTableSQL call, each possibly followed by a space
        /// and an alias. It is null until a table list has been parsed and is read by
        /// IViewGetTableName and ModChkEncryptedData.
        /// </summary>
        private string[] _tableValue = null;
        /// <summary>
        /// Trimmed and used as the first part of every replacement expression.
        /// </summary>
        private string SelectConst = StringResolver.ar(1298337780);
        #endregion


        #region "Function."
        /// <summary>
        /// Several rows repeat the same first and second texts under different table texts, so one
        /// column name can map to more than one table. All rows share the same fourth text.
        /// </summary>
        internal SqlParser()
        {
            List<KeyWordColumn> Kw = new List<KeyWordColumn> { 
            CreateKeyWord(StringResolver.ar(1298337749), StringResolver.ar(1298337700), StringResolver.ar(1298337674), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337684), StringResolver.ar(1298337632), StringResolver.ar(1298337674), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337651), StringResolver.ar(1298337630), StringResolver.ar(1298337674), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337592), StringResolver.ar(1298337589), StringResolver.ar(1298337541), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337003), StringResolver.ar(1298337008), StringResolver.ar(1298337541), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298336988), StringResolver.ar(1298336942), StringResolver.ar(1298336959), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298336902), StringResolver.ar(1298336912), StringResolver.ar(1298336959), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337749), StringResolver.ar(1298337700), StringResolver.ar(1298336865), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337684), StringResolver.ar(1298337632), StringResolver.ar(1298336865), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337651), StringResolver.ar(1298337630), StringResolver.ar(1298336865), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337003), StringResolver.ar(1298337008), StringResolver.ar(1298336883), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337592), StringResolver.ar(1298337589), StringResolver.ar(1298336883), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298336988), StringResolver.ar(1298336942), StringResolver.ar(1298336845), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298336902), StringResolver.ar(1298336912), StringResolver.ar(1298336845), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337749), StringResolver.ar(1298337700), StringResolver.ar(1298336848), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337684), StringResolver.ar(1298337632), StringResolver.ar(1298336848), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337651), StringResolver.ar(1298337630), StringResolver.ar(1298336848), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337003), StringResolver.ar(1298337008), StringResolver.ar(1298336803), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337592), StringResolver.ar(1298337589), StringResolver.ar(1298336803), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298336988), StringResolver.ar(1298336942), StringResolver.ar(1298336818), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298336902), StringResolver.ar(1298336912), StringResolver.ar(1298336818), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337749), StringResolver.ar(1298337700), StringResolver.ar(1298336774), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337684), StringResolver.ar(1298337632), StringResolver.ar(1298336774), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298337592), StringResolver.ar(1298337589), StringResolver.ar(1298336784), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298336988), StringResolver.ar(1298336942), StringResolver.ar(1298337274), StringResolver.ar(1298337688)),
            CreateKeyWord(StringResolver.ar(1298336902), StringResolver.ar(1298336912), StringResolver.ar(1298337274), StringResolver.ar(1298337688))
            };
            KWordIsEncryptColumn = Kw;
        }

        private static KeyWordColumn CreateKeyWord(string primaryText, string secondaryText, string tertiaryText, string quaternaryText)
        {
            KeyWordColumn kw = new KeyWordColumn();
            kw.PrimaryText(primaryText);
            kw.SecondaryText(secondaryText);
            kw.TertiaryText(tertiaryText);
            kw.QuaternaryText(quaternaryText);
            return kw;
        }

        /// <summary>
        /// When configValue does not equal the assembled setting text, nothing is parsed and strSql
        /// is returned as is. Otherwise the rewritten text is returned only if some identifier
        /// token equals a keyword table name. If none does, the original input is returned even
        /// when view or star expansion changed the text.
        /// </summary>
        internal string RewriteEncryptedQuery(string strSql, string configValue)
        {
            string strSql4 = StringResolver.ar(1298337221);
            string strSql5 = StringResolver.ar(1298337238);
            string strSql6 = StringResolver.ar(1298337187);

            // Keeps the caller's text for the fallback return at the end.
            string strSql3 = strSql;
            string strSql1 = StringResolver.ar(1298337225);
            string strSql2 = string.Empty;
            bool blnFlagIview = false;

            // The comparison is exact and case-sensitive, so configValue must match the
            // concatenation character for character.
            if (configValue == StringResolver.ar(1298337202) + strSql1.Trim() + StringResolver.ar(1298337160) + strSql6.Trim() + StringResolver.ar(1298337152))
            {
                string spSrcStrSql = SQLCONST.Trim() + strSql5.Trim() + StringResolver.ar(1298337170);
                // Must run before the loop. It fills _tableValue, which ModChkEncryptedData reads,
                // and its output is the text whose token positions drive every substitution.
                strSql2 = IViewGetTableName(strSql);
                int strlen = 0;
                string strSpRpcSql = string.Empty;
                string tmpViewQuery = string.Empty;
                // Tokens are scanned once, from the text before any substitution. Their positions
                // refer to that unedited text, which is why iLoopStr carries the accumulated
                // length change.
                List<TokenState> lstCmdLexical =
                cmdLexicalAnalyze(strSql2);

                // Distinct column names and distinct table names from the keyword table, used for
                // quick membership tests per token.
                var lstTblFldInKW = KWordIsEncryptColumn.Select(z => z.PrimaryText()).Distinct();
                var lstTblInKW = KWordIsEncryptColumn.Select(y => y.TertiaryText()).Distinct();
                bool xblnFieldValue = false;
                // iLoopIndex is the current token's position in lstCmdLexical, used to look at the
                // following tokens. iLoopStr is the net growth of strSql2 so far.
                int iLoopIndex = 0;
                int iLoopStr = 0;

                // The previous token, used to test what came before a column and to start a
                // pending prefix.
                TokenState OldcmdLex = null;
                foreach (TokenState cmdLex in lstCmdLexical)
                {
                    // Any identifier equal to a keyword table name sets the flag that selects the
                    // return value, whether or not a column is later replaced.
                    if ((int)cmdLex.GetKind() == IdentifierTokenType && lstTblInKW.Contains(cmdLex.GetText().ToLower()))
                    {
                        blnFlagIview = true;
                    }

                    if ((int)cmdLex.GetKind() == IdentifierTokenType && lstTblFldInKW.Contains(cmdLex.GetText().ToLower()))
                    {
                        // A matching column directly after an identifier or alias-kind token is
                        // left unchanged. The index is advanced here because continue skips the
                        // increment at the bottom of the loop.
                        if (OldcmdLex != null && ((int)OldcmdLex.GetKind() == AliasTokenType || (int)OldcmdLex.GetKind() == IdentifierTokenType))
                        {
                            OldcmdLex = cmdLex;
                            iLoopIndex++;
                            continue;
                        }

                        bool bCheckCmdQuery = false;
                        KeyWordColumn chkCol = null;
                        // Every row for this column name is collected, one per table it is listed
                        // under.
                        var items = from kw in this.KWordIsEncryptColumn
                                    where kw.PrimaryText() == cmdLex.GetText().ToLower()
                                    select kw;
                        // Each row is checked against the query's tables. When several pass,
                        // chkCol ends as the last passing row.
                        foreach (KeyWordColumn it in items)
                        {
                            bool bCheck = this
                            .ModChkEncryptedData(
                                it.TertiaryText(),
                                it.PrimaryText(),
                                it.SecondaryText());

                            if (bCheck)
                            {
                                bCheckCmdQuery = true;
                                chkCol = it;
                            }
                        }

                        if (bCheckCmdQuery)
                        {
                            // When the column is the final token there is no next token, so the
                            // flag is forced true and the index steps back one. The look-ahead
                            // then reads the column itself instead of running past the list.
                            // Example: with 5 tokens and the column at index 4, 5 > 4, so
                            // iLoopIndex becomes 3 and index 4 is examined.
                            xblnFieldValue = ((iLoopIndex + 1) > lstCmdLexical.Count - 1) ? true : xblnFieldValue;
                            iLoopIndex = ((iLoopIndex + 1) > lstCmdLexical.Count - 1) ? iLoopIndex - 1 : iLoopIndex;
                            // Otherwise the next token decides. An operator accepted by
                            // ChkValueIsOperatorType, an alias-kind token, the resolved closing
                            // text or a two-token sequence equal to another resolved text each
                            // force the flag true.
                            xblnFieldValue = (xblnFieldValue) ?
                            xblnFieldValue : ChkValueIsOperatorType(lstCmdLexical[iLoopIndex + 1].GetText());

                            xblnFieldValue = ((int)lstCmdLexical[iLoopIndex + 1].GetKind() == AliasTokenType) ? true : xblnFieldValue;
                            xblnFieldValue = (lstCmdLexical[iLoopIndex + 1].GetText() == StringResolver.ar(1298337128)) ? true : xblnFieldValue;
                            // Joins the next two token texts, using an empty second part when that
                            // token would lie past the end of the list.
                            xblnFieldValue = ((lstCmdLexical[iLoopIndex + 1].GetText() + ((iLoopIndex + 2) > lstCmdLexical.Count - 1 ? string.Empty : lstCmdLexical[iLoopIndex + 2].GetText())) == StringResolver.ar(1298337120)) ? true : xblnFieldValue;

                            if (xblnFieldValue)
                            {
                                // Both branches share the same prefix. Any pending strSpRpcSql,
                                // formed from the two previous tokens, is placed just before
                                // SecondaryText.
                                tmpViewQuery = SelectConst.Trim() + StringResolver.ar(1298337145) + spSrcStrSql.Trim()
                                        + ((strSpRpcSql != string.Empty) ? strSpRpcSql : string.Empty)
                                        + chkCol.SecondaryText() + StringResolver.ar(1298337142) + strSql4.Trim() + StringResolver.ar(1298337092)
                                        + chkCol.QuaternaryText() + StringResolver.ar(1298337128);
                            }
                            else
                            {
                                tmpViewQuery = SelectConst.Trim() + StringResolver.ar(1298337145) + spSrcStrSql.Trim()
                                    + ((strSpRpcSql != string.Empty) ? strSpRpcSql : string.Empty)
                                    + chkCol.SecondaryText() + StringResolver.ar(1298337142) + strSql4.Trim() + StringResolver.ar(1298337092)
                                    + chkCol.QuaternaryText() + StringResolver.ar(1298337082) + chkCol.PrimaryText();
                            }
                            // The span starts at iLoopStr plus strlen when a prefix is pending,
                            // otherwise plus this token's GetStart() value, and ends at iLoopStr plus
                            // its GetEnd() value. strlen came from the earlier token of the prefix, so
                            // the prefix falls inside the replaced span.
                            strSql2 = ExtHelper.ReplaceAt(strSql2,
                            iLoopStr + ((strSpRpcSql != string.Empty) ? strlen : cmdLex.GetStart()),
                            iLoopStr + cmdLex.GetEnd(), tmpViewQuery);
                            // Adds how much longer the text became: the replacement length minus
                            // the prefix and the token text it covers. Example: a 40-character
                            // replacement over a 6-character token with no prefix shifts later
                            // positions by 34.
                            iLoopStr += tmpViewQuery.Length - ((strSpRpcSql != string.Empty) ? strSpRpcSql.Length : 0) - cmdLex.GetText().Length;
                            // The prefix was folded into this replacement, so it is cleared and
                            // used only once.
                            strSpRpcSql = string.Empty;
                        }
                    }
                    else
                    {
                        // A resolved connector token after an identifier starts a pending prefix
                        // from both texts. strlen keeps the earlier token's GetStart() value so the next
                        // replacement also covers it.
                        if (cmdLex.GetText() == StringResolver.ar(1298335926) && (int)OldcmdLex.GetKind() == IdentifierTokenType)
                        {
                            strSpRpcSql = OldcmdLex.GetText() + cmdLex.GetText();
                            strlen = OldcmdLex.GetStart();
                        }
                        else if (cmdLex.GetText() == StringResolver.ar(1298337078) || (int)cmdLex.GetKind() == SeparatorTokenType)
                        {
                            strSpRpcSql = string.Empty;
                            xblnFieldValue = ((int)cmdLex.GetKind() == SeparatorTokenType) ? true : xblnFieldValue;
                        }
                        else if (cmdLex.GetText().ToUpper() == StringResolver.ar(1298337038) || cmdLex.GetText().ToUpper() == StringResolver.ar(1298337028) || cmdLex.GetText().ToUpper() == StringResolver.ar(1298337040) || cmdLex.GetText().ToUpper() == StringResolver.ar(1298334444))
                        {
                            xblnFieldValue = true;
                        }
                        else if (cmdLex.GetText() == StringResolver.ar(1298337128))
                        {
                            strSpRpcSql = string.Empty;
                            xblnFieldValue = false;
                        }
                    }
                    OldcmdLex = cmdLex;
                    iLoopIndex++;
                }
            }
            return (blnFlagIview) ? strSql2 : strSql3;
        }

        /// <summary>
        /// Scans the text with the parser library's Scanner under default ParseOptions and returns
        /// one TokenState per token, in source order, stopping at EOF.
        /// </summary>
        private List<TokenState> cmdLexicalAnalyze(string strSql)
        {
            ParseOptions parseOptions = new ParseOptions();
            Scanner scanner = new Scanner(parseOptions);
            Int32 startLocation = 0, tokenStart, tokenEnd;
            bool isPairMatch, isExecAutoParamHelp;
            Tokens token;
            List<TokenState> lstTkn = new List<TokenState>();

            scanner.SetSource(strSql, 0);

            // GetNext advances startLocation by reference. tokenEnd is inclusive, so the stored
            // end is tokenEnd + 1 and the text length is tokenEnd - tokenStart + 1. Example: a
            // token at 7..12 gives a 6-character text and the end value 13.
            while ((token = (Tokens)scanner.GetNext(ref startLocation,
                out tokenStart, out tokenEnd, out isPairMatch, out isExecAutoParamHelp))
                != Tokens.EOF)
            {
                TokenState Tkn = new TokenState();
                Tkn.SetStart(tokenStart);
                Tkn.SetEnd(tokenEnd + 1);
                Tkn.SetText(strSql.Substring(tokenStart,
                    tokenEnd - tokenStart + 1));
                Tkn.SetKind(token);

                lstTkn.Add(Tkn);
            }
            return lstTkn;
        }

        /// <summary>
        /// Returns the text to be tokenized and, as a side effect, leaves the table list in
        /// _tableValue.
        /// </summary>
        private string IViewGetTableName(string strSql)
        {
            string viewExecute = string.Empty;
            string newStrSql = strSql;
            string fromConst = StringResolver.ar(1298334457);
            DataManager dataManager = new DataManager();
            _tableValue = new string[0];
            // The split is done on upper-cased text and is used only to find tables, so newStrSql
            // keeps its original case.
            string[] lstFromTables = newStrSql.ToUpper().Split(new string[] { StringResolver.ar(1298334452) }, StringSplitOptions.None);

            // Each piece containing the keyword gets its own PullTableSQL call. Each call replaces
            // _tableValue, so only the last such piece's tables remain.
            if (lstFromTables.Length > 1)
            {
                foreach (string FromQuery in lstFromTables)
                {
                    if (FromQuery.Contains(fromConst))
                    {
                        PullTableSQL(FromQuery.ToUpper().Substring((FromQuery.ToUpper().IndexOf(fromConst) >= 0 ? FromQuery.ToUpper().IndexOf(fromConst) : 0) + fromConst.Length));
                    }
                }
            }
            else
            {
                if (newStrSql.ToUpper().IndexOf(fromConst) >= 0)
                {
                    PullTableSQL(newStrSql.ToUpper().Substring(newStrSql.ToUpper().IndexOf(fromConst) + fromConst.Length));
                }
            }

            // Only a single-table list is looked up as a view. With two or more entries,
            // viewExecute stays empty and the query is not replaced.
            if (_tableValue != null)
            {
                if (_tableValue.Length == 1)
                {
                    viewExecute = dataManager.GetQuery_VIEW(_tableValue[0].ToLower().Trim());
                }
            }

            if (viewExecute.Length > 0)
            {
                // For four resolved names, the view's clause found by one resolved word and the
                // caller's clause found by another are cut off and reattached after the view body.
                // Other views replace the query whole.
                if (_tableValue[0].ToLower().Trim() == StringResolver.ar(1298334400) || _tableValue[0].ToLower().Trim() == StringResolver.ar(1298334372) || _tableValue[0].ToLower().Trim() == StringResolver.ar(1298334364) || _tableValue[0].ToLower().Trim() == StringResolver.ar(1298334309))
                {
                    string WhereBy = viewExecute.ToUpper().IndexOf(StringResolver.ar(1298334278)) > 0 ? viewExecute.Substring(viewExecute.ToUpper().IndexOf(StringResolver.ar(1298334278))).Trim() : string.Empty;
                    string OrderBy = newStrSql.ToUpper().IndexOf(StringResolver.ar(1298334289)) > 0 ? newStrSql.Substring(newStrSql.ToUpper().IndexOf(StringResolver.ar(1298334289))).Trim() : string.Empty;
                    // Cuts the view body at the first of the two resolved words found past
                    // position zero. If neither is found, the whole trimmed text is kept.
                    viewExecute = viewExecute.ToUpper().IndexOf(StringResolver.ar(1298334289)) > 0 ? viewExecute.Substring(0, viewExecute.ToUpper().IndexOf(StringResolver.ar(1298334289))).Trim() : (viewExecute.ToUpper().IndexOf(StringResolver.ar(1298334278)) > 0 ? viewExecute.Substring(0, viewExecute.ToUpper().IndexOf(StringResolver.ar(1298334278))).Trim() : viewExecute.Trim());

                    // Puts the caller's clause first, then the view's clause, each joined by the
                    // same resolved separator.
                    newStrSql = viewExecute +
                    ((OrderBy.Length > 0) ? StringResolver.ar(1298337339) + OrderBy : string.Empty) +
                    ((WhereBy.Length > 0) ? StringResolver.ar(1298337339) + WhereBy : string.Empty);
                }
                else
                {
                    newStrSql = viewExecute.Trim();
                }

                // Re-reads the table list from the view text, so later checks and field lookups
                // use the view's own tables.
                PullTableSQL(viewExecute.ToUpper().Substring(viewExecute.ToUpper().IndexOf(fromConst) + fromConst.Length));
            }

            // Star expansion is skipped entirely when the text contains any of five resolved
            // words.
            if (!(newStrSql.ToUpper().Contains(StringResolver.ar(1298334253)) || newStrSql.ToUpper().Contains(StringResolver.ar(1298334270)) || newStrSql.ToUpper().Contains(StringResolver.ar(1298334216)) || newStrSql.ToUpper().Contains(StringResolver.ar(1298334215)) || newStrSql.ToUpper().Contains(StringResolver.ar(1298334227))))
            {
                char c = '*';
                int indexOf = 0;
                int lastInt = 0;

                // Counts stars as the number of pieces minus one. Example: "a*b*c" splits into 3
                // pieces, giving 2.
                int _chkCountString = newStrSql.Split(c).Length - 1;
                if (_chkCountString >= 1 && _tableValue.Length > 0)
                {

                    string viewField = string.Empty;
                    string replateField = string.Empty;
                    string strFullTb = string.Empty;
                    // Each entry gets its field list from DataManager. If the query has the
                    // entry's alias followed by a resolved suffix, that spot is replaced in place.
                    // Otherwise the list is queued for the bare star.
                    foreach (string rField in _tableValue)
                    {
                        // Keeps the text after the first space, or the whole entry when there is
                        // none. Example: "orders o" gives "o".
                        strFullTb = rField.ToLower().Trim().Substring(rField.ToLower().Trim().IndexOf(' ') == -1 ? 0 : rField.ToLower().Trim().IndexOf(' ') + 1);
                        // Skips to two characters past where the resolved marker starts, or keeps
                        // the text when the marker is absent.
                        strFullTb = strFullTb.Trim().Substring(strFullTb.ToUpper().Trim().IndexOf(StringResolver.ar(1298334697)) == -1 ? 0 : strFullTb.ToUpper().Trim().IndexOf(StringResolver.ar(1298334697)) + 2);
                        viewField = dataManager.GetFieldsTable(rField.ToLower().Trim(), strFullTb.Trim());
                        if (newStrSql.ToLower().Contains(strFullTb.Trim() + StringResolver.ar(1298334695)))
                        {
                            indexOf = newStrSql.ToLower().IndexOf(strFullTb.Trim() + StringResolver.ar(1298334695));
                            lastInt = indexOf + (strFullTb.Trim() + StringResolver.ar(1298334695)).Length;
                            newStrSql = ExtHelper.ReplaceAt(newStrSql, indexOf, lastInt, viewField);
                        }
                        else
                        {
                            replateField += viewField + StringResolver.ar(1298335886);
                        }
                    }
                    // Trims and drops the last character, the end of the final appended separator.
                    // An empty list stays empty.
                    replateField = replateField.Trim().Substring(0, replateField.Trim().Length == 0 ? 0 : replateField.Trim().Length - 1);
                    // Picks the first wildcard star if it lies after the first split separator,
                    // else the last wildcard star if that does, else 0. A star at position zero,
                    // or with none after the separator, is never replaced; a multiplying star
                    // never is (WildcardIndex).
                    indexOf = (WildcardIndex(newStrSql, false) > newStrSql.IndexOf(StringResolver.ar(1298334452))) ? WildcardIndex(newStrSql, false) : ((WildcardIndex(newStrSql, true) > newStrSql.IndexOf(StringResolver.ar(1298334452))) ? WildcardIndex(newStrSql, true) : 0);
                    if ((newStrSql.Contains(c.ToString()) && indexOf > 0))
                    {
                        lastInt = indexOf + c.ToString().Length;
                        newStrSql = ExtHelper.ReplaceAt(newStrSql, indexOf, lastInt, replateField);
                        // For a multi-piece query, one more remaining wildcard star gets the same
                        // queued field list.
                        if (lstFromTables.Length > 1)
                        {
                            if (WildcardIndex(newStrSql, false) >= 0)
                            {
                                indexOf = WildcardIndex(newStrSql, false);
                                lastInt = indexOf + c.ToString().Length;
                                newStrSql = ExtHelper.ReplaceAt(newStrSql, indexOf, lastInt, replateField);
                            }
                        }
                    }

                }
            }
            return newStrSql;
        }

        /// <summary>
        /// Position of the first star (the last one with last) that stands for all columns, or -1
        /// when there is none. A star with an operand on each side, as in "precio * cantidad" or
        /// "2*(a+b)", multiplies and is skipped; "SELECT *", "c.*", ", *" and "TOP 5 * FROM" are
        /// wildcards.
        /// </summary>
        private static int WildcardIndex(string strSql, bool last)
        {
            MatchCollection stars = Regex.Matches(strSql, @"(?<![\w)\]'""]\s*)\*|\*(?!\s*[\w(@\['""#.+-])|\*(?=\s*(FROM|INTO)\b)", RegexOptions.IgnoreCase);
            return stars.Count == 0 ? -1 : stars[last ? stars.Count - 1 : 0].Index;
        }

        /// <summary>
        /// Returns true when the text equals any of five resolved strings. The comparison is exact
        /// and case-sensitive.
        /// </summary>
        private bool ChkValueIsOperatorType(string strVal)
        {
            bool blnChk = false;
            if (strVal == StringResolver.ar(1298334716))
            {
                blnChk = true;
            }
            else if (strVal == StringResolver.ar(1298334708))
            {
                blnChk = true;
            }
            else if (strVal == StringResolver.ar(1298334668))
            {
                blnChk = true;
            }
            else if (strVal == StringResolver.ar(1298334660))
            {
                blnChk = true;
            }
            else if (strVal == StringResolver.ar(1298334684))
            {
                blnChk = true;
            }
            return blnChk;
        }

        /// <summary>
        /// Reads _tableValue, so IViewGetTableName must have run first. Each entry is cut at its
        /// first space to drop an alias and compared with tbl in lower case. Example: "customer c"
        /// yields "customer". Every equal entry calls DataManager, and the last call's result is
        /// returned, or false if none matched.
        /// </summary>
        private bool ModChkEncryptedData(string tbl, string cond, string value)
        {
            bool xblnChk = false;
            string strTablename = string.Empty;
            DataManager dataManager = new DataManager();
            foreach (string cmdTbl in _tableValue)
            {
                strTablename = cmdTbl.ToLower().Trim().Substring(0,
                (cmdTbl.ToLower().Trim().IndexOf(' ') == -1) ? cmdTbl.ToLower().Trim().Length : cmdTbl.ToLower().Trim().IndexOf(' '));
                if (strTablename == tbl.ToLower().Trim())
                {
                    xblnChk = dataManager.ExistedfieldEncryptedTable(
                        strTablename,
                        cond,
                        value);
                }
            }
            return xblnChk;
        }

        /// <summary>
        /// Extracts the table list from the text after the table keyword and stores it in
        /// _tableValue, replacing any earlier list.
        /// </summary>
        private void PullTableSQL(string strValue)
        {
            string xdstrValue = string.Empty;
            string[] xlstValue = null;

            // When the keyword appears again, the last piece that lacks both resolved markers, or
            // that contains a third one, replaces the input.
            xlstValue = strValue.ToUpper().Split(new string[] { StringResolver.ar(1298334457) }, StringSplitOptions.None);
            if (xlstValue.Length > 1)
            {
                foreach (string xkvalue in xlstValue)
                {
                    if (!(xkvalue.Contains(StringResolver.ar(1298334676)) == true || xkvalue.Contains(StringResolver.ar(1298337128)) == true) || xkvalue.Contains(StringResolver.ar(1298334444)))
                    {
                        xdstrValue = xkvalue;
                    }
                }
            }
            strValue = (xdstrValue == string.Empty) ? strValue : xdstrValue;
            // Truncates at the first of three resolved clause words, checked in order, each
            // counted only when found past position zero.
            strValue = strValue.Substring(
            0,
            ((strValue.ToUpper().IndexOf(StringResolver.ar(1298334289)) > 0) ? strValue.ToUpper().IndexOf(StringResolver.ar(1298334289)) :
            ((strValue.ToUpper().IndexOf(StringResolver.ar(1298334278)) > 0) ? strValue.ToUpper().IndexOf(StringResolver.ar(1298334278)) :
            ((strValue.ToUpper().IndexOf(StringResolver.ar(1298334630)) > 0) ? strValue.ToUpper().IndexOf(StringResolver.ar(1298334630)) : strValue.Length))));

            // When the resolved joiner appears at least once, the array is sized to the number of
            // pieces. Example: one joiner gives 1 + 1 = 2 entries.
            if ((strValue.ToUpper().Split(new string[] { StringResolver.ar(1298334641) }, StringSplitOptions.None).Length - 1) > 0)
            {
                _tableValue = new string[(strValue.ToUpper().Split(new string[] { StringResolver.ar(1298334641) }, StringSplitOptions.None).Length - 1) + 1];
                string[] lstTable = null;
                lstTable = strValue.ToUpper().Split(new string[] { StringResolver.ar(1298334641) }, StringSplitOptions.None);
                int _nloop = 0;
                string tableStr = null;
                foreach (string str in lstTable)
                {
                    // Each piece is cut at the first of four resolved words found past position
                    // zero, then cut again at the fourth in case an earlier word matched first.
                    tableStr = str.Substring(0,
                    (str.ToUpper().IndexOf(StringResolver.ar(1298334604)) > 0) ? str.ToUpper().IndexOf(StringResolver.ar(1298334604)) :
                    ((str.ToUpper().IndexOf(StringResolver.ar(1298334616)) > 0) ? str.ToUpper().IndexOf(StringResolver.ar(1298334616)) :
                    ((str.ToUpper().IndexOf(StringResolver.ar(1298334615)) > 0) ? str.ToUpper().IndexOf(StringResolver.ar(1298334615)) :
                    ((str.ToUpper().IndexOf(StringResolver.ar(1298334563)) > 0) ? str.ToUpper().IndexOf(StringResolver.ar(1298334563)) :
                     str.Length)))).Trim();
                    tableStr = tableStr.Substring(0,
                    ((tableStr.ToUpper().IndexOf(StringResolver.ar(1298334563)) > 0) ? tableStr.ToUpper().IndexOf(StringResolver.ar(1298334563)) : tableStr.Length)).Trim();
                    _tableValue[_nloop] = tableStr;
                    _nloop++;
                }
            }
            else
            {
                // Without the joiner, entries keep their case and surrounding spaces. The callers
                // lower-case and trim them before use.
                _tableValue = strValue.Split(new char[] { ',' });
            }
        }
        #endregion
    }

    public enum CONFIG_KEY
    {
        INI_NAME, INI_FOLDER, INI_HEADER
    }
}
