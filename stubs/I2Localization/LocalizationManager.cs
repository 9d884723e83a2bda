// Stand-in for I2 Localization: reads the game's terms from the text resource "I2Languages" (one "Term=Text" a line).
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> terms;

        public static string GetTranslation(string term)
        {
            if (terms == null)
            {
                terms = new Dictionary<string, string>();
                var asset = Resources.Load<TextAsset>("I2Languages");
                foreach (var line in asset == null ? new string[0] : asset.text.Split('\n'))
                {
                    var split = line.IndexOf('=');
                    if (split > 0)
                    {
                        terms[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r');
                    }
                }
            }
            return terms.TryGetValue(term, out var text) ? text : term;
        }
    }
}
