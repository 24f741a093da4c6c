/*
 * Shows a window whose button runs a chosen text file through a fresh Sociometer and lists the
 * resulting types with percentages.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Sociometry
{
    class MainForm : Form
    {
        ListBox listTypes;

        public MainForm()
        {
            Text = "Социометр";
            Width = 400;
            Height = 450;

            listTypes = new ListBox { Dock = DockStyle.Fill };
            Button buttonOpen = new Button { Text = "Открыть текст...", Dock = DockStyle.Top, Height = 30 };
            buttonOpen.Click += (sender, e) => OpenText();

            // The Fill list is added before the Top button because docking lays out later-added
            // controls first, which leaves the list the remaining space.
            Controls.Add(listTypes);
            Controls.Add(buttonOpen);
        }

        void OpenText()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Текстовые файлы (*.txt)|*.txt|Все файлы (*.*)|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // A new Sociometer for each file means no state from the previous text carries
                // over; parameters come from Parameters.txt beside the executable.
                Sociometer sociometer = new Sociometer();
                sociometer.ReadParameters(Path.Combine(Application.StartupPath, "Parameters.txt"));
                sociometer.CalcFrequency(dialog.FileName);
                sociometer.CalcBayes();
                sociometer.CalcTIM();

                listTypes.Items.Clear();
                foreach (KeyValuePair<string, double> pair in sociometer.GetSortedTypes())
                {
                    // A value of 0.12345 shows as 12.35 %, with the decimal separator of the
                    // current culture.
                    listTypes.Items.Add(pair.Key + " — " + (pair.Value * 100).ToString("F2") + " %");
                }
            }
        }
    }
}
