/*
 * Runs a ballot-box program in one tabbed window. On the Ballot page the admin sets up to ten
 * positions, each with a name, up to 21 candidates and a pick limit. Save copies these into
 * NumPositions and the PositionNames, CandidateNames, NumCandidates and NumPicks arrays, which
 * every other page reads. Start Voting copies that data onto the Begin and ballot pages; a voter
 * then goes through ballot pages 1 to NumPositions, where Continue rejects too many ticks and the
 * last page builds a summary on End. Submit appends that summary to the chosen file and resets the
 * pages for the next voter. Numbered controls are found by building their names as strings, and
 * page moves depend on the tab order of Begin, the ballot pages and End.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;


namespace Elections_Software
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Controls whose names end in numbers, such as Vote3Name12, CandidateTextValue7,
        /// BeginPosition4 and EndVote9, are found at run time by Find through their Name property,
        /// so a Name that no longer fits the pattern still compiles but makes Find throw when it is
        /// looked up.
        /// </summary>
        private TabControl tabControl1;
        private TabPage Admin;
        private TabPage Begin;
        private TabPage Vote1;
        private TableLayoutPanel Vote1Table;
        private Label Vote1Position;
        private CheckBox Vote1Name1;
        private TabPage Vote2;
        private TabPage Vote3;
        private TabPage Vote4;
        private TabPage Vote5;
        private TabPage Vote6;
        private TabPage Vote7;
        private TabPage Vote8;
        private TabPage Vote9;
        private TabPage Vote10;
        private TabPage End;
        private CheckBox Vote1Name2;
        private CheckBox Vote1Name3;
        private CheckBox Vote1Name4;
        private CheckBox Vote1Name5;
        private CheckBox Vote1Name6;
        private CheckBox Vote1Name7;
        private Button Vote1Continue;
        private Label Vote1Select;
        private CheckBox Vote1Name21;
        private CheckBox Vote1Name20;
        private CheckBox Vote1Name19;
        private CheckBox Vote1Name18;
        private CheckBox Vote1Name17;
        private CheckBox Vote1Name16;
        private CheckBox Vote1Name15;
        private CheckBox Vote1Name8;
        private CheckBox Vote1Name9;
        private CheckBox Vote1Name10;
        private CheckBox Vote1Name11;
        private CheckBox Vote1Name12;
        private CheckBox Vote1Name13;
        private CheckBox Vote1Name14;
        private TabPage Ballot;
        private TableLayoutPanel BallotTable;
        private TableLayoutPanel Vote2Table;
        private CheckBox Vote2Name21;
        private CheckBox Vote2Name20;
        private CheckBox Vote2Name19;
        private CheckBox Vote2Name18;
        private CheckBox Vote2Name17;
        private CheckBox Vote2Name16;
        private CheckBox Vote2Name15;
        private CheckBox Vote2Name8;
        private Label Vote2Position;
        private CheckBox Vote2Name1;
        private CheckBox Vote2Name2;
        private CheckBox Vote2Name3;
        private CheckBox Vote2Name4;
        private CheckBox Vote2Name5;
        private CheckBox Vote2Name6;
        private CheckBox Vote2Name7;
        private Button Vote2Continue;
        private Label Vote2Select;
        private CheckBox Vote2Name9;
        private CheckBox Vote2Name10;
        private CheckBox Vote2Name11;
        private CheckBox Vote2Name12;
        private CheckBox Vote2Name13;
        private CheckBox Vote2Name14;
        private Button Vote2Previous;
        private TableLayoutPanel Vote3Table;
        private Button Vote3Previous;
        private CheckBox Vote3Name21;
        private CheckBox Vote3Name20;
        private CheckBox Vote3Name19;
        private CheckBox Vote3Name18;
        private CheckBox Vote3Name17;
        private CheckBox Vote3Name16;
        private CheckBox Vote3Name15;
        private CheckBox Vote3Name8;
        private Label Vote3Position;
        private CheckBox Vote3Name1;
        private CheckBox Vote3Name2;
        private CheckBox Vote3Name3;
        private CheckBox Vote3Name4;
        private CheckBox Vote3Name5;
        private CheckBox Vote3Name6;
        private CheckBox Vote3Name7;
        private Button Vote3Continue;
        private Label Vote3Select;
        private CheckBox Vote3Name9;
        private CheckBox Vote3Name10;
        private CheckBox Vote3Name11;
        private CheckBox Vote3Name12;
        private CheckBox Vote3Name13;
        private CheckBox Vote3Name14;
        private TableLayoutPanel Vote4Table;
        private Button Vote4Previous;
        private CheckBox Vote4Name21;
        private CheckBox Vote4Name20;
        private CheckBox Vote4Name19;
        private CheckBox Vote4Name18;
        private CheckBox Vote4Name17;
        private CheckBox Vote4Name16;
        private CheckBox Vote4Name15;
        private CheckBox Vote4Name8;
        private Label Vote4Position;
        private CheckBox Vote4Name1;
        private CheckBox Vote4Name2;
        private CheckBox Vote4Name3;
        private CheckBox Vote4Name4;
        private CheckBox Vote4Name5;
        private CheckBox Vote4Name6;
        private CheckBox Vote4Name7;
        private Button Vote4Continue;
        private Label Vote4Select;
        private CheckBox Vote4Name9;
        private CheckBox Vote4Name10;
        private CheckBox Vote4Name11;
        private CheckBox Vote4Name12;
        private CheckBox Vote4Name13;
        private CheckBox Vote4Name14;
        private TableLayoutPanel Vote5Table;
        private Button Vote5Previous;
        private CheckBox Vote5Name21;
        private CheckBox Vote5Name20;
        private CheckBox Vote5Name19;
        private CheckBox Vote5Name18;
        private CheckBox Vote5Name17;
        private CheckBox Vote5Name16;
        private CheckBox Vote5Name15;
        private CheckBox Vote5Name8;
        private Label Vote5Position;
        private CheckBox Vote5Name1;
        private CheckBox Vote5Name2;
        private CheckBox Vote5Name3;
        private CheckBox Vote5Name4;
        private CheckBox Vote5Name5;
        private CheckBox Vote5Name6;
        private CheckBox Vote5Name7;
        private Button Vote5Continue;
        private Label Vote5Select;
        private CheckBox Vote5Name9;
        private CheckBox Vote5Name10;
        private CheckBox Vote5Name11;
        private CheckBox Vote5Name12;
        private CheckBox Vote5Name13;
        private CheckBox Vote5Name14;
        private TableLayoutPanel Vote6Table;
        private Button Vote6Previous;
        private CheckBox Vote6Name21;
        private CheckBox Vote6Name20;
        private CheckBox Vote6Name19;
        private CheckBox Vote6Name18;
        private CheckBox Vote6Name17;
        private CheckBox Vote6Name16;
        private CheckBox Vote6Name15;
        private CheckBox Vote6Name8;
        private Label Vote6Position;
        private CheckBox Vote6Name1;
        private CheckBox Vote6Name2;
        private CheckBox Vote6Name3;
        private CheckBox Vote6Name4;
        private CheckBox Vote6Name5;
        private CheckBox Vote6Name6;
        private CheckBox Vote6Name7;
        private Button Vote6Continue;
        private Label Vote6Select;
        private CheckBox Vote6Name9;
        private CheckBox Vote6Name10;
        private CheckBox Vote6Name11;
        private CheckBox Vote6Name12;
        private CheckBox Vote6Name13;
        private CheckBox Vote6Name14;
        private TableLayoutPanel Vote7Table;
        private Button Vote7Previous;
        private CheckBox Vote7Name21;
        private CheckBox Vote7Name20;
        private CheckBox Vote7Name19;
        private CheckBox Vote7Name18;
        private CheckBox Vote7Name17;
        private CheckBox Vote7Name16;
        private CheckBox Vote7Name15;
        private CheckBox Vote7Name8;
        private Label Vote7Position;
        private CheckBox Vote7Name1;
        private CheckBox Vote7Name2;
        private CheckBox Vote7Name3;
        private CheckBox Vote7Name4;
        private CheckBox Vote7Name5;
        private CheckBox Vote7Name6;
        private CheckBox Vote7Name7;
        private Button Vote7Continue;
        private Label Vote7Select;
        private CheckBox Vote7Name9;
        private CheckBox Vote7Name10;
        private CheckBox Vote7Name11;
        private CheckBox Vote7Name12;
        private CheckBox Vote7Name13;
        private CheckBox Vote7Name14;
        private TableLayoutPanel Vote8Table;
        private Button Vote8Previous;
        private CheckBox Vote8Name21;
        private CheckBox Vote8Name20;
        private CheckBox Vote8Name19;
        private CheckBox Vote8Name18;
        private CheckBox Vote8Name17;
        private CheckBox Vote8Name16;
        private CheckBox Vote8Name15;
        private CheckBox Vote8Name8;
        private Label Vote8Position;
        private CheckBox Vote8Name1;
        private CheckBox Vote8Name2;
        private CheckBox Vote8Name3;
        private CheckBox Vote8Name4;
        private CheckBox Vote8Name5;
        private CheckBox Vote8Name6;
        private CheckBox Vote8Name7;
        private Button Vote8Continue;
        private Label Vote8Select;
        private CheckBox Vote8Name9;
        private CheckBox Vote8Name10;
        private CheckBox Vote8Name11;
        private CheckBox Vote8Name12;
        private CheckBox Vote8Name13;
        private CheckBox Vote8Name14;
        private TableLayoutPanel Vote9Table;
        private Button Vote9Previous;
        private CheckBox Vote9Name21;
        private CheckBox Vote9Name20;
        private CheckBox Vote9Name19;
        private CheckBox Vote9Name18;
        private CheckBox Vote9Name17;
        private CheckBox Vote9Name16;
        private CheckBox Vote9Name15;
        private CheckBox Vote9Name8;
        private Label Vote9Position;
        private CheckBox Vote9Name1;
        private CheckBox Vote9Name2;
        private CheckBox Vote9Name3;
        private CheckBox Vote9Name4;
        private CheckBox Vote9Name5;
        private CheckBox Vote9Name6;
        private CheckBox Vote9Name7;
        private Button Vote9Continue;
        private Label Vote9Select;
        private CheckBox Vote9Name9;
        private CheckBox Vote9Name10;
        private CheckBox Vote9Name11;
        private CheckBox Vote9Name12;
        private CheckBox Vote9Name13;
        private CheckBox Vote9Name14;
        private TableLayoutPanel Vote10Table;
        private Button Vote10Previous;
        private CheckBox Vote10Name21;
        private CheckBox Vote10Name20;
        private CheckBox Vote10Name19;
        private CheckBox Vote10Name18;
        private CheckBox Vote10Name17;
        private CheckBox Vote10Name16;
        private CheckBox Vote10Name15;
        private CheckBox Vote10Name8;
        private Label Vote10Position;
        private CheckBox Vote10Name1;
        private CheckBox Vote10Name2;
        private CheckBox Vote10Name3;
        private CheckBox Vote10Name4;
        private CheckBox Vote10Name5;
        private CheckBox Vote10Name6;
        private CheckBox Vote10Name7;
        private Button Vote10Continue;
        private Label Vote10Select;
        private CheckBox Vote10Name9;
        private CheckBox Vote10Name10;
        private CheckBox Vote10Name11;
        private CheckBox Vote10Name12;
        private CheckBox Vote10Name13;
        private CheckBox Vote10Name14;
        private TableLayoutPanel EndTable;
        private Label EndVote10;
        private Label EndVote9;
        private Label EndVote8;
        private Label EndVote7;
        private Label EndVote6;
        private Label EndVote5;
        private Label EndVote4;
        private Label EndVote3;
        private Label EndVote2;
        private Label EndVote1;
        private TableLayoutPanel BeginTable;
        private Button BeginContinue;
        private Label BeginPosition10;
        private Label BeginPosition9;
        private Label BeginPosition8;
        private Label BeginPosition7;
        private Label BeginPosition6;
        private Label BeginPosition5;
        private Label BeginPosition4;
        private Label BeginPosition3;
        private Label BeginPosition2;
        private Label BeginPosition1;
        private Label BeginPositionText;
        private Label EndVotingText;
        private SplitContainer splitContainer1;
        private Button EndPrevious;
        private Button EndSubmit;
        private Label label1;
        private NumericUpDown BallotNumberPositionsValue;
        private Label label2;
        private ComboBox BallotEditPositionValue;
        private Label BallotPositionName;
        private TextBox BallotPositionNameValue;
        private Label BallotNumberCandidates;
        private NumericUpDown BallotNumberCandidatesValue;
        private Label BallotNumberCandidatesPick;
        private NumericUpDown BallotNumberCandidatesPickValue;
        private Button BallotSave;
        private Button BallotClear;
        private Button BallotCancel;
        private Label CandidateText3;
        private Label CandidateText2;
        private Label CandidateText1;
        private Label CandidateText4;
        private Label CandidateText5;
        private Label CandidateText6;
        private Label CandidateText7;
        private Label CandidateText8;
        private Label CandidateText9;
        private Label CandidateText10;
        private Label CandidateText11;
        private Label CandidateText12;
        private Label CandidateText13;
        private Label CandidateText14;
        private Label CandidateText15;
        private Label CandidateText16;
        private Label CandidateText17;
        private Label CandidateText18;
        private Label CandidateText19;
        private Label CandidateText20;
        private Label CandidateText21;
        private TextBox CandidateTextValue21;
        private TextBox CandidateTextValue20;
        private TextBox CandidateTextValue19;
        private TextBox CandidateTextValue18;
        private TextBox CandidateTextValue17;
        private TextBox CandidateTextValue16;
        private TextBox CandidateTextValue15;
        private TextBox CandidateTextValue14;
        private TextBox CandidateTextValue13;
        private TextBox CandidateTextValue12;
        private TextBox CandidateTextValue11;
        private TextBox CandidateTextValue10;
        private TextBox CandidateTextValue9;
        private TextBox CandidateTextValue8;
        private TextBox CandidateTextValue7;
        private TextBox CandidateTextValue6;
        private TextBox CandidateTextValue3;
        private TextBox CandidateTextValue2;
        private TextBox CandidateTextValue1;
        private TextBox CandidateTextValue4;
        private TextBox CandidateTextValue5;
        private TableLayoutPanel tableLayoutPanel1;
        private Button button3;
        private Button AdminStartVoting;
        private Button AdminEditBallots;
        private TableLayoutPanel tableLayoutPanel2;
        private SplitContainer splitContainer3;
        private Label label4;
        private TextBox textBox2;
        private Button button4;
        private SplitContainer splitContainer2;
        private Label label3;
        private Button AdminBrowse;
        /// <summary>
        /// Holds the election file path: Start Voting will not begin while it is empty, and Submit
        /// appends each ballot to it.
        /// </summary>
        private TextBox textBox1;

        // Stores the number of positions
        private byte NumPositions = 1;

        // Stores the saved ballot of each of the ten positions: its name, its candidates in the
        // order of the CandidateTextValue boxes and ballot check boxes, and how many may be ticked
        private string[] PositionNames = new string[10];
        /// <summary>
        /// Slot [p, i - 1] belongs to candidate box i of position p + 1; Save sets the slots past
        /// that position's candidate count to null.
        /// </summary>
        private string[,] CandidateNames = new string[10, 21];
        /// <summary>
        /// Each position starts with one candidate and one pick until Save changes them.
        /// </summary>
        private byte[] NumCandidates = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        /// <summary>
        /// This is the limit VoteContinue_Click enforces; the Ballot page keeps it no higher than
        /// the candidate count.
        /// </summary>
        private byte[] NumPicks = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Designer container, released by Dispose when it is not null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Every handler here uses the controls that the fields name, so InitializeComponent must
        /// create them before anything else runs.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        // Finds a numbered control by its field's name, since the fields are not declared in order
        private T Find<T>(string name) where T : Control
        {
            // Controls.Find with true searches every nested tab and panel, not only direct
            // children. If no control has the name, the array is empty and [0] throws; if several
            // match, the first is used. The cast throws when the control has another type, so
            // Find<Label> on a check box name fails.
            return (T)Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Loads the saved ballot into the Ballot page before showing it. The two handlers are
        /// called directly because a NumericUpDown raises ValueChanged only when its value actually
        /// changes, so setting Value to an unchanged NumPositions would rebuild nothing. The list
        /// is rebuilt first so that a valid index is selected before the position's data is read,
        /// and reloading that data drops any edits that were never saved.
        /// </summary>
        private void AdminEditBallots_Click(object sender, EventArgs e)
        {
            BallotNumberPositionsValue.Value = NumPositions;
            BallotNumberPositionsValue_ValueChanged(sender, e);
            BallotEditPositionValue_SelectedIndexChanged(sender, e);
            tabControl1.SelectedTab = Ballot;
        }

        // Offers positions 1 to the number shown in the Edit position list
        private void BallotNumberPositionsValue_ValueChanged(object sender, EventArgs e)
        {
            var positions = BallotEditPositionValue.Items;
            // Items are the numbers 1, 2, 3 and so on, so item index i stands for position i + 1
            // and SelectedIndex can serve as the array index everywhere else. Example: raising the
            // count from 2 to 4 adds 3 and 4.
            while (positions.Count < BallotNumberPositionsValue.Value)
                positions.Add(positions.Count + 1);
            // A position that is no longer offered can't stay chosen
            if (BallotEditPositionValue.SelectedIndex < 0 || BallotEditPositionValue.SelectedIndex >= BallotNumberPositionsValue.Value)
                BallotEditPositionValue.SelectedIndex = 0;
            // The selection has already moved to index 0 before this trimming, so it never stays
            // on an entry being removed. Example: the list holds 1 to 5 with 5 chosen, and the
            // count drops to 3. Index 4 is not below 3, so 1 is chosen, then 5 and 4 are removed.
            while (positions.Count > BallotNumberPositionsValue.Value)
                positions.RemoveAt(positions.Count - 1);
        }

        // Shows the saved data of the chosen position
        private void BallotEditPositionValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is the zero-based position, so position 3 reads slot 2 of each array; a
            // selection of -1 would make these array reads throw.
            int position = BallotEditPositionValue.SelectedIndex;
            BallotPositionNameValue.Text = PositionNames[position];
            // The candidate count is set before the pick count. A NumericUpDown throws when Value
            // goes above its Maximum, and BallotNumberCandidatesValue_ValueChanged is what raises
            // the pick box's Maximum to the candidate count.
            BallotNumberCandidatesValue.Value = NumCandidates[position];
            BallotNumberCandidatesPickValue.Value = NumPicks[position];
            // All 21 boxes are filled. Boxes past the candidate count receive the null slots left
            // by Save, and null Text shows as empty.
            for (int i = 1; i <= 21; i++)
                Find<TextBox>("CandidateTextValue" + i).Text = CandidateNames[position, i - 1];
        }

        // The pick count can never go above the candidate count
        private void BallotNumberCandidatesValue_ValueChanged(object sender, EventArgs e)
        {
            // When Maximum drops below the current pick count, NumericUpDown pulls Value down to
            // it. Example: with 5 candidates and 4 picks, lowering candidates to 3 leaves 3 picks,
            // so a saved limit can't exceed the candidates.
            BallotNumberCandidatesPickValue.Maximum = BallotNumberCandidatesValue.Value;
        }

        private void BallotSave_Click(object sender, EventArgs e)
        {
            // Only the selected position is saved; the others keep what was last saved for them.
            // Example: with 3 candidates, boxes 1 to 3 go to slots 0 to 2 and slots 3 to 20 become
            // null, so any text typed in box 5 is lost.
            int position = BallotEditPositionValue.SelectedIndex;
            PositionNames[position] = BallotPositionNameValue.Text;
            NumCandidates[position] = (byte)BallotNumberCandidatesValue.Value;
            NumPicks[position] = (byte)BallotNumberCandidatesPickValue.Value;
            // Only boxes 1 to the candidate count hold the position's candidates
            for (int i = 1; i <= 21; i++)
                CandidateNames[position, i - 1] = i <= NumCandidates[position] ? Find<TextBox>("CandidateTextValue" + i).Text : null;
            // The position count is stored whenever any position is saved, so changing the count
            // has no effect on voting until Save is pressed.
            NumPositions = (byte)BallotNumberPositionsValue.Value;
        }

        /// <summary>
        /// Empties only the boxes on screen and leaves the counts alone. Saved data stays unchanged
        /// until Save, so choosing the position again, or Cancel followed by Edit Ballots, brings
        /// the saved text back.
        /// </summary>
        private void BallotClear_Click(object sender, EventArgs e)
        {
            BallotPositionNameValue.Text = "";
            for (int i = 1; i <= 21; i++)
                Find<TextBox>("CandidateTextValue" + i).Text = "";
        }

        /// <summary>
        /// Leaves without saving. Edit Ballots reloads every box from the saved arrays, so unsaved
        /// edits made here are lost at that point.
        /// </summary>
        private void BallotCancel_Click(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = Admin;
        }

        /// <summary>
        /// The chosen path goes into textBox1, which Start Voting requires and Submit appends to;
        /// cancelling the dialog leaves the path unchanged.
        /// </summary>
        private void AdminBrowse_Click(object sender, EventArgs e)
        {
            // The election file may be an existing file or a new one
            using (var dialog = new OpenFileDialog { CheckFileExists = false })
                if (dialog.ShowDialog() == DialogResult.OK)
                    textBox1.Text = dialog.FileName;
        }

        // Fills the Begin page and the ballot pages from the saved ballot, every box unticked
        private void AdminStartVoting_Click(object sender, EventArgs e)
        {
            // File.AppendAllText throws on an empty path, so voting can't start until a file is
            // chosen.
            if (textBox1.Text == "")
            {
                MessageBox.Show("Choose an election file first.", Text);
                return;
            }
            // All ten ballot pages are filled, not only those in use. Pages past NumPositions may
            // show empty names, but VoteContinue_Click stops at NumPositions and never reaches
            // them.
            for (int k = 1; k <= 10; k++)
            {
                var position = Find<Label>("BeginPosition" + k);
                position.Text = PositionNames[k - 1];
                position.Visible = k <= NumPositions;
                Find<Label>("Vote" + k + "Position").Text = PositionNames[k - 1];
                // The limit shown here is the same NumPicks value that VoteContinue_Click
                // enforces.
                Find<Label>("Vote" + k + "Select").Text = "Choose up to " + NumPicks[k - 1];
                for (int i = 1; i <= 21; i++)
                {
                    var name = Find<CheckBox>("Vote" + k + "Name" + i);
                    name.Text = CandidateNames[k - 1, i - 1];
                    // Boxes past the candidate count are hidden, and every box, hidden ones
                    // included, is unticked. Ticked scans all 21 boxes, so a hidden tick left from
                    // an earlier voter would otherwise be counted and recorded.
                    name.Visible = i <= NumCandidates[k - 1];
                    name.Checked = false;
                }
            }
            // EndSubmit_Click calls this method again, so the same steps also reset the pages
            // between voters.
            tabControl1.SelectedTab = Begin;
        }

        private void BeginContinue_Click(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = Vote1;
        }

        // The names ticked on ballot page k
        private List<string> Ticked(int k)
        {
            // Scans boxes 1 to 21 in order, so names come back in ballot order whatever order they
            // were ticked in. Example: ticking box 5 and then box 2 gives name 2 followed by name
            // 5. Hidden boxes would count if ticked, which AdminStartVoting_Click prevents.
            return Enumerable.Range(1, 21).Select(i => Find<CheckBox>("Vote" + k + "Name" + i)).Where(name => name.Checked).Select(name => name.Text).ToList();
        }

        // Continue of every ballot page: goes to the next page in use, or from the last to End
        private void VoteContinue_Click(object sender, EventArgs e)
        {
            // Vote1 is the third page
            int page = tabControl1.SelectedIndex - 1;
            // The page number counts from 1 and NumPicks counts from 0, which is why NumPicks uses
            // page - 1. A page with nothing ticked passes, so a voter may leave a position blank.
            // Example: on Vote3 SelectedIndex is 4, so page is 3, and more than NumPicks[2] ticks
            // are refused.
            if (Ticked(page).Count > NumPicks[page - 1])
            {
                MessageBox.Show("Choose no more than " + NumPicks[page - 1] + ".", Text);
                return;
            }
            // Pages 1 to NumPositions are in use, and the next ballot page must sit on the next
            // tab. Example: with NumPositions 3, pages 1 and 2 step forward one tab, while page 3
            // falls through to build End.
            if (page < NumPositions)
            {
                tabControl1.SelectedIndex++;
                return;
            }
            // The summary is rebuilt from the ticks on every page each time this runs, so going
            // back, changing a page and continuing again replaces it. Each line is the position
            // name, a colon, then the ticked names joined by comma and space; with nothing ticked
            // only the name and colon remain. Lines past NumPositions are hidden.
            for (int k = 1; k <= 10; k++)
            {
                var line = Find<Label>("EndVote" + k);
                line.Text = PositionNames[k - 1] + ": " + string.Join(", ", Ticked(k));
                line.Visible = k <= NumPositions;
            }
            tabControl1.SelectedTab = End;
        }

        // Previous of ballot pages 2 to 10
        private void VotePrevious_Click(object sender, EventArgs e)
        {
            // Steps back one tab, which works from Vote2 to Vote10 because the ballot pages sit in
            // order on adjacent tabs.
            tabControl1.SelectedIndex--;
        }

        /// <summary>
        /// Ballot page k sits at tab index k + 1. With NumPositions 4 this returns to Vote4,
        /// skipping the unused pages between it and End.
        /// </summary>
        private void EndPrevious_Click(object sender, EventArgs e)
        {
            // Ballot page NumPositions, the last in use
            tabControl1.SelectedIndex = NumPositions + 1;
        }

        private void EndSubmit_Click(object sender, EventArgs e)
        {
            // Only the first NumPositions summary lines are written, each ending in a newline. The
            // extra newline added below leaves a blank line between one ballot and the next in the
            // file.
            var lines = Enumerable.Range(1, NumPositions).Select(k => Find<Label>("EndVote" + k).Text + Environment.NewLine);
            // AppendAllText creates the file if it does not exist. If the write throws, the reset
            // below is not reached and the voter stays on End with the ticks kept.
            File.AppendAllText(textBox1.Text, string.Concat(lines) + Environment.NewLine);
            // Unticks every box and opens Begin for the next voter
            AdminStartVoting_Click(sender, e);
        }

        private void label5_Click(object sender, EventArgs e)
        {

        }

        private void label20_Click(object sender, EventArgs e)
        {

        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Releases the designer container only when disposing is true; the base call runs in every
        /// case so the form's own resources are still freed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
