/*
 * Drives the elections form through its named controls as a user would, with one xUnit fact per
 * behaviour. Helpers find controls by name anywhere in the tree, click buttons, tick candidate
 * boxes and fill the Ballot page. StartVoting chains SetUpTwoPositions, Cancel back to Admin, a
 * fresh file name and Start Voting, and most voting facts begin with it. A click that opens a
 * modal dialog does not return until that dialog closes, so ClickAnswering answers it from a
 * timer. Each fact opens its own form and disposes it at the end of its using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elections_Software;
using Xunit;

namespace ElectionsSoftware.Tests
{
    public class Form1Tests
    {
        // Creates and shows the form as Program does
        static Form1 Open()
        {
            var form = new Form1();
            // The form must be shown, because a control's Visible is only true when its parents
            // are visible too, and several facts assert on Visible.
            form.Show();
            return form;
        }

        /// <summary>
        /// Searches all descendants and takes the first match; a name with no match throws on the
        /// index, and a match of another type throws on the cast.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Click(Form form, string button) => Find<Button>(form, button).PerformClick();

        static TabPage Shown(Form form) => Find<TabControl>(form, "tabControl1").SelectedTab;

        /// <summary>
        /// Yields every descendant depth first, each control just before its own children, so
        /// dialogs can be searched by type.
        /// </summary>
        static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(child => All(child).Prepend(child));

        // Clicks a button that opens a dialog, and answers the dialog from a timer as a user would
        static bool ClickAnswering(Form form, string button, Action<Form> answer)
        {
            bool answered = false;
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // dialog's message loop while Click is blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The dialog is whichever open form is not the form under test; until it appears
                // the tick does nothing and the timer polls again every 100 ms.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open != form);
                if (dialog == null)
                    return;
                // Stopping before answering makes the answer run at most once, even if closing the
                // dialog takes longer than one interval.
                timer.Stop();
                answered = true;
                answer(dialog);
            };
            timer.Start();
            Click(form, button);
            // If the click opened no dialog, this stops the timer so it cannot answer a later one,
            // and false is returned.
            timer.Stop();
            return answered;
        }

        // Fills the Ballot page for one position, as an administrator would, and saves it
        static void SavePosition(Form form, int position, string name, int picks, params string[] candidates)
        {
            // Positions are numbered from 1 and the combo box from 0, so position 2 selects index
            // 1; selecting first loads that position before its fields are overwritten.
            Find<ComboBox>(form, "BallotEditPositionValue").SelectedIndex = position - 1;
            Find<TextBox>(form, "BallotPositionNameValue").Text = name;
            // The candidate count is set before the pick count because the pick maximum follows
            // the candidate count, as BallotRulesKeepSavedDataAndLimits shows.
            Find<NumericUpDown>(form, "BallotNumberCandidatesValue").Value = candidates.Length;
            Find<NumericUpDown>(form, "BallotNumberCandidatesPickValue").Value = picks;
            for (int i = 0; i < candidates.Length; i++)
                Find<TextBox>(form, "CandidateTextValue" + (i + 1)).Text = candidates[i];
            Click(form, "BallotSave");
        }

        static void SetUpTwoPositions(Form form)
        {
            Click(form, "AdminEditBallots");
            // The position count is raised before saving, so the combo box offers a second
            // position to select.
            Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value = 2;
            SavePosition(form, 1, "Mayor", 1, "Ann", "Bob");
            SavePosition(form, 2, "Council", 2, "Cy", "Di", "Ed");
        }

        // Sets up two positions, names a new election file and starts voting
        static string StartVoting(Form form)
        {
            // A new GUID gives each run its own file, so appended votes from earlier runs cannot
            // mix in.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            SetUpTwoPositions(form);
            // Cancel returns to the Admin page, where the file box and Start Voting button are.
            Click(form, "BallotCancel");
            Find<TextBox>(form, "textBox1").Text = file;
            Click(form, "AdminStartVoting");
            return file;
        }

        /// <summary>
        /// Candidate numbers are 1-based and match the CheckBox names; Tick(form, 2, 1, 3) checks
        /// Vote2Name1 and Vote2Name3.
        /// </summary>
        static void Tick(Form form, int page, params int[] names)
        {
            foreach (int i in names)
                Find<CheckBox>(form, "Vote" + page + "Name" + i).Checked = true;
        }

        // What the Ballot page shows: name, candidate count, pick count and the first three names
        static string BallotFields(Form form) => string.Join("|", Find<TextBox>(form, "BallotPositionNameValue").Text,
            Find<NumericUpDown>(form, "BallotNumberCandidatesValue").Value, Find<NumericUpDown>(form, "BallotNumberCandidatesPickValue").Value,
            Find<TextBox>(form, "CandidateTextValue1").Text, Find<TextBox>(form, "CandidateTextValue2").Text, Find<TextBox>(form, "CandidateTextValue3").Text);

        [Fact]
        public void StartOpensAdminWithThePagesInOrder()
        {
            using (var form = Open())
            {
                var tabs = Find<TabControl>(form, "tabControl1");
                Assert.Equal("Elections Software", form.Text);
                Assert.Same(Find<TabPage>(form, "Admin"), tabs.SelectedTab);
                Assert.Equal("Admin Begin Vote1 Vote2 Vote3 Vote4 Vote5 Vote6 Vote7 Vote8 Vote9 Vote10 Ballot End",
                    string.Join(" ", tabs.TabPages.Cast<TabPage>().Select(page => page.Name)));
            }
        }

        [Fact]
        public void EditBallotsSavesEachPositionOnItsOwn()
        {
            using (var form = Open())
            {
                SetUpTwoPositions(form);
                Assert.Equal("Ballot", Shown(form).Name);
                Assert.Equal(2, Find<ComboBox>(form, "BallotEditPositionValue").Items.Count);
                Find<ComboBox>(form, "BallotEditPositionValue").SelectedIndex = 0;
                // Mayor has only two candidates, so the third name is empty and the string ends
                // with a bar.
                Assert.Equal("Mayor|2|1|Ann|Bob|", BallotFields(form));
                Find<ComboBox>(form, "BallotEditPositionValue").SelectedIndex = 1;
                Assert.Equal("Council|3|2|Cy|Di|Ed", BallotFields(form));
            }
        }

        [Fact]
        public void BallotRulesKeepSavedDataAndLimits()
        {
            using (var form = Open())
            {
                Click(form, "AdminEditBallots");
                SavePosition(form, 1, "Mayor", 2, "Ann", "Bob", "Cy");
                // Raising the count to 3, selecting the third position, then dropping to 1 must
                // leave one item and switch the page back to Mayor's saved fields.
                Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value = 3;
                Find<ComboBox>(form, "BallotEditPositionValue").SelectedIndex = 2;
                Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value = 1;
                Assert.Single(Find<ComboBox>(form, "BallotEditPositionValue").Items);
                Assert.Equal("Mayor|3|2|Ann|Bob|Cy", BallotFields(form));
                // With one candidate the pick count is clamped: its maximum and its value both
                // fall from 2 to 1.
                Find<NumericUpDown>(form, "BallotNumberCandidatesValue").Value = 1;
                Assert.Equal(1, Find<NumericUpDown>(form, "BallotNumberCandidatesPickValue").Maximum);
                Assert.Equal(1, Find<NumericUpDown>(form, "BallotNumberCandidatesPickValue").Value);
                Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value = 3;
                Click(form, "BallotClear");
                Assert.Equal("|1|1|||", BallotFields(form));
                Click(form, "BallotCancel");
                Assert.Equal("Admin", Shown(form).Name);
                // Reopening shows the position count and Mayor's fields as they were at the last
                // Save, so Clear and the count of 3 were discarded by Cancel.
                Click(form, "AdminEditBallots");
                Assert.Equal(1, Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value);
                Assert.Equal("Mayor|3|2|Ann|Bob|Cy", BallotFields(form));
            }
        }

        [Fact]
        public void BrowseNamesTheElectionFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            using (var form = Open())
            {
                Assert.True(ClickAnswering(form, "AdminBrowse", dialog =>
                {
                    // The file name goes into the second plain ComboBox found in depth-first
                    // order, and the button captioned Open confirms it.
                    All(dialog).Where(control => control.GetType() == typeof(ComboBox)).ElementAt(1).Text = file;
                    All(dialog).OfType<Button>().First(open => open.Text == "Open").PerformClick();
                }));
                Assert.Equal(file, Find<TextBox>(form, "textBox1").Text);
            }
        }

        [Fact]
        public void StartVotingListsThePositionsInUse()
        {
            using (var form = Open())
            {
                StartVoting(form);
                Assert.Equal("Begin", Shown(form).Name);
                Assert.Equal("Mayor Council", Find<Label>(form, "BeginPosition1").Text + " " + Find<Label>(form, "BeginPosition2").Text);
                Assert.True(Find<Label>(form, "BeginPosition2").Visible);
                // Only the two positions in use get visible labels; the rest of the ten stay
                // hidden.
                Assert.False(Find<Label>(form, "BeginPosition3").Visible);
            }
        }

        [Fact]
        public void VotingGoesPageByPageToTheReview()
        {
            using (var form = Open())
            {
                StartVoting(form);
                Click(form, "BeginContinue");
                Assert.Equal("Vote1", Shown(form).Name);
                Assert.Equal("Mayor|Choose up to 1|Bob", Find<Label>(form, "Vote1Position").Text + "|" + Find<Label>(form, "Vote1Select").Text + "|" + Find<CheckBox>(form, "Vote1Name2").Text);
                Assert.True(Find<CheckBox>(form, "Vote1Name2").Visible);
                // Mayor has two candidates, so Vote1Name3 is hidden.
                Assert.False(Find<CheckBox>(form, "Vote1Name3").Visible);
                Tick(form, 1, 2);
                Click(form, "Vote1Continue");
                Click(form, "Vote2Previous");
                Assert.Equal("Vote1", Shown(form).Name);
                Click(form, "Vote1Continue");
                Tick(form, 2, 1, 3);
                Click(form, "Vote2Continue");
                Assert.Equal("End", Shown(form).Name);
                // The review joins a position's picks with a comma and space, in candidate order:
                // Cy then Ed.
                Assert.Equal("Mayor: Bob|Council: Cy, Ed", Find<Label>(form, "EndVote1").Text + "|" + Find<Label>(form, "EndVote2").Text);
                Assert.False(Find<Label>(form, "EndVote3").Visible);
                Click(form, "EndPrevious");
                Assert.Equal("Vote2", Shown(form).Name);
                // Going back from End keeps the ticks made on the last vote page.
                Assert.True(Find<CheckBox>(form, "Vote2Name3").Checked);
            }
        }

        [Fact]
        public void SubmitAddsEachVoterToTheFile()
        {
            using (var form = Open())
            {
                string file = StartVoting(form);
                // In each array the first number is the Mayor pick and the rest are Council picks:
                // {1,1,3} votes Ann, then Cy and Ed.
                foreach (var voter in new[] { new[] { 1, 1, 3 }, new[] { 2, 2 } })
                {
                    Click(form, "BeginContinue");
                    Tick(form, 1, voter[0]);
                    Click(form, "Vote1Continue");
                    Tick(form, 2, voter.Skip(1).ToArray());
                    Click(form, "Vote2Continue");
                    Click(form, "EndSubmit");
                    Assert.Equal("Begin", Shown(form).Name);
                    // After Submit the form is back on Begin with the previous voter's ticks
                    // cleared.
                    Assert.False(Find<CheckBox>(form, "Vote1Name" + voter[0]).Checked);
                }
                // Each voter appends one line per position followed by an empty line, in the order
                // submitted.
                Assert.Equal(new[] { "Mayor: Ann", "Council: Cy, Ed", "", "Mayor: Bob", "Council: Di", "" }, File.ReadAllLines(file));
                File.Delete(file);
            }
        }

        [Fact]
        public void NoElectionFileOrTooManyTicksStayOnThePage()
        {
            using (var form = Open())
            {
                // Starting with no election file named raises a dialog and keeps the Admin page.
                Assert.True(ClickAnswering(form, "AdminStartVoting", dialog => dialog.Close()));
                Assert.Equal("Admin", Shown(form).Name);
                StartVoting(form);
                Click(form, "BeginContinue");
                // Two ticks for Mayor exceed its pick count of one, so Continue raises a dialog
                // and stays on Vote1.
                Tick(form, 1, 1, 2);
                Assert.True(ClickAnswering(form, "Vote1Continue", dialog => dialog.Close()));
                Assert.Equal("Vote1", Shown(form).Name);
            }
        }
    }
}
