/*
 * Breaks a name into up to three parts. The first part is cut near maxLength1, and its remainder
 * is cut again near maxLength2, so whatever still does not fit ends up in the third part. Each cut
 * falls on whitespace, found by scanning back from the length limit.
 */
using System;

namespace Optima.Common.Logic.Helpers
{ 
    public static class NameSplitter
    {
        public static void Split(string name, int maxLength1, int maxLength2, out string name1, out string name2, out string name3)
        {
            name1 = name;

            Split(ref name1, out name2, maxLength1);
            Split(ref name2, out name3, maxLength2);
        }

        private static void Split(ref string text, out string rest, int maxLength)
        {
            rest = String.Empty;

            if(text.Length > maxLength)
            {
                int lenght = -1;

                for (int i = maxLength - 1; i >= 0; i--)
                {
                    if (Char.IsWhiteSpace(text[i]))
                    {
                        lenght = i;

                        for (int j = i - 1; j >= 3; j--)
                        {
                            if (Char.IsLetter(text[j]))
                            {
                                // A one-letter word after a longer word would end the part, so the
                                // break moves before it unless the next word is also one
                                // character. For example, with maxLength 15, "Jan Kowalski i Syn"
                                // first breaks at index 14; the break then moves to index 12,
                                // giving "Jan Kowalski" and "i Syn".
                                if (Char.IsWhiteSpace(text[j - 1]) && !Char.IsWhiteSpace(text[j - 2]) && !Char.IsWhiteSpace(text[j - 3]))
                                {
                                    for (int k = i + 1; k < text.Length - 1; k++)
                                    {
                                        if (!Char.IsWhiteSpace(text[k]))
                                        {
                                            if (Char.IsWhiteSpace(text[k + 1]))
                                                break;
                                            else
                                                lenght = j - 1;

                                            break;
                                        }
                                    }
                                }

                                break;
                            }
                            else if (!char.IsWhiteSpace(text[j]))
                                break;
                        }

                        break;
                    }
                }

                // If there is no whitespace within the first maxLength characters, or only at
                // index 0, text is left unsplit and may stay longer than maxLength.
                if (lenght > 0)
                {
                    rest = text.Remove(0, lenght + 1).TrimStart(new Char[] { });
                    text = text.Substring(0, lenght).TrimEnd(new char[] { });
                }
            }
        }
    }
}
