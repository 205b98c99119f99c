using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Elections_Software
{
    partial class Form1
    {
        /// <summary>
        /// Creates every control field declared in Form1.cs, named after its field, and lays out
        /// the pages. The ten ballot pages and the 21 candidate rows are alike, so loops build them
        /// by the number in their names.
        /// </summary>
        private void InitializeComponent()
        {
            // Creates a control, stores it in the field of the same name and sets its text
            T Make<T>(string name, string text = null) where T : Control, new()
            {
                var control = new T { Name = name, AutoSize = typeof(T) == typeof(Label) || typeof(T) == typeof(Button) || typeof(T) == typeof(CheckBox) };
                if (text != null)
                    control.Text = text;
                if (control is TextBox)
                    control.Width = 200;
                GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, control);
                return control;
            }
            // Creates a table that fills its page and scrolls when the window is too small for it
            TableLayoutPanel Table(string name, Control page, int columns)
            {
                var table = Make<TableLayoutPanel>(name);
                table.Dock = DockStyle.Fill;
                table.AutoScroll = true;
                table.ColumnCount = columns;
                page.Controls.Add(table);
                return table;
            }
            // Creates a split container with one control on the left and one on the right, which
            // keeps to the right edge when a fill control takes the rest of that side
            void Split(string name, Control parent, Control left, Control right, Control fill = null)
            {
                var split = Make<SplitContainer>(name);
                split.Size = new Size(560, 34);
                split.SplitterDistance = 150;
                split.Panel1.Controls.Add(left);
                split.Panel2.Controls.Add(right);
                if (fill != null)
                {
                    right.Dock = DockStyle.Right;
                    fill.Dock = DockStyle.Fill;
                    split.Panel2.Controls.Add(fill);
                    fill.BringToFront();
                }
                parent.Controls.Add(split);
            }
            // Creates a numeric field that goes from 1 to maximum
            NumericUpDown Number(string name, int maximum)
            {
                var number = Make<NumericUpDown>(name);
                number.Minimum = 1;
                number.Maximum = maximum;
                return number;
            }

            SuspendLayout();
            Make<TabControl>("tabControl1").Dock = DockStyle.Fill;
            var pages = "Admin Begin Vote1 Vote2 Vote3 Vote4 Vote5 Vote6 Vote7 Vote8 Vote9 Vote10 Ballot End";
            foreach (var page in pages.Split(' '))
                tabControl1.TabPages.Add(Make<TabPage>(page, page));

            // Admin: the election file, a second file row that has no purpose yet, and the buttons
            Table("tableLayoutPanel1", Admin, 1).Paint += tableLayoutPanel1_Paint;
            var files = Make<TableLayoutPanel>("tableLayoutPanel2");
            files.AutoSize = true;
            tableLayoutPanel1.Controls.Add(files);
            Split("splitContainer2", files, Make<Label>("label3", "Election file"), Make<Button>("AdminBrowse", "Browse..."), Make<TextBox>("textBox1"));
            AdminBrowse.Click += AdminBrowse_Click;
            Split("splitContainer3", files, Make<Label>("label4", "label4"), Make<Button>("button4", "button4"), Make<TextBox>("textBox2"));
            tableLayoutPanel1.Controls.Add(Make<Button>("AdminEditBallots", "Edit Ballots"));
            AdminEditBallots.Click += AdminEditBallots_Click;
            tableLayoutPanel1.Controls.Add(Make<Button>("AdminStartVoting", "Start Voting"));
            AdminStartVoting.Click += AdminStartVoting_Click;
            tableLayoutPanel1.Controls.Add(Make<Button>("button3", "button3"));

            // Begin: the positions on the ballot, one label each
            Table("BeginTable", Begin, 1).Controls.Add(Make<Label>("BeginPositionText", "The positions on this ballot:"));
            for (int k = 1; k <= 10; k++)
                BeginTable.Controls.Add(Make<Label>("BeginPosition" + k));
            BeginTable.Controls.Add(Make<Button>("BeginContinue", "Continue"));
            BeginContinue.Click += BeginContinue_Click;

            // Vote1 to Vote10: position and hint above three columns of seven candidates
            for (int k = 1; k <= 10; k++)
            {
                var table = Table("Vote" + k + "Table", tabControl1.TabPages[k + 1], 3);
                table.Controls.Add(Make<Label>("Vote" + k + "Position"), 0, 0);
                table.Controls.Add(Make<Label>("Vote" + k + "Select"), 0, 1);
                table.SetColumnSpan(table.Controls[0], 3);
                table.SetColumnSpan(table.Controls[1], 3);
                for (int i = 1; i <= 21; i++)
                    table.Controls.Add(Make<CheckBox>("Vote" + k + "Name" + i), (i - 1) / 7, 2 + (i - 1) % 7);
                if (k > 1)
                {
                    var back = Make<Button>("Vote" + k + "Previous", "Previous");
                    back.Click += VotePrevious_Click;
                    table.Controls.Add(back, 0, 9);
                }
                var next = Make<Button>("Vote" + k + "Continue", "Continue");
                next.Click += VoteContinue_Click;
                table.Controls.Add(next, 1, 9);
            }

            // Ballot: the settings, then the candidates in two columns of label and name
            Table("BallotTable", Ballot, 4);
            var settings = new Control[]
            {
                Make<Label>("label1", "Number of positions"), Number("BallotNumberPositionsValue", 10),
                Make<Label>("label2", "Edit position"), Make<ComboBox>("BallotEditPositionValue"),
                Make<Label>("BallotPositionName", "Position name"), Make<TextBox>("BallotPositionNameValue"),
                Make<Label>("BallotNumberCandidates", "Number of candidates"), Number("BallotNumberCandidatesValue", 21),
                Make<Label>("BallotNumberCandidatesPick", "Number to pick"), Number("BallotNumberCandidatesPickValue", 1),
            };
            for (int i = 0; i < settings.Length; i++)
                BallotTable.Controls.Add(settings[i], i % 2, i / 2);
            BallotEditPositionValue.DropDownStyle = ComboBoxStyle.DropDownList;
            BallotNumberPositionsValue.ValueChanged += BallotNumberPositionsValue_ValueChanged;
            BallotEditPositionValue.SelectedIndexChanged += BallotEditPositionValue_SelectedIndexChanged;
            BallotNumberCandidatesValue.ValueChanged += BallotNumberCandidatesValue_ValueChanged;
            for (int i = 1; i <= 21; i++)
            {
                BallotTable.Controls.Add(Make<Label>("CandidateText" + i, "Candidate " + i), (i - 1) / 11 * 2, 5 + (i - 1) % 11);
                BallotTable.Controls.Add(Make<TextBox>("CandidateTextValue" + i), (i - 1) / 11 * 2 + 1, 5 + (i - 1) % 11);
            }
            BallotTable.Controls.Add(Make<Button>("BallotSave", "Save"), 0, 16);
            BallotTable.Controls.Add(Make<Button>("BallotClear", "Clear"), 1, 16);
            BallotTable.Controls.Add(Make<Button>("BallotCancel", "Cancel"), 2, 16);
            BallotSave.Click += BallotSave_Click;
            BallotClear.Click += BallotClear_Click;
            BallotCancel.Click += BallotCancel_Click;

            // End: one line per position, then Previous and Submit
            Table("EndTable", End, 1).Controls.Add(Make<Label>("EndVotingText", "Your choices:"));
            for (int k = 1; k <= 10; k++)
                EndTable.Controls.Add(Make<Label>("EndVote" + k));
            Split("splitContainer1", EndTable, Make<Button>("EndPrevious", "Previous"), Make<Button>("EndSubmit", "Submit"));
            EndPrevious.Click += EndPrevious_Click;
            EndSubmit.Click += EndSubmit_Click;

            ClientSize = new Size(800, 600);
            Controls.Add(tabControl1);
            Name = "Form1";
            Text = "Elections Software";
            Load += Form1_Load;
            ResumeLayout(false);
        }
    }
}
