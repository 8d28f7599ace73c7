/*
 * Runs the .shr writer and reader end to end through temporary files. Helpers build rows whose 24
 * positions share one value, save them against a default pose, then read the text lines back and
 * split each line into integer fields. The tests check this field layout: field 0 is 253, field 1
 * is 1, field 2 the number and field 3 the loop code. Fields 4 to 6 are sign bytes, 7 to 30 the
 * positions, 31 and 32 speed and delay, and 33 and 34 the music pair.
 */
using System.IO;
using System.Linq;
using WPFRobotX;
using Xunit;

namespace WPFRobotX.Tests
{
    // The save-.shr and open-.shr jobs, called as the main window calls them
    // (FlowChartContent.MenuAndMiniMap.cs and FlowChartContent.ToolbarConnectSaveDownload.cs save;
    // FlowChartContent.OpenFile.cs opens).
    public class ShrFileIOTests
    {
        /// <summary>
        /// Exact text of the line that closes each number; unlike row lines it has no leading
        /// space, which is why the loader skips it.
        /// </summary>
        const string Closing = "253  253  254  ";

        /// <summary>
        /// All 24 positions get the same fill value; tests change single entries afterwards.
        /// </summary>
        static FlowChartContent.PosData Row(int number, int fill = 100, int speed = 10, int delay = 20)
        {
            return new FlowChartContent.PosData
            {
                number = number,
                Pos = Enumerable.Repeat(fill, 24).ToArray(),
                Speed = speed,
                Delay = delay,
            };
        }

        static double[] Pose(double value) => Enumerable.Repeat(value, 24).ToArray();

        static string[] Save(FlowChartContent.PosData[] rows, double[] defaultPose)
        {
            // Each call uses its own temp file and deletes it once the lines are read.
            string path = Path.GetTempFileName();
            shrFileIO.SHRFileSaver(rows, path, defaultPose);
            string[] lines = File.ReadAllLines(path);
            File.Delete(path);
            return lines;
        }

        static FlowChartContent.PosData[] RoundTrip(FlowChartContent.PosData[] rows)
        {
            string path = Path.GetTempFileName();
            // Saving against a zero pose means the loaded positions come back equal to the values
            // written, so callers compare them unchanged.
            shrFileIO.SHRFileSaver(rows, path, Pose(0));
            FlowChartContent.PosData[] loaded = shrFileIO.SHRFileLoader(path);
            File.Delete(path);
            return loaded;
        }

        static int[] Fields(string line) =>
            line.Split(' ').Where(s => s != "").Select(int.Parse).ToArray();

        [Fact]
        public void SaveThenOpenGivesBackTheRowsAsOffsets()
        {
            var rows = new[] { Row(0, 110, 30, 40), Row(0, 90, 31, 41) };
            rows[1].Pos[5] = 50;

            var loaded = RoundTrip(rows);

            Assert.Equal(2, loaded.Length);
            Assert.All(loaded, r => Assert.Equal(0, r.number));
            Assert.Equal(110, loaded[0].Pos[0]);
            Assert.Equal(new[] { 30, 40 }, new[] { loaded[0].Speed, loaded[0].Delay });
            Assert.Equal(50, loaded[1].Pos[5]);
            Assert.Equal(new[] { 31, 41 }, new[] { loaded[1].Speed, loaded[1].Delay });
        }

        [Fact]
        public void NumbersWithTwoRowsGetRowLinesEveryNumberGetsAClosingLine()
        {
            // Number 1 has a single row, while numbers 0 and 2 have two each.
            var rows = new[] { Row(0, 1500), Row(0, 1500), Row(1, 1500), Row(2, 1500), Row(2, 1500) };

            // Each position is written as 1500 minus the pose truncated to 1480, which gives 20.
            string[] lines = Save(rows, Pose(1480.7));

            // numbers 0 and 2 keep their two rows, single-row number 1 gets only its closing line,
            // and numbers up to 24 are closed too
            Assert.Equal(4 + 25, lines.Length);
            Assert.Equal(25, lines.Count(l => l == Closing));
            // lines[0] and lines[1] are number 0's rows, lines[2] closes number 0, lines[3] closes
            // number 1, and lines[4] and lines[5] are number 2's rows.
            Assert.All(new[] { 0, 1, 4, 5 }, i => Assert.StartsWith(" 253  1  ", lines[i]));
            Assert.Equal(new[] { Closing, Closing }, new[] { lines[2], lines[3] });
            int[] first = Fields(lines[0]);
            Assert.Equal(new[] { 253, 1, 0, 0, 0, 0, 0 }, first.Take(7));
            Assert.All(first.Skip(7).Take(24), v => Assert.Equal(20, v)); // 1500 - (int)1480.7
            Assert.Equal(2, Fields(lines[4])[2]);
        }

        [Fact]
        public void HighestNumberAbove24SetsTheClosingLineCount()
        {
            // Numbers 0 to 29 produce 30 closing lines first, so the two rows sit at indexes 30
            // and 31 and are followed by one more closing line.
            string[] lines = Save(new[] { Row(30), Row(30) }, Pose(0));

            Assert.Equal(31, lines.Count(l => l == Closing));
            Assert.Equal(30, Fields(lines[30])[2]);
        }

        [Fact]
        public void NegativeOffsetsArePackedIntoThreeSignBytes()
        {
            var rows = new[] { Row(0, 0), Row(0, 0) };
            rows[0].Pos[0] = -5;
            rows[0].Pos[3] = -2;
            rows[1].Pos[8] = -1;
            rows[1].Pos[16] = -7;

            string[] lines = Save(rows.Select(Copy).ToArray(), Pose(0));
            int[] a = Fields(lines[0]), b = Fields(lines[1]);

            // Each sign byte covers eight positions, starting at its top bit: Pos[0] sets 128 and
            // Pos[3] sets 16, giving 144; Pos[8] and Pos[16] set the top bit of the second and
            // third bytes.
            Assert.Equal(new[] { 144, 0, 0 }, a.Skip(4).Take(3));
            // Position fields hold magnitudes, with Pos[i] at field 7 + i.
            Assert.Equal(new[] { 5, 2 }, new[] { a[7], a[10] });
            Assert.Equal(new[] { 0, 128, 128 }, b.Skip(4).Take(3));
            Assert.Equal(new[] { 1, 7 }, new[] { b[15], b[23] });

            var loaded = RoundTrip(rows);
            Assert.Equal(new[] { -5, -2 }, new[] { loaded[0].Pos[0], loaded[0].Pos[3] });
            Assert.Equal(new[] { -1, -7 }, new[] { loaded[1].Pos[8], loaded[1].Pos[16] });
        }

        /// <summary>
        /// Replaces the row's Pos with a clone before the row goes to Save, then returns the row.
        /// </summary>
        static FlowChartContent.PosData Copy(FlowChartContent.PosData r)
        {
            r.Pos = (int[])r.Pos.Clone();
            return r;
        }

        [Fact]
        public void LoopsAreCodedAndReadBack()
        {
            var rows = new[] { Row(0), Row(0), Row(0), Row(0), Row(0) };
            rows[1].Is_Loop_Start = true;
            rows[1].Loop_Time = 3;
            rows[3].Is_Loop_End = true;

            string[] lines = Save(rows.Select(Copy).ToArray(), Pose(0));
            // Field 3 is 131 from the loop start up to the row before the end; the end row carries
            // the loop count 3, and rows outside the loop hold 0.
            Assert.Equal(new[] { 0, 131, 131, 3, 0 }, lines.Take(5).Select(l => Fields(l)[3]));

            var loaded = RoundTrip(rows);
            Assert.Equal(new[] { false, true, false, false, false }, loaded.Select(r => r.Is_Loop_Start));
            Assert.Equal(new[] { false, false, false, true, false }, loaded.Select(r => r.Is_Loop_End));
            // On load, the count is given back to every row from the start to the end.
            Assert.Equal(new[] { 3, 3, 3 }, loaded.Skip(1).Take(3).Select(r => r.Loop_Time));
        }

        [Fact]
        public void MusicStatesAreCodedAndReadBack()
        {
            var rows = new[] { Row(0), Row(0), Row(0) };
            rows[0].Music_State = 2;
            rows[0].Music_Number = 300;
            rows[1].Music_State = 3;
            rows[2].Music_State = 4;

            string[] lines = Save(rows.Select(Copy).ToArray(), Pose(0));
            // Music state 2 writes the number as two bytes, 300 = 1 × 256 + 44; states 3 and 4
            // write the fixed pairs 252 and 251.
            Assert.Equal(new[] { 1, 44 }, Fields(lines[0]).Skip(33));
            Assert.Equal(new[] { 252, 252 }, Fields(lines[1]).Skip(33));
            Assert.Equal(new[] { 251, 251 }, Fields(lines[2]).Skip(33));

            var loaded = RoundTrip(rows);
            Assert.Equal(new[] { 2, 3, 4 }, loaded.Select(r => r.Music_State));
            Assert.Equal(300, loaded[0].Music_Number);
        }

        [Fact]
        public void OpenReadsOnlyLinesThatBeginWithASpace()
        {
            string path = Path.GetTempFileName();
            // This row has only 33 fields, with no music pair, and it still loads.
            string row = " 253  1  7  0  0  0  0  " + string.Join("  ", Enumerable.Repeat("9", 24)) + "  5  6  ";
            // The empty line, the copy without a leading space and the closing line are all
            // skipped, which leaves one row.
            File.WriteAllLines(path, new[] { "", row.TrimStart(), row, Closing });

            var loaded = shrFileIO.SHRFileLoader(path);
            File.Delete(path);

            var only = Assert.Single(loaded);
            Assert.Equal(7, only.number);
            Assert.Equal(9, only.Pos[23]);
            Assert.Equal(new[] { 5, 6 }, new[] { only.Speed, only.Delay });
        }
    }
}
