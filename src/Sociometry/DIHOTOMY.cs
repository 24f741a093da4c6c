/*
 * Turns observed keyword frequencies into the probability of the first of two polarities. Each Key
 * scores its Frequency against one triangular density per polarity. CalcBayesProbability then
 * folds those scores in key by key, so every Frequency must be set before it runs.
 */
using System.Collections.Generic;

namespace Sociometry
{
    class Dihotomy
    {
        public string FirstPolarityName { get; }
        public string SecondPolarityName { get; }
        public List<Key> Keys { get; }

        /// <summary>
        /// Вероятность первой полярности
        /// </summary>
        public double Bayes { get; private set; }

        public Dihotomy(string firstPolarityName, string secondPolarityName)
        {
            FirstPolarityName = firstPolarityName;
            SecondPolarityName = secondPolarityName;
            Keys = new List<Key>();
            // Bayes starts at the prior 0.5, and the calculation leaves it at 0.5 when there are
            // no keys.
            Bayes = 0.5;
        }

        public void CalcBayesProbability()
        {
            //Равные априорные вероятности полярностей
            double first = 0.5, second = 0.5;
            double a, b;
            // Multiplying by each key's likelihoods and renormalising gives the same result as
            // normalising the product over all keys; likelihoods 0.1 and 0.025 take 0.5/0.5 to
            // 0.8/0.2.
            for (int i = 0; i < Keys.Count; i++)
            {
                a = first * Keys[i].Likelihood(0);
                b = second * Keys[i].Likelihood(1);

                //Ключ, невозможный при обеих полярностях, ничего не говорит
                if (a + b == 0)
                {
                    continue;
                }
                first = a / (a + b);
                second = b / (a + b);
            }
            Bayes = first;
        }
    }

    class Key
    {
        public string Name { get; }
        public double Frequency { get; set; }

        //Треугольное распределение частоты: [0] - первая полярность, [1] - вторая
        double[] dA, dB, dC;

        public Key(string name, double[] dA, double[] dB, double[] dC)
        {
            Name = name;
            // The arrays are kept by reference, so later changes by the caller reach the key.
            this.dA = dA;
            this.dB = dB;
            this.dC = dC;
        }

        /// <summary>
        /// Плотность треугольного распределения в точке Frequency для полярности k
        /// </summary>
        public double Likelihood(int k)
        {
            double a = dA[k], b = dB[k], c = dC[k], f = Frequency;

            // Needs a < c and a <= b <= c; for a=0, b=10, c=20 the density peaks at 2/20 = 0.1
            // when f=10, and f=5 gives 2*5/(20*10) = 0.05.
            if (f < a || f > c)
            {
                return 0;
            }
            if (f < b)
            {
                return 2 * (f - a) / ((c - a) * (b - a));
            }
            if (f == b)
            {
                return 2 / (c - a);
            }
            return 2 * (c - f) / ((c - a) * (c - b));
        }
    }
}
