// Stand-in for the PreviewLabs PlayerPrefs plug-in (a third-party script no registry serves): values
// live in memory, are read once from PlayerPrefs.txt in Application.persistentDataPath, one
// key=value a line, and Flush writes them all back there.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> m_values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (m_values == null)
                {
                    m_values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string[] pair in File.ReadAllLines(FilePath).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2))
                        {
                            m_values[pair[0].Trim()] = pair[1].Trim();
                        }
                    }
                }
                return m_values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string value) && int.TryParse(value, out int result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return Values.TryGetValue(key, out string value) && bool.TryParse(value, out bool result) ? result : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Values[key] = value.ToString();
        }

        public static void Flush()
        {
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
