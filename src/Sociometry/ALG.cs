/*
 * Estimates, from a text, a probability for each socionic type. ReadParameters loads keys for each
 * dichotomy from a parameter file, and CalcFrequency gives each key a frequency measured on the
 * text. CalcBayes has each dichotomy compute its Bayes value. CalcTIM combines those values into
 * FeaturesProbability, and GetSortedTypes reads that array. SocionicType, timFormulas and
 * FeaturesProbability are aligned by index.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Sociometry
{
    class Sociometer
    {
        /// <summary>
        /// List position matters: dichotomy i owns bit 2^i in CalcTIM, and each pair of names forms
        /// the "[First|Second]" section header that ReadParameters looks for.
        /// </summary>
        public List<Dihotomy> Dihotomies { get; }
        public string[] SocionicType { get; }

        public double[] FeaturesProbability { get; }
        /// <summary>
        /// Holds one bitmask per type, matched by index with SocionicType. CalcTIM reads
        /// SocionicType.Length entries, so this array needs at least as many entries as
        /// SocionicTypes.Types.
        /// </summary>
        int [] timFormulas;
        public Sociometer()
        {
            Dihotomies = new List<Dihotomy>
            {
                new Dihotomy("Экстраверсия", "Интроверсия"),
                new Dihotomy("Интуиция", "Сенсорика"),
                new Dihotomy("Логика", "Этика"),
                new Dihotomy("Иррациональность", "Рациональность"),
                new Dihotomy("Беспечность", "Предусмотрительность"),
                new Dihotomy("Уступчивость", "Упрямство"),
                new Dihotomy("Статика", "Динамика"),
                new Dihotomy("Демократия", "Аристократия"),
                new Dihotomy("Тактика", "Стратегия"),
                new Dihotomy("Конструктивизм", "Эмотивизм"),
                new Dihotomy("Позитивизм", "Негативизм"),
                new Dihotomy("Рассудительность", "Решительность"),
                new Dihotomy("Веселость", "Серьезность"),
                new Dihotomy("Процесс", "Результат"),
                new Dihotomy("Квестимность", "Декларативность")
            };
            SocionicType = new string[SocionicTypes.Types.Count];

            int i = 0;
            // Names are stored in the dictionary's enumeration order; that order fixes which
            // timFormulas entry each type gets.
            foreach (KeyValuePair<string, string> pair in SocionicTypes.Types)
            {
                SocionicType[i] = pair.Value;
                i++;
            }

            FeaturesProbability = new double[SocionicTypes.Types.Count];
            timFormulas = new int[]
            {
                0x7FFF, 0x38B8, 0x1F81, 0x58C6, 0x7213, 0x3554,
                0x126D, 0x552A, 0x64C9, 0x238E, 0x04B7, 0x43F0,
                0x6925, 0x2E62, 0x095B, 0x4E1C
            };
        }

        /// <summary>
        /// Each section is a line that exactly equals "[First|Second]", followed by lines
        /// "name;a1;b1;c1;a2;b2;c2". The section ends at a blank line or at any line containing
        /// "[". Fields 1 and 4 become dA, 2 and 5 become dB, and 3 and 6 become dC. Keys are
        /// appended, so reading twice duplicates them. A short line or a bad number throws.
        /// </summary>
        public void ReadParameters(string filename)
        {
            string[] data = File.ReadAllLines(filename);

            int count = Dihotomies.Count;

            //Ищем нужные строки в файле
            for (int i = 0; i < count; i++)
            {
                string a = Dihotomies[i].FirstPolarityName;
                string b = Dihotomies[i].SecondPolarityName;
                string header = "[" + a + "|" + b + "]";

                // Only the first exact match counts, so extra spaces around the header make the
                // section unfound.
                int pos = Array.IndexOf(data, header);

                // A missing header, or one on the last line, leaves that dichotomy without keys.
                if (pos > -1 && pos < data.Length - 1)
                {
                    //Начали разбирать данные
                    for (int j = pos + 1; j < data.Length; j++)
                    {
                        if (data[j].Contains("[") || data[j].Trim() == "")
                        {
                            break;
                        }

                        string line = data[j];
                        //Раскладываем строку на её составные части
                        string[] part = line.Split(';');
                        string name = part[0];

                        double[] dA =
                        {
                            double.Parse(part[1]),
                            double.Parse(part[4])
                        };
                        double[] dB =
                        {
                            double.Parse(part[2]),
                            double.Parse(part[5])
                        };
                        double[] dC =
                        {
                            double.Parse(part[3]),
                            double.Parse(part[6])
                        };
                        Dihotomies[i].Keys.Add(new Key(name, dA, dB, dC));
                    }
                }
            }
        }

        /// <summary>
        /// A key named "symbol" receives the raw symbol count. Every other key receives its word
        /// count per 10000 symbols, rounded to two decimals. Example: 3 hits in 1500 symbols give
        /// 3*10000/1500 = 20.00. A text with no symbols gives Infinity or NaN, not an exception.
        /// </summary>
        public void CalcFrequency(string filename)
        {
            int countSymbols = Tools.CountSymbols(filename);
            string[] words = Tools.WordsFromText(filename);

            // Фиксированное вещественное количество частоты слова
            string name;
            double fix, f;
            for (int i = 0; i < Dihotomies.Count; i++)
            {
                for (int j = 0; j < Dihotomies[i].Keys.Count; j++)
                {
                    name = Dihotomies[i].Keys[j].Name;
                    if (name == "symbol")
                    {
                        f = countSymbols;
                    }
                    else
                    {
                        fix = Tools.CountWordQuantity(name , words);
                        f = Math.Round(fix * 10000 / countSymbols, 2);
                    }
                    Dihotomies[i].Keys[j].Frequency = f;
                }
            }
        }

        public void CalcBayes()
        {
            for (int i = 0; i < Dihotomies.Count; i++)
            {
                Dihotomies[i].CalcBayesProbability();
            }
        }

        public void CalcTIM()
        {
            double[] dominantProbability = new double[Dihotomies.Count];
            double[] p = new double[SocionicType.Length];

            double near;
            int dihotomyFormula = 0;                    //Модель дихотомии
            int formula;
            double totalProbability;
            for (int i = 0; i < Dihotomies.Count; i++)
            {
                // The Bayes value is folded to the side at or above 0.5. For example, 0.3 becomes
                // a dominant probability of 0.7 with bit i clear, and 0.8 stays 0.8 with bit i
                // set.
                near = Dihotomies[i].Bayes;

                if (near < 0.5)
                {
                    near = 1.0 - near;
                }
                else
                {
                    dihotomyFormula ^= (int)(Math.Pow(2, i));
                }
                dominantProbability[i] = near;
            }

            totalProbability = 0;
            for (int i = 0; i < p.Length; i++)
            {
                // A clear bit j in formula means the type agrees with the dominant side of
                // dichotomy j. Example with two dichotomies at 0.8 and 0.3: dihotomyFormula is 1.
                // A type mask of 1 gives 0.8*0.7 = 0.56, and a mask of 0 gives 0.2*0.7 = 0.14.
                formula = dihotomyFormula ^ timFormulas[i];

                p[i] = 1;

                for (int j = 0; j < dominantProbability.Length; j++)
                {
                    int mask = formula & (int)Math.Pow(2, j);
                    if (mask == 0)
                    {
                        p[i] *= dominantProbability[j];
                    }
                    else
                    {
                        p[i] *= 1.0 - dominantProbability[j];
                    }
                }

                totalProbability += p[i];
            }

            for (int i = 0; i < p.Length; i++)
            {
                // Dividing by the sum makes the values add up to 1. If every product is zero, each
                // type gets 1/16 instead.
                FeaturesProbability[i] = totalProbability == 0 ? 1.0 / p.Length : p[i] / totalProbability;
            }
        }

        public Dictionary<string, double> GetSortedTypes()
        {
            Dictionary<string, double> result = new Dictionary<string, double>();

            // Works on clones, so SocionicType and FeaturesProbability keep their index alignment.
            string[] names = (string[])SocionicType.Clone();
            double a;
            string b;
            double[] probabilities = (double[])FeaturesProbability.Clone();

            // Сортировка по убыванию значений
            for (int i = 0; i < probabilities.Length; i++)
            {
                for (int j = i + 1; j < probabilities.Length; j++)
                {
                    if (probabilities[i] < probabilities[j])
                    {
                        a = probabilities[i];
                        probabilities[i] = probabilities[j];
                        probabilities[j] = a;

                        b = names[i];
                        names[i] = names[j];
                        names[j] = b;
                    }
                }
            }
            for (int i = 0; i < names.Length; i++)
            {
                // Add throws if a name repeats; the type names in SocionicTypes are all distinct.
                result.Add(names[i], probabilities[i]);
            }

            return result;
        }
    }
}
