using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Sociometry
{
    class Tools
    {
        public static int CountSymbols(string filename)
        {
            // Code page 1251 is applied, so the input is read as a single-byte Cyrillic text.
            string text = File.ReadAllText(filename, Encoding.GetEncoding(1251));

            //Удаляет табуляцию, переход к новой строке, а также все непечатаемые символы из строки
            text = Regex.Replace(text, @"\p{C}+", string.Empty);

            return text.Length;
        }

        public static string[] WordsFromText(string fileName)
        {
            string text = File.ReadAllText(fileName, Encoding.GetEncoding(1251));

            //Заменяет пробелом табуляцию, переход к новой строке, а также все непечатаемые символы в строке
            text = Regex.Replace(text.ToLower(), @"\p{C}+", " ");

            //разбиваем слова на границах небуквенных символов и унарных связных знаков (такие как «'», «-» и «·»)
            string[] words = Regex.Matches(text, @"\w+").Cast<Match>().Select(x => x.Value).ToArray();

            return words;
        }

        public static int CountWordQuantity(string word, string[] words)
        {
            int quantity = 0;

            for (int i = 0; i < words.Length; i++)
            {
                if (words[i] == word.ToLower())
                {
                    quantity++;
                }
            }

            return quantity;
        }
    }
}
