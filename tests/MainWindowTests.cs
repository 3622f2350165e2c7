using System;
using System.IO;
using System.Linq;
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
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                Assert.Equal(dir, fw.getCurrentFolder());
                string[] names = fw.getAllFileName().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "sub", "a.dat", "b.txt" }, names.Skip(1));
                Assert.NotEmpty(main.Controls.OfType<DriveButton>());
                Assert.NotNull(Ui.Get<PictureBox>(main, "pictBox").Image);
                Assert.StartsWith("..", Ui.Get<Label>(main, "label_Info").Text);
                Assert.Contains("全 3 項目", Ui.Get<Label>(main, "label_State").Text);
                main.Close();
            });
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
                main.processKey(Keys.Up);
                Assert.Equal("a.txt", Ui.CursorName(fw));
                main.processKey(Keys.Up);
                Assert.Equal("sub", Ui.CursorName(fw));
                main.processKey(Keys.Enter);
                Assert.Equal(Path.Combine(dir, "sub"), fw.getCurrentFolder());
                Assert.Equal("..", Ui.CursorName(fw));
                main.processKey(Keys.Enter);
                Assert.Equal(dir, fw.getCurrentFolder());
                Assert.Equal("sub", Ui.CursorName(fw));
                main.Close();
            });
        }

        [Fact]
        public void MakeDirCreatesTheFolderInsideTheCurrentOne()
        {
            string dir = Ui.NewDir();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.Expect<Form_MsgBoxText>(f => { Ui.Get<TextBox>(f, "txt_Input").Text = "new"; Ui.Click(f, "btn_OK"); });
                Ui.FileWin(main).showMakeDirDialog();
                Assert.True(Directory.Exists(Path.Combine(dir, "new")));
                Assert.Equal("new", Ui.CursorName(Ui.FileWin(main)));
                main.Close();
            });
        }
    }
}
