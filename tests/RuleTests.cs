/*
 * Tests that drive the scale-check form through the App helper: label type detection, D/O status
 * messages, branch switching on scan, field mismatches and a refused submit. Each fact starts its
 * own App in a using block, lists or starts checking a D/O on the main form, scans labels and
 * reads the resulting message box text or control values.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using CS_Scale_Check_MC3100_WCF;
using Xunit;

namespace ScaleCheck.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// The JobTests constants map to the four known types, while labels with neither a
        /// recognised head nor the expected markers come back as "unknow", spelled exactly as the
        /// form returns it.
        /// </summary>
        [Theory]
        [InlineData(JobTests.Pack2D, "FG2D")]
        [InlineData(JobTests.Mat2D, "MC2D")]
        [InlineData(JobTests.Fg1D, "FG")]
        [InlineData(JobTests.Mc1D, "MC")]
        [InlineData("000201250M-2002", "FG")]
        [InlineData("A1001", "unknow")]
        [InlineData("000100125", "unknow")]
        public void LabelTypeComesFromTheHeadOrTheMarkers(string Label, string Type)
        {
            var CheckLabelType = typeof(Form1).GetMethod("CheckLabelType", BindingFlags.NonPublic | BindingFlags.Instance);
            // GetUninitializedObject skips the constructor, so the private method runs without
            // building the form or its controls.
            Assert.Equal(Type, CheckLabelType.Invoke(FormatterServices.GetUninitializedObject(typeof(Form1)), new object[] { Label }));
        }

        [Fact]
        public void EachDOStatusGivesItsMessage()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                // D/O 1001 is listed first so that its repeat at the end of the cases hits the
                // "already added" message.
                App.List(Main, "A", "1001");
                foreach (var Case in new[] {
                    new[] { "1002", "This D/O. is not Check on Loading yet." },
                    new[] { "9999", "Not Found This D/O." },
                    new[] { "1003", "This D/O. was already Checked by CSP51." },
                    new[] { "1004", "This D/O. was already Checked by CSP51." },
                    new[] { "1005", "This D/O. was already Checked." },
                    new[] { "1006", "Cannot Determine D/O Status." },
                    new[] { "1007", "Not Found This D/O." },
                    new[] { "1001", "This D/O. was already added to List." } })
                {
                    App.List(Main, "A", Case[0]);
                    Assert.Equal(Case[1], App.Message());
                }
                // The list held one D/O before the eight cases and holds two after them, so
                // exactly one of those cases adds a row.
                Assert.Equal("2", App.Text(Main.LblTotalItem));
            }
        }

        [Fact]
        public void ScannedDOWithABranchNotInTheListLoadsThatBranch()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                App.List(Main, "A", "1001");
                // Branch A is selected, but the scanned D/O starts with C, and the assertions show
                // the combo switching to C.
                App.Scan("C1001");
                Assert.Equal("Not Found This D/O.", App.Message());
                Assert.Equal("C", App.Text(Main.CboBranch));
            }
        }

        [Fact]
        public void AMismatchClearsTheScreenAndMatchingFieldsPass()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                foreach (var Case in new[] {
                    new[] { "PACK2D;P1001;FG;x;x;x;SPCC;1.0X100X200;11;125;x;PN-01;BRACKET;x;x;x", "This Pack No. [P1001] have QTY Mismatch." },
                    new[] { "00120151P1002", "This Pack No. [P1002] have WT Mismatch." },
                    new[] { "PACK2D;P1001;FG;x;x;x;SPHC;1.0X100X200;10;125;x;PN-01;BRACKET;x;x;x", "This Pack No. [P1001] have SPEC Mismatch." },
                    new[] { "PACK2D;P1001;FG;x;x;x;SPCC;1.0X100X300;10;125;x;PN-01;BRACKET;x;x;x", "This Pack No. [P1001] have SIZE Mismatch." },
                    new[] { "PACK2D;P1001;FG;x;x;x;SPCC;1.0X100X200;10;125;x;PN-09;BRACKET;x;x;x", "This Pack No. [P1001] have PART-NO Mismatch." },
                    new[] { "PACK2D;P1001;FG;x;x;x;SPCC;1.0X100X200;10;125;x;PN-01;HINGE;x;x;x", "This Pack No. [P1001] have PART-NAME Mismatch." },
                    new[] { "00010001P9999", "Pack No. [P9999] Not Found in This D/O.\r\nPlease check ALL Pack again." } })
                {
                    // A mismatch clears the screen, so each case restarts the check on D/O 1001,
                    // and every case leaves the item total at 0.
                    App.StartCheck(Main, "1001");
                    App.Scan(Case[0]);
                    Assert.Equal(Case[1], App.Message());
                    Assert.Equal("0", App.Text(Main.LblTotalItem));
                }
                // Listing TB 2001 again before checking 1001 sets up the Mat 2D case, whose
                // quantity 4 is refused.
                App.List(Main, "TB", "2001");
                App.StartCheck(Main, "1001");
                App.Scan("MAT2D;M2001;x;x;SGCC;0.8X1219X2438;4;1500;x;C01;COIL");
                Assert.Equal("This Mat No. [M2001] have QTY Mismatch.", App.Message());

                App.List(Main, "TB", "2001");
                App.StartCheck(Main, "1001");
                App.Scan("PACK2D;P1001;TBC;x;x;x;SPCC;1.0X100X200;10;125;x;PN-09;HINGE;x;x;x");
                App.Scan(JobTests.Transfer2D);
                // This pack's part number and name differ from the PACK2D cases above, yet the
                // scan count reaching 2 shows both scans were accepted.
                App.Until(() => App.Text(Main.LblScanCount) == "2");
            }
        }

        [Fact]
        public void ARefusedSubmitShowsTheServersMessageAndNoSuccess()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                App.StartCheck(Main, "1001");
                App.Scan(JobTests.Pack2D);
                App.Scan(JobTests.Fg1D);
                App.Until(() => App.Get(Main, () => Main.BtnSubmit.Enabled));
                string ErrMsg = "";
                // Submitting through the service first changes the D/O's status, so the later
                // button click is refused by the server.
                Assert.True(App.Service.SCALE_CH_Submit("A1001", "U002", ref ErrMsg));
                App.Do(Main, () => Main.BtnSubmit.PerformClick());
                App.Message(DialogResult.Yes);
                Assert.Equal("D/O [A1001] cannot be submitted, its status is SCALE_CHECK_OK.", App.Message());
                Assert.False(App.Get(Main, () => Main.BtnSubmit.Enabled));
                // After the refusal no message box may remain open, which shows no success dialog
                // followed.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), F => F.GetType().Name == "MessageBoxForm");
            }
        }
    }
}
