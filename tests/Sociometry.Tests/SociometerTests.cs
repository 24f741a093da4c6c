/*
 * Checks the sociometer pipeline as a whole and stage by stage: reading parameter sections,
 * counting key frequencies, Bayesian updating and ranking of types. Helpers write text to
 * temporary files and build keys from per-polarity triangles. Most cases call the steps in the
 * same order as the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Sociometry.Tests
{
    public class SociometerTests
    {
        static string WriteText(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text, Encoding.GetEncoding(1251));
            return path;
        }

        static Key NewKey(string name, double a1, double b1, double c1, double a2, double b2, double c2, double f = 0)
        {
            // Arguments come grouped by polarity while Key takes one array per parameter, so index
            // 0 collects the first polarity's a, b, c and index 1 the second's.
            return new Key(name, new[] { a1, a2 }, new[] { b1, b2 }, new[] { c1, c2 }) { Frequency = f };
        }

        [Fact]
        public void AnalysesTextWithShippedParameters()
        {
            Sociometer sociometer = new Sociometer();
            sociometer.ReadParameters(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Parameters.txt"));
            sociometer.CalcFrequency(WriteText("Мы вдруг решили, что может поэтому мы пойдём гулять.\r\nВдруг мы может увидим море, поэтому мы рады."));
            sociometer.CalcBayes();
            sociometer.CalcTIM();
            double[] probabilities = sociometer.GetSortedTypes().Values.ToArray();

            Assert.All(sociometer.Dihotomies, d => Assert.NotEmpty(d.Keys));
            // For this text the first four dihotomies must lean to their first polarity, and the
            // failure message names the one that fails.
            for (int i = 0; i < 4; i++)
            {
                Assert.True(sociometer.Dihotomies[i].Bayes > 0.5, sociometer.Dihotomies[i].FirstPolarityName);
            }
            // Expects sixteen types whose probabilities sum to 1 within nine decimals and arrive
            // in descending order.
            Assert.Equal(16, probabilities.Length);
            Assert.Equal(1.0, probabilities.Sum(), 9);
            Assert.Equal(probabilities.OrderByDescending(p => p), probabilities);
        }

        [Fact]
        public void ReadParametersEndsSectionAtBlankLineOrHeader()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[]
            {
                "[Экстраверсия|Интроверсия]", "мы;0;50;1000;0;10;1000", "я;0;10;1000;0;50;1000",
                "[Интуиция|Сенсорика]", "может;0;50;1000;0;10;1000", "", "вдруг;0;50;1000;0;10;1000"
            });
            Sociometer sociometer = new Sociometer();
            sociometer.ReadParameters(path);

            // The second section stops at the blank line, so the key after it joins no section and
            // the third dihotomy stays empty.
            Assert.Equal(new[] { "мы", "я" }, sociometer.Dihotomies[0].Keys.Select(k => k.Name));
            Assert.Equal(new[] { "может" }, sociometer.Dihotomies[1].Keys.Select(k => k.Name));
            Assert.Empty(sociometer.Dihotomies[2].Keys);
        }

        [Fact]
        public void CalcFrequencyCountsPerTenThousandSymbolsIgnoringCase()
        {
            Sociometer sociometer = new Sociometer();
            sociometer.Dihotomies[0].Keys.Add(NewKey("мы", 0, 1, 2, 0, 1, 2));
            sociometer.Dihotomies[0].Keys.Add(NewKey("symbol", 0, 1, 2, 0, 1, 2));
            sociometer.CalcFrequency(WriteText("Мы МЫ мы и я"));

            // The text has 12 characters and three case-insensitive matches of the first key, so 3
            // / 12 * 10000 = 2500; the key named symbol is expected to receive 12, the length
            // itself.
            Assert.Equal(2500, sociometer.Dihotomies[0].Keys[0].Frequency);
            Assert.Equal(12, sociometer.Dihotomies[0].Keys[1].Frequency);
        }

        [Fact]
        public void CalcBayesProbabilityUsesTriangularLikelihoods()
        {
            Dihotomy dihotomy = new Dihotomy("Логика", "Этика");
            dihotomy.CalcBayesProbability();
            Assert.Equal(0.5, dihotomy.Bayes);

            //Вне обоих диапазонов ключ ничего не говорит
            dihotomy.Keys.Add(NewKey("w", 0, 10, 20, 100, 150, 200, 50));
            dihotomy.CalcBayesProbability();
            Assert.Equal(0.5, dihotomy.Bayes);

            //Только в диапазоне второй полярности
            dihotomy.Keys.Add(NewKey("v", 0, 10, 20, 100, 150, 200, 120));
            dihotomy.CalcBayesProbability();
            // At 120 the first likelihood is 0 while the second is positive, so first drops to 0
            // and stays there.
            Assert.Equal(0.0, dihotomy.Bayes);

            //Пик первой: 2/20 против подъёма второй: 2*10/(40*20); спад: 2*10/(40*20) против 2*10/(40*30)
            dihotomy.Keys[1] = NewKey("v", 0, 10, 20, 0, 20, 40, 10);
            dihotomy.Keys.Add(NewKey("u", 0, 20, 40, 0, 10, 40, 30));
            dihotomy.CalcBayesProbability();
            // The per-key values multiply to 0.0025 against 0.025/60, and w is still skipped;
            // scaling both by 8 gives the asserted 0.02 against 0.2/60.
            Assert.Equal(0.02 / (0.02 + 0.2 / 60), dihotomy.Bayes, 9);
        }

        [Fact]
        public void CalcTIMPutsDonQuixoteFirstForAllFirstPolarities()
        {
            Sociometer sociometer = new Sociometer();
            for (int i = 0; i < sociometer.Dihotomies.Count; i++)
            {
                // At f=5 each key scores 2*5/(10*5) = 0.2 for the first polarity and 0 for the
                // second, so every Bayes becomes 1 and the test expects one type to hold
                // probability 1.0.
                sociometer.Dihotomies[i].Keys.Add(NewKey("w", 0, 5, 10, 20, 25, 30, 5));
            }
            sociometer.CalcBayes();
            sociometer.CalcTIM();
            var first = sociometer.GetSortedTypes().First();

            Assert.Equal("Дон Кихот", first.Key);
            Assert.Equal(1.0, first.Value);
        }
    }
}
