// Stand-in for SQL Server: a small TDS listener serving the one stored procedure the library calls.
// This file holds that procedure, computed over a CSV of counter samples, and the console entry point.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace SqlServer
{
    /// <summary>
    /// sp_GetTimeTravelChartDataForPerfMon2 @StartTime, @EndTime, @LeftCounterID1..5, @RightCounterID1..5,
    /// @TimeInterval, @ServerID: one row per bucket of @TimeInterval minutes in [StartTime, EndTime) that
    /// holds a sample of the server, with the rounded average of each asked counter's samples in it.
    /// </summary>
    public sealed class TimeTravelProcedure
    {
        public const string Name = "sp_GetTimeTravelChartDataForPerfMon2";
        private const int Counters = 5;

        public static readonly KeyValuePair<string, Type>[] Columns = MakeColumns();

        private readonly List<Sample> _samples = new List<Sample>();

        /// <summary>Reads the CSV: header ServerID,CounterID,SampleTime,Value; values in the invariant culture.</summary>
        public TimeTravelProcedure(string samplesPath)
        {
            string[] lines = File.ReadAllLines(samplesPath);
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                    continue;
                string[] f = lines[i].Split(',');
                if (f.Length != 4)
                    throw new FormatException(string.Format("{0}({1}): expected 4 fields.", samplesPath, i + 1));
                _samples.Add(new Sample
                {
                    ServerId = int.Parse(f[0], CultureInfo.InvariantCulture),
                    CounterId = int.Parse(f[1], CultureInfo.InvariantCulture),
                    Time = DateTime.Parse(f[2], CultureInfo.InvariantCulture),
                    Value = double.Parse(f[3], CultureInfo.InvariantCulture)
                });
            }
        }

        private static KeyValuePair<string, Type>[] MakeColumns()
        {
            List<KeyValuePair<string, Type>> columns = new List<KeyValuePair<string, Type>>();
            columns.Add(new KeyValuePair<string, Type>("Label", typeof(string)));
            for (int i = 1; i <= Counters; i++)
            {
                columns.Add(new KeyValuePair<string, Type>("LeftValue" + i, typeof(int)));
                columns.Add(new KeyValuePair<string, Type>("RightValue" + i, typeof(int)));
            }
            columns.Add(new KeyValuePair<string, Type>("StartTime", typeof(string)));
            return columns.ToArray();
        }

        /// <summary>Runs the procedure on its positional arguments; rows hold string, int or null.</summary>
        public List<object[]> Run(IList<object> args)
        {
            if (args.Count != 2 * Counters + 4)
                throw new SqlError(8144, string.Format("Procedure or function {0} expects {1} arguments, {2} given.",
                    Name, 2 * Counters + 4, args.Count));
            DateTime start = ToDate(args[0], "@StartTime"), end = ToDate(args[1], "@EndTime");
            int?[] left = new int?[Counters], right = new int?[Counters];
            for (int i = 0; i < Counters; i++)
            {
                left[i] = ToInt(args[2 + i]);
                right[i] = ToInt(args[2 + Counters + i]);
            }
            int? interval = ToInt(args[2 + 2 * Counters]), server = ToInt(args[3 + 2 * Counters]);
            if (interval == null || interval < 1)
                throw new SqlError(50000, "@TimeInterval must be 1 minute or more.");

            // Bucket index -> counter id -> (sum, count) of its samples.
            SortedDictionary<long, Dictionary<int, double[]>> buckets = new SortedDictionary<long, Dictionary<int, double[]>>();
            foreach (Sample s in _samples)
            {
                if (s.ServerId != server || s.Time < start || s.Time >= end)
                    continue;
                long bucket = (long)Math.Floor((s.Time - start).TotalMinutes / interval.Value);
                Dictionary<int, double[]> sums;
                if (!buckets.TryGetValue(bucket, out sums))
                    buckets[bucket] = sums = new Dictionary<int, double[]>();
                double[] sum;
                if (!sums.TryGetValue(s.CounterId, out sum))
                    sums[s.CounterId] = sum = new double[2];
                sum[0] += s.Value;
                sum[1]++;
            }

            List<object[]> rows = new List<object[]>();
            foreach (KeyValuePair<long, Dictionary<int, double[]>> bucket in buckets)
            {
                DateTime time = start.AddMinutes(bucket.Key * interval.Value);
                object[] row = new object[Columns.Length];
                row[0] = time.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                for (int i = 0; i < Counters; i++)
                {
                    row[1 + 2 * i] = Average(bucket.Value, left[i]);
                    row[2 + 2 * i] = Average(bucket.Value, right[i]);
                }
                row[row.Length - 1] = time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                rows.Add(row);
            }
            return rows;
        }

        private static object Average(Dictionary<int, double[]> sums, int? counter)
        {
            double[] sum;
            if (counter == null || counter == -1 || !sums.TryGetValue(counter.Value, out sum))
                return null;
            return (int)Math.Round(sum[0] / sum[1], MidpointRounding.AwayFromZero);
        }

        private static DateTime ToDate(object value, string name)
        {
            if (value is DateTime)
                return (DateTime)value;
            DateTime date;
            if (value is string && DateTime.TryParse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            throw new SqlError(8114, "Error converting " + (value ?? "NULL") + " to datetime for " + name + ".");
        }

        private static int? ToInt(object value)
        {
            if (value == null)
                return null;
            if (value is int)
                return (int)value;
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                return (int)(long)value;
            int number;
            if (value is string && int.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return number;
            // A long outside the int range ends here with 8114, where SQL Server raises arithmetic
            // overflow 8115.
            throw new SqlError(8114, "Error converting " + value + " to int.");
        }

        private sealed class Sample
        {
            public int ServerId { get; set; }
            public int CounterId { get; set; }
            public DateTime Time { get; set; }
            public double Value { get; set; }
        }
    }

    internal static class Program
    {
        /// <summary>SqlServer.exe PORT SAMPLES.csv: serves until killed.</summary>
        private static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SqlServer.exe PORT SAMPLES.csv");
                return 2;
            }
            TdsListener listener = new TdsListener(args[1]);
            listener.Start(port);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0} with samples from {1}", listener.Port, args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
