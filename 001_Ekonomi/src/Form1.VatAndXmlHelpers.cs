/*
 * Helpers that normalise VAT numbers, country codes, scheme identifiers, price strings and unit
 * codes by looking values up in xmlDocumentData. Every lookup goes through GetDataFromXmlDocument,
 * which takes a semicolon-separated query. The query names a section (node1), an element kind
 * (node2), attribute conditions and the attribute to return. It yields an empty string when
 * nothing matches. Callers test that result for emptiness or for a length of 2, and fall back to
 * fixed defaults such as "SE", "0007" and "XUN".
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using System.Xml;
using System.IO.Compression;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Printing;
using BarcodeLib;
using ZXing;
using ZXing.Common;
using ZXing.QrCode.Internal;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices;
using System.Xml.Schema;
namespace Ekonomi
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Accepts a VAT number only when more than four characters remain after trimming and
        /// removing spaces and hyphens. SE and DK prefixes get a fixed total length of 14 or 10,
        /// and RemoveAllNumbers must return exactly the prefix. Any other value passes when its
        /// first two characters, compared as written, match an Alpha2 attribute in CountryInfo.
        /// Example: "DK 1234-5678" becomes "DK12345678", which has length 10, so it is accepted if
        /// RemoveAllNumbers returns "DK".
        /// </summary>
        private bool CheckValidVatNumber(string vatNumber)
        {
            string empty = string.Empty;
            vatNumber = vatNumber.Trim().Replace(" ", empty).Replace("-", empty);
            if (vatNumber.Length > 4)
            {
                if (vatNumber.Substring(0, 2) == "SE")
                {
                    return vatNumber.Length == 14 && this.RemoveAllNumbers(vatNumber) == "SE";
                }
                if (vatNumber.Substring(0, 2) == "DK")
                {
                    return vatNumber.Length == 10 && this.RemoveAllNumbers(vatNumber) == "DK";
                }
                if (this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + vatNumber.Substring(0, 2) + ";return Alpha2") != "")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Derives a two-letter country code by trying sources in a fixed order and returning the
        /// first hit. The order is the VAT number prefix, the organisation number prefix, the
        /// country name, the letters in the zip code, and finally "SE". vatNumber and orgNumber are
        /// trimmed unconditionally, so a null there throws. countryName and zipCode are only read
        /// when the earlier steps find nothing.
        /// </summary>
        private string GetCountryIdentificationCode(string vatNumber, string orgNumber, string countryName, string zipCode)
        {
            vatNumber = vatNumber.Trim();
            orgNumber = orgNumber.Trim();
            if (vatNumber.Length > 4)
            {
                string dataFromXmlDocument = this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + vatNumber.Substring(0, 2).ToUpper() + ";return Alpha2");
                // The lookup returns the Alpha2 attribute itself, so a length of 2 means the
                // uppercased prefix is a listed code; an empty result means no Country element
                // matched.
                if (dataFromXmlDocument.Length == 2)
                {
                    return dataFromXmlDocument;
                }
            }
            if (orgNumber.Length > 4)
            {
                string dataFromXmlDocument2 = this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + orgNumber.Substring(0, 2).ToUpper() + ";return Alpha2");
                if (dataFromXmlDocument2.Length == 2)
                {
                    return dataFromXmlDocument2;
                }
            }
            if (countryName.Trim() != "")
            {
                // Fixed name fragments in several spellings are checked as substrings of the
                // lowercased name before any XML lookup, so they take precedence over Name
                // attributes in CountryInfo; the first matching group decides.
                string text = countryName.ToLower();
                if (text.Contains("sverige") || text.Contains("ruotsi") || text.Contains("suede") || text.Contains("suède") || text.Contains("suéde"))
                {
                    return "SE";
                }
                if (text.Contains("norge") || text.Contains("noreg") || text.Contains("norja") || text.Contains("norvege") || text.Contains("norvége") || text.Contains("norvège"))
                {
                    return "NO";
                }
                if (text.Contains("finland") || text.Contains("finlande") || text.Contains("suomi"))
                {
                    return "FI";
                }
                if (text.Contains("danmark") || text.Contains("danemark") || text.Contains("denmark") || text.Contains("tanska"))
                {
                    return "DK";
                }
                if (text.Contains("tysk"))
                {
                    return "DE";
                }
                if (text.Contains("island") || text.Contains("ísland"))
                {
                    return "IS";
                }
                // Three progressively looser searches follow. The first is an exact match on Name.
                // The second (?=) requires Name to contain the trimmed input, case-sensitively.
                // The third (%=) matches when either string contains the other, ignoring case.
                // Each returns the first qualifying Country in document order.
                string dataFromXmlDocument3 = this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 CountryInfo; node2 Country;Name =" + countryName.Trim() + ";return Alpha2");
                if (dataFromXmlDocument3.Length == 2)
                {
                    return dataFromXmlDocument3;
                }
                string dataFromXmlDocument4 = this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 CountryInfo; node2 Country;Name ?=" + countryName.Trim() + ";return Alpha2");
                if (dataFromXmlDocument4.Length == 2)
                {
                    return dataFromXmlDocument4;
                }
                string dataFromXmlDocument5 = this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 CountryInfo; node2 Country;Name %=" + countryName.Trim() + ";return Alpha2");
                if (dataFromXmlDocument5.Length == 2)
                {
                    return dataFromXmlDocument5;
                }
            }
            if (zipCode.Trim() != "")
            {
                string empty = string.Empty;
                // Strips digits, hyphens and spaces so only other characters remain. For example,
                // "DK-2100" becomes "DK", which is returned uppercased when CountryInfo has a
                // Country with that Alpha2 and a non-empty Name attribute.
                zipCode = zipCode.Replace("1", empty).Replace("2", empty).Replace("3", empty).Replace("4", empty).Replace("5", empty).Replace("6", empty).Replace("7", empty).Replace("8", empty).Replace("9", empty).Replace("0", empty).Replace("-", empty).Replace(" ", empty).Trim();
                if (zipCode.Length == 2 && this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + zipCode.ToUpper() + ";return Name") != "")
                {
                    return zipCode.ToUpper();
                }
            }
            // Reached when no source yields a code, which includes the case where every input is
            // empty.
            return "SE";
        }

        /// <summary>
        /// Picks a scheme identifier for an organisation number, defaulting to "0007". After
        /// hyphens and spaces are removed, lookups run only when at least five characters remain
        /// and RemoveAllNumbers changes the string. A VAT-type scheme is looked up first by the
        /// number's first two characters, then an ORGNR-type scheme by countryCode; the first
        /// non-empty schemeID wins. countryCode is inserted as given, so its case must match the
        /// Country attribute, while the surrounding spaces are trimmed by GetDataFromXmlDocument.
        /// </summary>
        private string GetXmlSchemeID(string orgnr, string countryCode)
        {
            string empty = string.Empty;
            orgnr = orgnr.Replace("-", empty).Replace(" ", empty).Trim();
            string text = "0007";
            if (orgnr.Length >= 5 && !(orgnr == this.RemoveAllNumbers(orgnr)))
            {
                // The prefix is treated as a country only when RemoveAllNumbers leaves those two
                // characters unchanged.
                if (orgnr.Substring(0, 2) == this.RemoveAllNumbers(orgnr.Substring(0, 2)))
                {
                    string dataFromXmlDocument = this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 SchemeInfo; node2 Scheme; Country =" + orgnr.Substring(0, 2).ToUpper() + " ; Type=VAT; return schemeID");
                    if (dataFromXmlDocument != "")
                    {
                        return dataFromXmlDocument;
                    }
                }
                if (countryCode.Trim().Length == 2)
                {
                    string dataFromXmlDocument2 = this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 SchemeInfo; node2 Scheme; Country =" + countryCode + " ; Type=ORGNR; return schemeID");
                    if (dataFromXmlDocument2 != "")
                    {
                        return dataFromXmlDocument2;
                    }
                }
                return text;
            }
            return text;
        }

        /// <summary>
        /// Normalises a decimal string. A comma becomes a dot, the fraction is cut (not rounded) to
        /// two characters, and a trailing zero or an all-zero fraction is dropped. Examples:
        /// "12,50" gives "12.5", "12,00" gives "12", "3.456" gives "3.45", and "7,0" gives "7". A
        /// string without a separator is returned unchanged apart from the comma replacement. So is
        /// one ending in the separator, because an empty fraction fits neither length branch.
        /// </summary>
        private string ConvertToXmlPrice(string price)
        {
            price = price.Replace(",", ".");
            if (price.Contains("."))
            {
                string[] array = price.Split(new char[]
                {
                    '.'
                });
                if (array[1].Length > 2)
                {
                    array[1] = array[1].Substring(0, 2);
                }
                if (array[1].Length == 2)
                {
                    if (array[1].Substring(0, 2) == "00")
                    {
                        return array[0];
                    }
                    // With two fraction characters and a zero in second place, only the first is
                    // kept: "50" becomes "5".
                    if (array[1].Substring(1, 1) == "0")
                    {
                        array[1] = array[1].Substring(0, 1);
                    }
                    return array[0] + "." + array[1];
                }
                else if (array[1].Length == 1)
                {
                    if (array[1].Substring(0, 1) == "0")
                    {
                        return array[0];
                    }
                    return array[0] + "." + array[1];
                }
            }
            return price;
        }

        /// <summary>
        /// Maps a free-text unit to a code through UnitCodeInfo, where the Id attribute of the
        /// UnitCode whose Code equals the text governs the result. Id "20" accepts a two- or
        /// three-character code as is. Id "21" keeps a three-character code and prefixes a
        /// two-character one with "X". Empty input and anything unresolved give "XUN".
        /// </summary>
        private string GetValidUnitCode(string unitString)
        {
            unitString = unitString.Trim();
            if (unitString == "")
            {
                return "XUN";
            }
            string dataFromXmlDocument = this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 UnitCodeInfo; node2 UnitCode;Code =" + unitString + ";return Id");
            if (dataFromXmlDocument == "20" && (unitString.Length == 2 || unitString.Length == 3))
            {
                return unitString;
            }
            if (dataFromXmlDocument == "21" && unitString.Length == 2)
            {
                return "X" + unitString;
            }
            if (dataFromXmlDocument == "21" && unitString.Length == 3)
            {
                return unitString;
            }
            // When the whole string is not a usable code, it is split at parentheses, brackets,
            // commas and semicolons. Each trimmed piece is tried in order with the same rules, and
            // the first that qualifies wins. For example, "box (ABC)" yields "ABC" if a UnitCode
            // with Code "ABC" has Id 20.
            string text = "|";
            string[] array = unitString.Replace("(", text).Replace(")", text).Replace(",", text).Replace(";", text).Replace("[", text).Replace("]", text).Split(new char[]
            {
                '|'
            });
            for (int i = 0; i < array.Length; i++)
            {
                string text2 = array[i];
                dataFromXmlDocument = this.GetDataFromXmlDocument(this.xmlDocumentData, "node1 UnitCodeInfo; node2 UnitCode;Code =" + text2.Trim() + ";return Id");
                if (dataFromXmlDocument == "20" && (text2.Trim().Length == 2 || text2.Trim().Length == 3))
                {
                    return text2.Trim();
                }
                if (dataFromXmlDocument == "21" && text2.Trim().Length == 2)
                {
                    return "X" + text2.Trim();
                }
                if (dataFromXmlDocument == "21" && text2.Trim().Length == 3)
                {
                    return text2.Trim();
                }
            }
            return "XUN";
        }

        /// <summary>
        /// Runs a small query language over doc. searchString is split at semicolons. Segments
        /// without '=' name the section ("node1 x", matched case-insensitively against children of
        /// the root), the element kind ("node2 y", matched case-insensitively against that
        /// section's children) and the attribute to return ("return z", kept as written). Segments
        /// containing '=' are attribute conditions. The return attribute of the first element, in
        /// document order, whose conditions pass is returned. A null document, an empty query, no
        /// match, or a query with no usable condition gives "".
        /// </summary>
        private string GetDataFromXmlDocument(XmlDocument doc, string searchString)
        {
            // flag is constant true, so the final test reduces to checking that some condition
            // held.
            bool flag = true;

            if (doc != null && !string.IsNullOrEmpty(searchString))
            {
                string empty = string.Empty;
                string parentNodeName = empty;
                string text = empty;
                string text2 = empty;
                string[] array = searchString.Split(new char[]
                {
                    ';'
                });
                // The first pass reads only the structural segments; the node names are lowercased
                // here so the later comparisons with lowercased element names ignore case.
                for (int i = 0; i < array.Length; i++)
                {
                    if (!array[i].Contains("="))
                    {
                        if (array[i].ToLower().Contains("node1 "))
                        {
                            parentNodeName = array[i].ToLower().Replace("node1", "").Trim();
                        }
                        else if (array[i].ToLower().Contains("node2 "))
                        {
                            text = array[i].ToLower().Replace("node2", "").Trim();
                        }
                        else if (array[i].ToLower().Contains("return"))
                        {
                            text2 = array[i].Replace("return", "").Trim();
                        }
                    }
                }
                foreach (XmlNode xmlNode in doc.DocumentElement.ChildNodes)
                {
                    if (xmlNode.Name.ToLower().Trim() == parentNodeName)
                    {
                        foreach (XmlNode xmlNode2 in xmlNode.ChildNodes)
                        {
                            // For each candidate element, flag2 records that some condition held
                            // and flag3 that some condition failed; both start false.
                            bool flag2 = false;
                            bool flag3 = false;
                            if (xmlNode2.Name.ToLower().Trim() == text)
                            {
                                // Operators are tested from most to least specific, because "!?=",
                                // "!=", "?=" and "%=" all contain "=". The first fitting branch
                                // handles the segment. Each branch splits at '=' and ignores the
                                // segment if the value part contains another '=' or is blank after
                                // trimming. The attribute name is trimmed after the operator
                                // characters are removed.
                                for (int j = 0; j < array.Length; j++)
                                {
                                    // "!?=" holds when the attribute value does not contain the
                                    // given text, compared case-sensitively.
                                    if (array[j].Contains("!?="))
                                    {
                                        string[] array3 = array[j].Split(new char[]
                                        {
                                            '='
                                        });
                                        if (array3.Length == 2)
                                        {
                                            array3[0] = array3[0].Replace("!", "");
                                            array3[0] = array3[0].Replace("?", "");
                                            if (array3[1].Trim() != "")
                                            {
                                                // A missing attribute makes the indexer return null
                                                // and the Value access throw. The exception is
                                                // swallowed, so that condition counts neither as
                                                // held nor as failed.
                                                try
                                                {
                                                    if (!xmlNode2.Attributes[array3[0].Trim()].Value.Contains(array3[1].Trim()))
                                                    {
                                                        flag2 = true;
                                                    }
                                                    else
                                                    {
                                                        flag3 = true;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (array[j].Contains("!="))
                                    {
                                        string[] array4 = array[j].Split(new char[]
                                        {
                                            '='
                                        });
                                        if (array4.Length == 2)
                                        {
                                            array4[0] = array4[0].Replace("!", "");
                                            if (array4[1].Trim() != "")
                                            {
                                                try
                                                {
                                                    // "!=" holds when the value differs from the given
                                                    // text exactly.
                                                    if (xmlNode2.Attributes[array4[0].Trim()].Value != array4[1].Trim())
                                                    {
                                                        flag2 = true;
                                                    }
                                                    else
                                                    {
                                                        flag3 = true;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (array[j].Contains("?="))
                                    {
                                        string[] array5 = array[j].Split(new char[]
                                        {
                                            '='
                                        });
                                        if (array5.Length == 2)
                                        {
                                            array5[0] = array5[0].Replace("?", "");
                                            if (array5[1].Trim() != "")
                                            {
                                                try
                                                {
                                                    // "?=" holds when the attribute value contains the
                                                    // text, compared case-sensitively.
                                                    if (xmlNode2.Attributes[array5[0].Trim()].Value.Contains(array5[1].Trim()))
                                                    {
                                                        flag2 = true;
                                                    }
                                                    else
                                                    {
                                                        flag3 = true;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (array[j].Contains("%="))
                                    {
                                        string[] array6 = array[j].Split(new char[]
                                        {
                                            '='
                                        });
                                        if (array6.Length == 2)
                                        {
                                            array6[0] = array6[0].Replace("%", "");
                                            if (array6[1].Trim() != "")
                                            {
                                                try
                                                {
                                                    // "%=" lowercases both sides and holds when either
                                                    // contains the other, so both a fragment of the
                                                    // stored value and a longer text that includes it
                                                    // qualify. Here flag3 is set when neither contains
                                                    // the other, and flag2 otherwise.
                                                    if (!xmlNode2.Attributes[array6[0].Trim()].Value.ToLower().Contains(array6[1].Trim().ToLower()) && !array6[1].Trim().ToLower().Contains(xmlNode2.Attributes[array6[0].Trim()].Value.ToLower()))
                                                    {
                                                        flag3 = true;
                                                    }
                                                    else
                                                    {
                                                        flag2 = true;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (array[j].Contains("="))
                                    {
                                        string[] array7 = array[j].Split(new char[]
                                        {
                                            '='
                                        });
                                        if (array7.Length == 2 && array7[1].Trim() != "")
                                        {
                                            try
                                            {
                                                // A plain "=" is an exact, case-sensitive comparison
                                                // against the trimmed value.
                                                if (xmlNode2.Attributes[array7[0].Trim()].Value == array7[1].Trim())
                                                {
                                                    flag2 = true;
                                                }
                                                else
                                                {
                                                    flag3 = true;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                                // Returns only when at least one condition held and none failed.
                                // If the element lacks the return attribute, the exception is
                                // swallowed and the search moves on to the next element.
                                if (flag2 == flag && !flag3)
                                {
                                    try
                                    {
                                        return xmlNode2.Attributes[text2].Value;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when the named section exists or not but no element under it qualifies.
                return "";
            }
            return "";
        }
    }
}
