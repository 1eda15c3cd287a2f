using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight;
using mobileControl.Helper;

namespace mobileControl.Model
{
    /// <summary>
    /// A competition's round as its file gives it: one line per judge, "PIN|device id|data", the
    /// data being the judge's eJudge data.
    /// </summary>
    public class Competition : ObservableObject
    {
        private int marksFrom;
        private int marksTo;
        private bool marksStrict;

        public int Id { get; set; }

        /// <summary>
        /// 1 for a preliminary round, 2 for a final.
        /// </summary>
        public int Type { get; set; }

        public string Title { get; set; }

        public string AgeGroup { get; set; }

        public string RoundName { get; set; }

        public int MarksFrom
        {
            get { return marksFrom; }
            set { Set(ref marksFrom, value); }
        }

        public int MarksTo
        {
            get { return marksTo; }
            set { Set(ref marksTo, value); }
        }

        public bool MarksStrict
        {
            get { return marksStrict; }
            set { Set(ref marksStrict, value); }
        }

        public ObservableCollection<Dance> Dances { get; } = new ObservableCollection<Dance>();

        /// <summary>
        /// The heats of each dance, in dance order, as the devices get them: the number of heats,
        /// then each heat's numbers quoted.
        /// </summary>
        public List<string> HeatStrings { get; } = new List<string>();

        public ObservableCollection<Couple> Couples { get; } = new ObservableCollection<Couple>();

        public ObservableCollection<Judge> Judges { get; } = new ObservableCollection<Judge>();

        public ObservableCollection<Device> SelectedDevices { get; } = new ObservableCollection<Device>();

        /// <summary>
        /// Reads the file "id.txt". The round's settings, dances and heats come from the first
        /// judge's data, the couples from the first dance's heats.
        /// </summary>
        public static Competition Load(string fileName)
        {
            var competition = new Competition { Id = int.Parse(Path.GetFileNameWithoutExtension(fileName)) };
            foreach (var line in File.ReadAllLines(fileName).Where(l => l.Trim().Length > 0))
            {
                var fields = line.Split(new[] { '|' }, 3);
                var data = TpsHelper.TPSSplitter(fields[2]);
                if (competition.Judges.Count == 0)
                {
                    competition.Type = int.Parse(data[0]);
                    competition.Title = data[3];
                    competition.AgeGroup = data[4];
                    competition.RoundName = data[5];
                    competition.MarksFrom = int.Parse(data[6]);
                    competition.MarksTo = int.Parse(data[7]);
                    competition.MarksStrict = data[8] == "1";

                    // Each dance is its short name, its name twice, the number of heats and the heats.
                    var index = 15;
                    for (var sortOrder = 1; sortOrder <= int.Parse(data[14]); sortOrder++)
                    {
                        competition.Dances.Add(new Dance { ShortName = data[index], Name = data[index + 1], SortOrder = sortOrder });
                        var heats = data.Skip(index + 4).Take(int.Parse(data[index + 3])).ToList();
                        competition.HeatStrings.Add(data[index + 3] + string.Concat(heats.Select(h => ";\"" + h + "\"")));
                        if (sortOrder == 1)
                        {
                            foreach (var number in heats.SelectMany(h => h.Split(';')).Where(n => n.Length > 0))
                            {
                                competition.Couples.Add(new Couple(competition.Type == 1 ? null : competition.Dances) { Number = int.Parse(number) });
                            }
                        }

                        index += 4 + heats.Count;
                    }
                }

                competition.Judges.Add(new Judge
                {
                    Pin = fields[0],
                    DeviceId = fields[1],
                    Language = data[1],
                    Flags = data[2],
                    Sign = data[9],
                    Firstname = data[10],
                    Lastname = data[11],
                    Club = data[12]
                });
            }

            return competition;
        }
    }
}
