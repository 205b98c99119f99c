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
            form.Show();
            return form;
        }

        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Click(Form form, string button) => Find<Button>(form, button).PerformClick();

        static TabPage Shown(Form form) => Find<TabControl>(form, "tabControl1").SelectedTab;

        // Fills the Ballot page for one position, as an administrator would, and saves it
        static void SavePosition(Form form, int position, string name, int picks, params string[] candidates)
        {
            Find<ComboBox>(form, "BallotEditPositionValue").SelectedIndex = position - 1;
            Find<TextBox>(form, "BallotPositionNameValue").Text = name;
            Find<NumericUpDown>(form, "BallotNumberCandidatesValue").Value = candidates.Length;
            Find<NumericUpDown>(form, "BallotNumberCandidatesPickValue").Value = picks;
            for (int i = 0; i < candidates.Length; i++)
                Find<TextBox>(form, "CandidateTextValue" + (i + 1)).Text = candidates[i];
            Click(form, "BallotSave");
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
                Click(form, "AdminEditBallots");
                Assert.Equal("Ballot", Shown(form).Name);
                Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value = 2;
                Assert.Equal(2, Find<ComboBox>(form, "BallotEditPositionValue").Items.Count);
                SavePosition(form, 1, "Mayor", 1, "Ann", "Bob");
                SavePosition(form, 2, "Council", 2, "Cy", "Di", "Ed");
                Find<ComboBox>(form, "BallotEditPositionValue").SelectedIndex = 0;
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
                Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value = 3;
                Find<ComboBox>(form, "BallotEditPositionValue").SelectedIndex = 2;
                Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value = 1;
                Assert.Equal(1, Find<ComboBox>(form, "BallotEditPositionValue").Items.Count);
                Assert.Equal("Mayor|3|2|Ann|Bob|Cy", BallotFields(form));
                Find<NumericUpDown>(form, "BallotNumberCandidatesValue").Value = 1;
                Assert.Equal(1, Find<NumericUpDown>(form, "BallotNumberCandidatesPickValue").Maximum);
                Assert.Equal(1, Find<NumericUpDown>(form, "BallotNumberCandidatesPickValue").Value);
                Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value = 3;
                Click(form, "BallotClear");
                Assert.Equal("|1|1|||", BallotFields(form));
                Click(form, "BallotCancel");
                Assert.Equal("Admin", Shown(form).Name);
                Click(form, "AdminEditBallots");
                Assert.Equal(1, Find<NumericUpDown>(form, "BallotNumberPositionsValue").Value);
                Assert.Equal("Mayor|3|2|Ann|Bob|Cy", BallotFields(form));
            }
        }
    }
}
