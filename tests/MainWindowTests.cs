/*
 * Tests the main window: the first listing when the program starts from a command line, cursor
 * moves and folder changes, layout after resizing, and keys after a mouse click on a button. The
 * start test goes through Ui.RunProgram, so Program.Main runs on its own thread and the values
 * read there come back as strings. The other tests use Ui.StartMain inside Ui.Run. The last test
 * posts raw window messages through Mono's internal XplatUI by reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FilerApp.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartListsTheFolderWithDriveButtonsAndInfoLine()
        {
            string dir = Ui.NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            Ui.MakeFile(dir, "b.txt");
            Ui.MakeFile(dir, "a.dat");
            string[] shown = Ui.RunProgram(new[] { dir }, () =>
            {
                // whileShown runs on the program's UI thread, so the form can be read directly
                // from InternalSetting.
                MainForm main = InternalSetting.instance.baseWin;
                FileWindowInfo fw = Ui.FileWin(main);
                return new[]
                {
                    fw.getCurrentFolder(),
                    fw.getAllFileName(),
                    main.Controls.OfType<DriveButton>().Count().ToString(),
                    (Ui.Get<PictureBox>(main, "pictBox").Image != null).ToString(),
                    Ui.Get<Label>(main, "label_Info").Text,
                    Ui.Get<Label>(main, "label_State").Text,
                };
            });
            Assert.Equal(dir, shown[0]);
            // The first line of getAllFileName is a header and is skipped. The folder comes before
            // the files, and the files are in name order.
            Assert.Equal(new[] { "sub", "a.dat", "b.txt" }, shown[1].Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Skip(1));
            Assert.NotEqual("0", shown[2]);
            Assert.Equal("True", shown[3]);
            // At start the cursor is on "..", and the info line describes that item.
            Assert.StartsWith("..", shown[4]);
            // The count is 3, for sub, a.dat and b.txt; ".." is not counted.
            Assert.Contains("全 3 項目", shown[5]);
        }

        [Fact]
        public void CursorKeysEnterAFolderAndDotDotReturns()
        {
            string dir = Ui.NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            Ui.MakeFile(dir, "a.txt");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                // wrap-around: Up at ".." goes to the last item
                Ui.Key(main, Keys.Up);
                Assert.Equal("a.txt", Ui.CursorName(fw));
                Ui.Key(main, Keys.Up);
                Assert.Equal("sub", Ui.CursorName(fw));
                Ui.Key(main, Keys.Enter);
                Assert.Equal(Path.Combine(dir, "sub"), fw.getCurrentFolder());
                // Entering a folder puts the cursor on "..", and going back puts it on the folder
                // just left.
                Assert.Equal("..", Ui.CursorName(fw));
                Ui.Key(main, Keys.Enter);
                Assert.Equal(dir, fw.getCurrentFolder());
                Assert.Equal("sub", Ui.CursorName(fw));
                main.Close();
            });
        }

        [Fact]
        public void ResizeLaysTheListOutAgain()
        {
            string dir = Ui.NewDir();
            for (int i = 0; i < 60; i++)
            {
                Ui.MakeFile(dir, "f" + i.ToString("D2") + ".txt");
            }
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                PictureBox pict = Ui.Get<PictureBox>(main, "pictBox");
                main.ClientSize = new Size(500, 300);
                Application.DoEvents();
                Size small = pict.Size;
                // After each resize, the drawing image is at least as big as the picture box that
                // shows it.
                Assert.True(pict.Image.Width >= small.Width && pict.Image.Height >= small.Height);
                // a window lower than one row: the list keeps one row and the cursor still moves
                main.ClientSize = new Size(500, 20);
                Application.DoEvents();
                Ui.Key(main, Keys.Down);
                // Starting from "..", Down reaches f00.txt, the first file in name order.
                Assert.Equal("f00.txt", Ui.CursorName(Ui.FileWin(main)));
                main.ClientSize = new Size(900, 600);
                Application.DoEvents();
                Assert.True(pict.Width > small.Width && pict.Height > small.Height);
                Assert.True(pict.Image.Width >= pict.Width && pict.Image.Height >= pict.Height);
                main.Close();
            });
        }

        // A click on "設定", then Space typed to the window with the focus: it selects and opens nothing
        [Fact]
        public void SpaceAfterAClickOnTheSettingsButtonOnlySelects()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "a.txt");
            // main is declared outside the step so that the second Run can check it and close it.
            MainForm main = null;
            Ui.Run(() =>
            {
                main = Ui.StartMain(dir);
                Ui.CursorTo(main, "a.txt");
                // The click opens the settings dialog, which is answered with Cancel. If the
                // dialog did not open, Run would fail on the unused answer.
                Ui.Expect<Form_AppSetting>(f => f.DialogResult = DialogResult.Cancel);
                Button btn = Ui.Get<Button>(main, "btn_Setting");
                // A posted button-down and button-up pass through the message loop the way a real
                // click does.
                post(btn.Handle, 0x201, 1, 0x50005);
                post(btn.Handle, 0x202, 0, 0x50005);
                Application.DoEvents();
                // the window manager gives the main window its focus back
                post(main.Handle, 0x7, 0, 0);
                Application.DoEvents();
                // The focus is read after the focus message, so the Space keys go to whichever
                // control holds the focus then.
                IntPtr focus = (IntPtr)xplatUI.GetMethod("GetFocus", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                post(focus, 0x100, (int)Keys.Space, 0);
                post(focus, 0x101, (int)Keys.Space, 0);
            });
            // the keys go through the program's message loop once the step has ended
            Ui.Run(() =>
            {
                // No settings dialog is open and exactly one item is selected, so Space selected
                // the item and did not press the button again.
                Assert.Empty(Application.OpenForms.OfType<Form_AppSetting>());
                int num;
                long total;
                Ui.FileWin(main).getSelectedItemInfo(out num, out total);
                Assert.Equal(1, num);
                main.Close();
            });
        }

        /// <summary>
        /// Mono's internal window-system class, found by name in the assembly that holds Control.
        /// </summary>
        private static readonly Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");

        // A message as the window system posts it, through Mono's XplatUI (WM_LBUTTONDOWN, WM_LBUTTONUP,
        // WM_SETFOCUS, WM_KEYDOWN, WM_KEYUP)
        private static void post(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            Type msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            MethodInfo mi = xplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
            // PostMessage takes the internal Msg enum, so the message number is converted with
            // Enum.ToObject before the call.
            mi.Invoke(null, new object[] { hWnd, Enum.ToObject(msgType, msg), (IntPtr)wParam, (IntPtr)lParam });
        }
    }
}
