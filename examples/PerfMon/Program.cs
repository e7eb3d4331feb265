/*
 * Starts a Windows Forms application whose single form takes the server connection string from the
 * first command-line argument. The form puts a strip with start and end date editors and a period
 * chooser above a PerfMonCountersUserControl. That control is given eight named counters and two
 * predefined counter groups. When the control raises RefreshData, the handler reads both dates and
 * queues RefreshControlData on a thread-pool thread with fixed interval and server values.
 * ErrorOccurred is answered by a message box posted back to the form's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolTip;
using TeltaTia;

namespace PerfMon
{
    /// <summary>
    /// Example host of the library: a start and an end time, a period and the performance counters chart.
    /// The first argument is the connection string of the server that serves the chart data.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on its UI thread for OLE features such
        /// as the clipboard and drag and drop.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args[0]));
        }
    }

    class MainForm : Form
    {
        /// <summary>
        /// Both constants are passed as they stand to every RefreshControlData call queued by the
        /// RefreshData handler.
        /// </summary>
        private const int ServerId = 1;
        private const int TimeInterval = 60;

        public MainForm(string connectionString)
        {
            Text = "PerfMon";
            ClientSize = new Size(900, 450);

            UltraDateTimeEditorEx txtStartTime = new UltraDateTimeEditorEx() { Width = 150 };
            UltraDateTimeEditorEx txtEndTime = new UltraDateTimeEditorEx() { Width = 150 };
            ComboBox cmbPeriods = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
            FlowLayoutPanel pnlTimes = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 32 };
            pnlTimes.Controls.AddRange(new Control[] { new Label() { Text = "Start", AutoSize = true }, txtStartTime,
                                                       new Label() { Text = "End", AutoSize = true }, txtEndTime,
                                                       new Label() { Text = "Period", AutoSize = true }, cmbPeriods });

            string[] names = { "% Processor Time", "Available MBytes", "Avg. Disk Queue Length", "Batch Requests/sec",
                               "User Connections", "Page Life Expectancy", "Lock Waits/sec", "Network KB/sec" };
            List<PerfMonCounterItem> counters = new List<PerfMonCounterItem>();
            // Ids are one-based: names[0], "% Processor Time", gets Id 1 and names[7], "Network
            // KB/sec", gets Id 8.
            for (int i = 0; i < names.Length; i++)
                counters.Add(new PerfMonCounterItem() { Id = i + 1, Name = names[i] });

            PerfMonCountersUserControl perfMon = new PerfMonCountersUserControl("SERVER1", counters, connectionString) { Dock = DockStyle.Fill };
            // The groups name counters by their Name text, so each entry must match a string in
            // names exactly.
            perfMon.PredefinedCounters = new Dictionary<string, string[]>()
            {
                { "Load", new string[] { "% Processor Time", "Batch Requests/sec", "User Connections" } },
                { "Memory", new string[] { "Available MBytes", "Page Life Expectancy" } },
            };
            perfMon.RefreshData += (sender, e) =>
            {
                // The dates are copied into locals here because DateTime is a struct, so the
                // queued work item uses these values and does not read the editors.
                DateTime start = txtStartTime.DateTime, end = txtEndTime.DateTime;
                ThreadPool.QueueUserWorkItem(state => perfMon.RefreshControlData(start, end, TimeInterval, ServerId));
            };
            // BeginInvoke posts the message box to the form's thread, whatever thread raises the
            // event.
            perfMon.ErrorOccurred += (sender, e) =>
                BeginInvoke(new Action(() => MessageBox.Show(this, ((Exception)e.ExceptionObject).Message, Text)));

            // Windows Forms docks the last-added control first, so pnlTimes takes the top strip
            // and perfMon fills what is left.
            Controls.Add(perfMon);
            Controls.Add(pnlTimes);
            new StartEndDateTimeHelper(txtStartTime, txtEndTime, cmbPeriods, new UltraToolTipManager(new System.ComponentModel.Container()));
        }
    }
}
