/*
 * Runs the program end to end against the data file with one App per test, from server entry to
 * submit. Each test drives it with clicks, Enter keys and scans, and answers every message box it
 * expects. App.Dispose closes whatever is still open. The expected totals come from the data: D/O
 * A1001 has two packs and TB2001 has three.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CS_Scale_Check_MC3100_WCF;
using Xunit;

namespace ScaleCheck.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Five scan texts of different layouts. Pack2D and Fg1D are A1001's two packs, since
        /// scanning both enables Submit after starting on 1001, and the other three cover TB2001's
        /// three rows.
        /// </summary>
        public const string Pack2D = "PACK2D;P1001;FG;x;x;x;SPCC;1.0X100X200;10;125;x;PN-01;BRACKET;x;x;x";
        public const string Fg1D = "00120150P1002";
        public const string Transfer2D = "PACK2D;TR;T2001;x;x;SPHC;1.2X50X100;5;60.5";
        public const string Mat2D = "MAT2D;M2001;x;x;SGCC;0.8X1219X2438;3;1500;x;C01;COIL";
        public const string Mc1D = "000201250M-2002-A";

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExitClosesTheProgram(bool AtUserID)
        {
            using (var App = new App())
            {
                var Select = App.Wait<SelectServerForm>();
                // With AtUserID false, EXIT is clicked on the server form. With it true, OK is
                // clicked there and then EXIT on the user form. Either way Main must return.
                App.Do(Select, () => { Select.TbxServer.Text = App.Server; (AtUserID ? Select.BtnOK : Select.BtnExit).PerformClick(); });
                if (AtUserID)
                {
                    var Input = App.Wait<InputUserForm>();
                    App.Do(Input, () => Input.BtnExit.PerformClick());
                }
                Assert.True(App.Closed());
            }
        }

        [Fact]
        public void StartRefusesEmptyAndUnknownUsersThenShowsTheMainScreen()
        {
            using (var App = new App())
            {
                var Select = App.Wait<SelectServerForm>();
                // Before any edit, the box shows Form1.DBServer as Load copied it.
                Assert.Equal("appserver.example", Select.TbxServer.Text);
                App.Do(Select, () => { Select.TbxServer.Text = App.Server; Select.BtnOK.PerformClick(); });
                var Input = App.Wait<InputUserForm>();
                // OK with an empty box is refused with a message, and the form stays open.
                App.Do(Input, () => Input.BtnOK.PerformClick());
                Assert.Equal("Please input User ID.", App.Message());
                App.Do(Input, () => Input.TbxUserID.Text = "U999");
                // Enter goes through the text box's own OnKeyDown, so this exercises the key
                // handler rather than the button.
                App.Raise(Input.TbxUserID, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal("User ID [U999] Not Found.", App.Message());
                App.Do(Input, () => { Input.TbxUserID.Text = "U002"; Input.BtnOK.PerformClick(); });
                var Main = App.Wait<Form1>();
                App.Until(() => App.Get(Main, () => Main.Barcode1.EnableScanner));
                // U002 rather than Start's default U001 shows that the accepted ID reaches the
                // main screen.
                Assert.Equal("U002", App.Text(Main.LblUserID));
                // LblSyncOn holds a time of day with two digits each for hours, minutes and
                // seconds.
                Assert.Matches(@"^\d\d:\d\d:\d\d$", App.Text(Main.LblSyncOn));
            }
        }

        [Fact]
        public void TypedDOsAreListedWithRunningItemNumbers()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                App.Do(Main, () => { Main.CboBranch.Text = "A"; Main.TbxDO.Text = "1001"; });
                // Enter in the D/O box lists the D/O as the List button does; A1001 brings 2 rows.
                App.Raise(Main.TbxDO, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal("2", App.Text(Main.LblTotalItem));
                App.List(Main, "TB", "2001");
                // Listing adds to the grid instead of replacing it: A1001's 2 rows plus TB2001's 3
                // make 5.
                Assert.Equal("5", App.Text(Main.LblTotalItem));
                for (int Again = 0; Again < 2; Again++)
                {
                    // Listing A1008 gives a message naming P1001 each time and adds no rows, since
                    // the grid checked below still has five.
                    App.List(Main, "A", "1008");
                    Assert.Contains("P1001", App.Message());
                }
                var Rows = App.Get(Main, () => ((DataTable)Main.DataGrid1.DataSource).Rows.Cast<DataRow>().ToList());
                // ITEM numbers run on across D/Os from 1 to 5, and DO_NO joins branch and number,
                // as in A1001.
                Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Rows.Select(R => R["ITEM"].ToString()));
                Assert.Equal(new[] { "A1001", "A1001", "TB2001", "TB2001", "TB2001" }, Rows.Select(R => R["DO_NO"].ToString()));
                Assert.True(App.Get(Main, () => Main.BtnStartCheck.Enabled));
            }
        }

        [Fact]
        public void ScannedDOsAreSplitIntoBranchAndNumber()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                // A scan fills both fields: TB2001 lists 3 rows under branch TB, and A1001 then
                // adds 2 more with 1001 in the D/O box.
                App.Scan("TB2001");
                App.Until(() => App.Text(Main.LblTotalItem) == "3");
                Assert.Equal("TB", App.Text(Main.CboBranch));
                App.Scan("A1001");
                App.Until(() => App.Text(Main.LblTotalItem) == "5");
                Assert.Equal("1001", App.Text(Main.TbxDO));
                // A branch without a number is reported as not found.
                App.Scan("A");
                Assert.Equal("Not Found This D/O.", App.Message());
            }
        }

        [Fact]
        public void StartCheckReadsScansAsPackLabels()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                App.StartCheck(Main, "1001");
                // Once checking starts, the D/O entry controls are all off.
                Assert.False(App.Get(Main, () => Main.BtnList.Enabled || Main.CboBranch.Enabled || Main.BtnStartCheck.Enabled));
                // The same D/O barcode is now read as a pack label and refused.
                App.Scan("A1001");
                Assert.Equal("Unknow Label Type.", App.Message());
            }
        }

        [Fact]
        public void EachLabelLayoutChecksItsPackAndTheLastEnablesSubmit()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                // With both D/Os listed there are 5 rows, so Submit waits for all five labels.
                App.List(Main, "TB", "2001");
                App.StartCheck(Main, "1001");
                foreach (string Label in new[] { Pack2D, Fg1D, Transfer2D, Mat2D })
                    App.Scan(Label);
                // Four labels of four layouts each count once, and Submit stays off while one row
                // is still unchecked.
                App.Until(() => App.Text(Main.LblScanCount) == "4");
                Assert.False(App.Get(Main, () => Main.BtnSubmit.Enabled));
                App.Scan(Mc1D);
                App.Until(() => App.Text(Main.LblScanCount) == "5");
                Assert.True(App.Get(Main, () => Main.BtnSubmit.Enabled));
                // A repeated label is refused with a message naming its pack, P1002 for Fg1D.
                App.Scan(Fg1D);
                Assert.Equal("Pack No. [P1002] was Checked.", App.Message());
            }
        }

        [Fact]
        public void SubmitMarksTheDOChecked()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                App.StartCheck(Main, "1001");
                App.Scan(Pack2D);
                App.Scan(Fg1D);
                // With only A1001 listed, its two labels complete the check.
                App.Until(() => App.Get(Main, () => Main.BtnSubmit.Enabled));
                App.Do(Main, () => Main.BtnSubmit.PerformClick());
                // The confirmation lists each D/O followed by a comma, and Yes sends the submit.
                Assert.Equal("Submit these D/O?\r\nA1001,", App.Message(DialogResult.Yes));
                Assert.Equal("Submit Successfully.", App.Message());
                App.Do(Main, () => Main.BtnClear.PerformClick());
                // Clear asks again, and Yes empties the table so the D/O can be listed anew.
                App.Message(DialogResult.Yes);
                App.List(Main, "A", "1001");
                // The service keeps the new status in memory for this App's run, so listing is
                // refused; a new App reloads the data file with the D/O unchecked.
                Assert.Equal("This D/O. was already Checked.", App.Message());
            }
        }

        [Fact]
        public void ClearAsksThenReturnsToDOEntry()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                App.StartCheck(Main, "1001");
                App.Scan(Pack2D);
                App.Until(() => App.Text(Main.LblScanCount) == "1");
                App.Do(Main, () => Main.BtnClear.PerformClick());
                // No keeps the table, and the scan count stays at 1.
                Assert.Equal("Clear All Data in Table?", App.Message(DialogResult.No));
                Assert.Equal("1", App.Text(Main.LblScanCount));
                App.Do(Main, () => Main.BtnClear.PerformClick());
                App.Message(DialogResult.Yes);
                // Yes empties the table and reopens D/O entry, and the next scan is read as a D/O
                // again.
                Assert.Equal("0", App.Text(Main.LblTotalItem));
                Assert.True(App.Get(Main, () => Main.TbxDO.Enabled && Main.BtnList.Enabled));
                App.Scan("A1001");
                App.Until(() => App.Text(Main.LblTotalItem) == "2");
            }
        }

        [Fact]
        public void ManualCheckOutRemovesTheCurrentRow()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                App.List(Main, "A", "1001");
                // The button is hidden, so clicks on it are raised through OnClick.
                Assert.False(App.Get(Main, () => Main.BtnManualCheckOut.Visible));
                // The Rows collection is held by reference, so its Count follows each removal.
                var Rows = App.Get(Main, () => ((DataTable)Main.DataGrid1.DataSource).Rows);
                for (int Left = 1; Left >= 0; Left--)
                {
                    App.Raise(Main.BtnManualCheckOut, "OnClick", EventArgs.Empty);
                    Assert.Equal("Are you Sure?", App.Message(DialogResult.Yes));
                    Assert.Equal(Left, App.Get(Main, () => Rows.Count));
                    // Each Yes removes one row, and Submit turns on only when none are left, after
                    // the second.
                    Assert.Equal(Left == 0, App.Get(Main, () => Main.BtnSubmit.Enabled));
                }
            }
        }

        [Fact]
        public void CloseTurnsTheScannerOffAndDisposesTheDialogs()
        {
            using (var App = new App())
            {
                var Main = App.Start();
                // Both dialogs are read on the UI thread before the main form closes.
                var Dialogs = App.Get(Main, () => new Form[] { CS_Scale_Check_MC3100_WCF.My.MyProject.Forms.SelectServerForm, CS_Scale_Check_MC3100_WCF.My.MyProject.Forms.InputUserForm });
                var Scanner = Main.Barcode1;
                App.Do(Main, Main.Close);
                Assert.True(App.Closed());
                // Closing the main form leaves its scanner disabled.
                Assert.False(Scanner.EnableScanner);
                // Both dialogs are disposed by the time the program has ended.
                Assert.All(Dialogs, Dialog => Assert.True(Dialog.IsDisposed));
            }
        }
    }
}
