/*
 * Holds the fixed table of sixteen types, keyed by a four-letter code with the type name as the
 * value. Sociometer copies the values, in enumeration order, into its list of types.
 */
using System.Collections.Generic;

namespace Sociometry
{
    class SocionicTypes
    {
        /// <summary>
        /// Keys - мнемоническое обозначение
        /// Values - соционический тип
        /// </summary>
        public static Dictionary<string, string> Types { get; }

        static SocionicTypes()
        {
            // Sociometer pairs these entries by position with its bitmasks, so reordering the
            // entries changes the pairing.
            Types = new Dictionary<string, string>(16)
            {
                {"ENTP", "Дон Кихот"},
                {"ISFP", "Дюма"},
                {"ESFJ", "Гюго"},
                {"INTJ", "Робеспьер"},
                {"ENFJ", "Гамлет"},
                {"ISTJ", "Максим"},
                {"ESTP", "Жуков"},
                {"INFP", "Есенин"},
                {"ESFP", "Наполеон"},
                {"INTP", "Бальзак"},
                {"ENTJ", "Джек Лондон"},
                {"ISFJ", "Драйзер"},
                {"ESTJ", "Штирлиц"},
                {"INFJ", "Достоевский"},
                {"ENFP", "Гексли"},
                {"ISTP", "Габен"}
            };
        }
    }

}
