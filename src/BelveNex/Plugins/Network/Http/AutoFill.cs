/*
 * Reads an HTML page from a file or over HTTP and turns its first form into an AutoFillConstruct.
 * The result holds the form tag's method and action, plus a query string of name=value pairs.
 * GetAutoFillConstruct loads the text and passes it to ProcessHtmlData. That method cuts out the
 * form region, matches each tag with a simple regex, and parses the tag's attributes with the
 * verbose pattern. Text inputs, checked radios and checkboxes, named textareas and selected
 * options add pairs in document order. Failures are swallowed, so the caller still gets a
 * construct, with empty strings where nothing was found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BelveNex.Plugins.Network.Constructs;

namespace BelveNex.Plugins.Network.Http
{
    public class AutoFill
    {
        #region Constants

        // Static field to hold the regular expression pattern
        private static string pattern = @"
                                        (?:<)(?<Tag>[^\s/>]+)       # Extract the tag name.
                                        (?![/>])                    # Stop if /> is found
                                                                    # -- Extract Attributes Key Value Pairs  --
 
                                        ((?:\s+)             # One to many spaces start the attribute
                                         (?<Key>[^=]+)       # Name/key of the attribute
                                         (?:=)               # Equals sign needs to be matched, but not captured.
 
                                        (?(['""])              # If quotes are found
                                          (?:['""])
                                          (?<Value>[^'""]+)    # Place the value into named Capture
                                          (?:['""])
                                         |                          # Else no quotes
                                           (?<Value>[^\s/>]*)       # Place the value into named Capture
                                         )
                                        )+                  # -- One to many attributes found!";

        #endregion

        #region Public Static Methods

        /// <summary>
        /// A non-empty file path wins, and then url and httpConstruct are not used. Any exception
        /// is caught here: a missing file, a failed request or a page with no form. The construct
        /// is then returned with whatever was set before the failure, which is empty strings by
        /// default.
        /// </summary>
        public static AutoFillConstruct GetAutoFillConstruct(string url, string file, HttpConstruct httpConstruct)
        {
            AutoFillConstruct autoFill = new AutoFillConstruct();

            try
            {
                string htmlData = string.Empty;

                if (!string.IsNullOrEmpty(file))
                {
                    htmlData = System.IO.File.ReadAllText(file);
                }
                else
                {
                    // Init runs before HttpGet, and the response body is read from ResultData once
                    // the get returns.
                    HttpClient http = new HttpClient(httpConstruct);
                    http.Init();
                    http.HttpGet(url);
                    htmlData = http.ResultData;
                }

                ProcessHtmlData(autoFill, htmlData);
            }            
            catch { }

            return autoFill;
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Writes its findings into autoFill rather than returning them; null or empty HTML leaves
        /// it untouched.
        /// </summary>
        private static void ProcessHtmlData(AutoFillConstruct autoFill, string htmlData)
        {
            if (!string.IsNullOrEmpty(htmlData))
            {
                // Only the first "<form", in any letter case, is used. When there is none, the
                // index is -1 and the IndexOf below throws, which GetAutoFillConstruct catches.
                int intformIndex = htmlData.IndexOf("<form", StringComparison.OrdinalIgnoreCase);
                // The search starts at the form's start, so a "</form>" earlier in the page is not
                // taken as its end.
                int intformEndTagIndex = htmlData.IndexOf("</form>", intformIndex, StringComparison.OrdinalIgnoreCase);
                // Holds the name of the last select tag seen. It is kept across loop passes so
                // that the option tags which follow pair with it, and it is not cleared when a
                // select ends.
                string selectName = string.Empty;
                // Adding 7, the length of "</form>", keeps the closing tag inside formHtmlData. A
                // form without its closing tag runs to the end of the page.
                string formHtmlData = intformEndTagIndex < 0 ? htmlData.Substring(intformIndex) : htmlData.Substring(intformIndex, (intformEndTagIndex - intformIndex) + 7);

                // The lazy match runs from each "<" to the nearest ">", so one match is one tag,
                // closing tags included. Without Singleline the dot stops at a newline, so a tag
                // split over several lines is not matched. A ">" inside an attribute value also
                // ends the tag early.
                Regex htmlNodeRegex = new Regex(@"<.*?>", RegexOptions.Compiled);
                // Holds "name=value" entries in the order their tags appear; duplicates are kept.
                List<string> keyValuePairs = new List<string>();

                foreach (Match mt in htmlNodeRegex.Matches(formHtmlData))
                {
                    // A failure while parsing one tag skips only that tag, and the loop goes on.
                    try
                    {
                        // Apply the regex, and use Linq to match Names to Attributes using a Dictionary
                        var nodes = from match in Regex.Matches(mt.Value, pattern, RegexOptions.IgnorePatternWhitespace).Cast<Match>()
                                    let attrs = (
                                                    from cpKey in match.Groups["Key"].Captures.Cast<Capture>().Select((a, i) => new { a.Value, i })
                                                    join cpValue in match.Groups["Value"].Captures.Cast<Capture>().Select((b, i) => new { b.Value, i })
                                                    on cpKey.i equals cpValue.i
                                                    select new KeyValuePair<string, string>(cpKey.Value, cpValue.Value)
                                                ).ToDictionary(kvp => kvp.Key, kvp => kvp.Value)
                                    select new
                                    {
                                        Name = match.Groups["Tag"],
                                        Attrs = attrs
                                    };

                        // The pattern needs at least one name=value attribute. For a tag without
                        // one, such as "</form>" or a bare "<option>", nothing matches and First
                        // throws. A repeated attribute name makes ToDictionary throw. Either way
                        // the catch skips the tag. Keys and values are paired by capture position,
                        // so the third Key goes with the third Value.
                        var htmlNode = nodes.First();

                        if (htmlNode != null && htmlNode.Name != null && htmlNode.Attrs != null)
                        {
                            string strtagName = htmlNode.Name.Value;

                            if (!string.IsNullOrEmpty(strtagName))
                            {
                                // Method and Action are copied exactly as written, not checked or
                                // resolved against the page URL; a missing attribute leaves the
                                // empty default.
                                if (strtagName.Equals("form", StringComparison.OrdinalIgnoreCase))
                                {
                                    //Extract Attributes
                                    foreach (KeyValuePair<string, string> kvp in htmlNode.Attrs)
                                    {
                                        if (kvp.Key.Equals("method", StringComparison.OrdinalIgnoreCase))
                                        {
                                            autoFill.Method = kvp.Value;
                                        }
                                        else if (kvp.Key.Equals("action", StringComparison.OrdinalIgnoreCase))
                                        {
                                            autoFill.Action = kvp.Value;
                                        }
                                    }
                                }
                                else if (strtagName.Equals("input", StringComparison.OrdinalIgnoreCase))
                                {
                                    string strInputName = string.Empty;
                                    string strInputValue = string.Empty;
                                    string strInputType = string.Empty;
                                    string strInputChecked = string.Empty;

                                    // Attribute names match in any letter case; any attribute
                                    // other than these four is ignored.
                                    foreach (KeyValuePair<string, string> kvp in htmlNode.Attrs)
                                    {
                                        if (kvp.Key.Equals("name", StringComparison.OrdinalIgnoreCase))
                                        {
                                            strInputName = kvp.Value;
                                        }
                                        else if (kvp.Key.Equals("value", StringComparison.OrdinalIgnoreCase))
                                        {
                                            strInputValue = kvp.Value;
                                        }
                                        else if (kvp.Key.Equals("type", StringComparison.OrdinalIgnoreCase))
                                        {
                                            strInputType = kvp.Value;
                                        }
                                        else if (kvp.Key.Equals("checked", StringComparison.OrdinalIgnoreCase))
                                        {
                                            strInputChecked = kvp.Value;
                                        }
                                    }

                                    // An input needs both a name and an explicit type, and hidden,
                                    // password, submit and other types add nothing. For example,
                                    // in <input type="text" name="q" value="abc"> the keys type,
                                    // name and value pair with text, q and abc, giving "q=abc".
                                    if (!string.IsNullOrEmpty(strInputName) && !string.IsNullOrEmpty(strInputType))
                                    {
                                        if (strInputType.Equals("text", StringComparison.OrdinalIgnoreCase))
                                        {
                                            keyValuePairs.Add(string.Format("{0}={1}", strInputName, strInputValue));
                                        }
                                        else if (strInputType.Equals("radio", StringComparison.OrdinalIgnoreCase) || strInputType.Equals("checkbox", StringComparison.OrdinalIgnoreCase))
                                        {
                                            if (strInputChecked.Equals("checked", StringComparison.OrdinalIgnoreCase))
                                            {
                                                keyValuePairs.Add(string.Format("{0}={1}", strInputName, strInputValue));
                                            }
                                            else
                                            {
                                                // A bare checked attribute cannot be captured as its
                                                // own key, so the tag text is searched in lower case
                                                // instead. Any occurrence of the word in the tag
                                                // counts, even one inside another attribute's value.
                                                if (mt.Value.ToLower().Contains("checked"))
                                                {
                                                    keyValuePairs.Add(string.Format("{0}={1}", strInputName, strInputValue));
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (strtagName.Equals("textarea", StringComparison.OrdinalIgnoreCase))
                                {
                                    string strTextAreaName = string.Empty;
                                    string strTextAreaValue = string.Empty;

                                    foreach (KeyValuePair<string, string> kvp in htmlNode.Attrs)
                                    {
                                        if (kvp.Key.Equals("name", StringComparison.OrdinalIgnoreCase))
                                        {
                                            strTextAreaName = kvp.Value;
                                        }
                                    }

                                    // A textarea without a name is skipped. One with a name is
                                    // always added, even when its content cannot be read.
                                    if (!string.IsNullOrEmpty(strTextAreaName))
                                    {
                                        try
                                        {
                                            // The content runs from just after the opening tag's
                                            // ">" to the next "</textarea>". For <textarea
                                            // name="c">hi</textarea> at index 0, the opening tag
                                            // is 19 characters, so startIndex is 19, the closing
                                            // tag is at 21, and the value is "hi", taken raw
                                            // without trimming.
                                            int startIndex = mt.Index + mt.Length;
                                            int endIndex = formHtmlData.IndexOf("</textarea>", mt.Index, StringComparison.OrdinalIgnoreCase);

                                            // With no closing tag, endIndex is -1, the length goes
                                            // negative and Substring throws; the catch leaves the
                                            // value empty.
                                            strTextAreaValue = formHtmlData.Substring(startIndex, endIndex - startIndex);
                                        }
                                        catch { }

                                        keyValuePairs.Add(string.Format("{0}={1}", strTextAreaName, strTextAreaValue));
                                    }
                                }
                                else if (strtagName.Equals("select", StringComparison.OrdinalIgnoreCase))
                                {
                                    //Extract Attributes
                                    foreach (KeyValuePair<string, string> kvp in htmlNode.Attrs)
                                    {
                                        // A select without a name leaves selectName as it was. Its
                                        // options then pair with the previous select's name, or
                                        // take the else branch below if that is empty.
                                        if (kvp.Key.Equals("name", StringComparison.OrdinalIgnoreCase))
                                        {
                                            selectName = kvp.Value;
                                        }
                                    }
                                }
                                else if (strtagName.Equals("option", StringComparison.OrdinalIgnoreCase))
                                {
                                    string strInputChecked = string.Empty;
                                    string strOptionText = string.Empty;

                                    foreach (KeyValuePair<string, string> kvp in htmlNode.Attrs)
                                    {
                                        if (kvp.Key.Equals("selected", StringComparison.OrdinalIgnoreCase))
                                        {
                                            strInputChecked = kvp.Value;
                                        }
                                    }

                                    // The option text is taken only for selected options. Options
                                    // outside a select add the pair with an empty text.
                                    if (!string.IsNullOrEmpty(selectName))
                                    {
                                        // A bare "selected" attribute, which the pattern cannot
                                        // pair with a value, is found by a raw text search of the tag.
                                        if (strInputChecked.Equals("selected", StringComparison.OrdinalIgnoreCase)
                                            || mt.Value.ToLower().Contains("selected"))
                                        {
                                            try
                                            {
                                                // The pair's value is the option's displayed text up
                                                // to "</option>", not its value attribute. For
                                                // <option value="2" selected>Two</option>, the
                                                // pattern captures only value="2", the text search
                                                // finds "selected", and the entry is "name=Two". A
                                                // missing closing tag leaves the text empty.
                                                int startIndex = mt.Index + mt.Length;
                                                int endIndex = formHtmlData.IndexOf("</option>", mt.Index, StringComparison.OrdinalIgnoreCase);

                                                strOptionText = formHtmlData.Substring(startIndex, endIndex - startIndex);
                                            }
                                            catch { }

                                            // In a multiple select, each selected option adds its
                                            // own entry under the same name.
                                            keyValuePairs.Add(string.Format("{0}={1}", selectName, strOptionText));
                                        }
                                    }
                                    else
                                    {
                                        // Here selectName is empty and the text is still empty, so
                                        // the entry is just "=".
                                        keyValuePairs.Add(string.Format("{0}={1}", selectName, strOptionText));
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }

                // With no pairs, QueryString keeps its empty default.
                if (keyValuePairs.Count > 0)
                {
                    // Entries are joined with "&" as they are, for example "q=abc&c=hi"; nothing
                    // is URL-encoded.
                    autoFill.QueryString = string.Join("&", keyValuePairs);
                }
            }
        }

        #endregion
    }
}
