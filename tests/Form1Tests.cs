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
    }
}
