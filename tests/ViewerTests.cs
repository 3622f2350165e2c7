/*
 * Drives the picture viewer end to end through the Ui helper. It checks the command lines that key
 * presses in the main file list start the external viewer with, how the viewer form steps through
 * a list and reopens the last one, and how the zoom mode chosen in the settings screens changes
 * the drawn rectangle. Each test builds its pictures in a fresh directory and runs its forms
 * inside Ui.Run. Settings and history are saved to shared stores (ViewerSetting, ViewerHist,
 * AppSetting.instance), so later steps depend on what earlier steps wrote.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FilerApp.Tests
{
    public class ViewerTests
    {
        /// <summary>
        /// Writes a w by h PNG filled with one colour at dir/name and returns the full path;
        /// Ui.MakeFile is used instead where a file that is not a picture is needed.
        /// </summary>
        private static string makeImage(string dir, string name, int w, int h)
        {
            string path = Path.Combine(dir, name);
            // Needed for names such as "pics/c.png", since saving into a missing folder would
            // fail.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Orange);
                }
                bmp.Save(path, ImageFormat.Png);
            }
            return path;
        }

        [Fact]
        public void PictViewerKeysStartTheViewerOnTheSelectionOrTheLastList()
        {
            Ui.EnsureEntryAssembly();
            string dir = Ui.NewDir();
            makeImage(dir, "a.png", 10, 10);
            makeImage(dir, "b.png", 10, 10);
            makeImage(dir, "pics/c.png", 10, 10);
            makeImage(dir, "pics/b.png", 10, 10);
            List<string> cmds = new List<string>();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                // Per cmds[0], P here is expected to pass the two top-level pictures in name
                // order, so pics/c.png is not included.
                Ui.Key(main, Keys.End);
                Ui.Key(main, Keys.P);
                cmds.Add(Ui.WaitProcess("ValriZo.exe", "-M"));

                // a selected folder brings its files in name order
                Ui.Key(main, Keys.End);
                Ui.CursorTo(main, "pics");
                Ui.Key(main, Keys.P);
                cmds.Add(Ui.WaitProcess("ValriZo.exe", "-M"));

                // The history names a.png as the last list. With resume on, Shift+P should send
                // only -H and leave the history to the viewer. With resume off it falls back to -M
                // with the pics listing, matching cmds[1], because the cursor is still on pics.
                new ViewerHist { LastFiles = { Path.Combine(dir, "a.png") } }.SaveData();
                new ViewerSetting { viewerImgUseResume = true }.SaveData();
                Ui.Key(main, Keys.P | Keys.Shift);
                cmds.Add(Ui.WaitProcess("ValriZo.exe", "-H"));
                new ViewerSetting { viewerImgUseResume = false }.SaveData();
                Ui.Key(main, Keys.P | Keys.Shift);
                cmds.Add(Ui.WaitProcess("ValriZo.exe", "-M"));

                // With the default-viewer flag set, V on one file is expected to pass just that
                // file as -V: with its full path.
                AppSetting.instance.isUseDefViewer = true;
                Ui.CursorTo(main, "b.png");
                Ui.Key(main, Keys.V);
                cmds.Add(Ui.WaitProcess("ValriZo.exe", "-V:"));
                main.Close();
            });
            // Every expectation ends in a space because each argument in a captured command line
            // is followed by one.
            Assert.EndsWith("ValriZo.exe -M a.png b.png ", cmds[0]);
            Assert.EndsWith("ValriZo.exe -M pics/b.png pics/c.png ", cmds[1]);
            Assert.EndsWith("ValriZo.exe -H ", cmds[2]);
            Assert.EndsWith("ValriZo.exe -M pics/b.png pics/c.png ", cmds[3]);
            Assert.EndsWith("ValriZo.exe -V:" + Path.Combine(dir, "b.png") + " ", cmds[4]);
        }

        [Fact]
        public void ViewerStepsThroughPicturesAndReopensTheLastList()
        {
            string dir = Ui.NewDir();
            makeImage(dir, "one.png", 40, 30);
            makeImage(dir, "two.png", 20, 20);
            Ui.MakeFile(dir, "three.png", "not a picture");
            string cwd = Environment.CurrentDirectory;
            Ui.Run(() =>
            {
                // The names given with -M are relative and meant to be read from dir, so the
                // current directory is switched only for this call and restored in finally, even
                // if the call or the cast throws.
                Environment.CurrentDirectory = dir;
                Form_ImageViewer viewer;
                try
                {
                    viewer = (Form_ImageViewer)Program.createStartForm(new[] { "-M", "one.png", "two.png", "three.png" });
                }
                finally
                {
                    Environment.CurrentDirectory = cwd;
                }
                viewer.Show();
                Assert.StartsWith("one.png (1/3)", viewer.Text);
                Assert.Equal(40, Ui.Get<Image>(viewer, "image").Width);
                // Right and Space each step one picture forward, from 1/3 to 3/3. three.png holds
                // text, so the title still counts it while image stays null.
                Ui.Key(viewer, Keys.Right);
                Ui.Key(viewer, Keys.Space);
                Assert.StartsWith("three.png (3/3)", viewer.Text);
                Assert.Null(Ui.Get<Image>(viewer, "image"));
                // PageDown on the last entry stays at 3/3 rather than wrapping.
                Ui.Key(viewer, Keys.PageDown);
                Assert.StartsWith("three.png (3/3)", viewer.Text);
                Ui.Key(viewer, Keys.Left);
                Assert.StartsWith("two.png (2/3)", viewer.Text);
                // Escape disposes the viewer, and the list it showed is expected to be kept, since
                // the -H start below reopens at one.png (1/3).
                Ui.Key(viewer, Keys.Escape);
                Assert.True(viewer.IsDisposed);

                Form_ImageViewer again = (Form_ImageViewer)Program.createStartForm(new[] { "-H" });
                again.Show();
                Assert.StartsWith("one.png (1/3)", again.Text);
                again.Close();
                // -V: names a single file, so the list holds just one entry.
                Form_ImageViewer single = (Form_ImageViewer)Program.createStartForm(new[] { "-V:" + Path.Combine(dir, "two.png") });
                single.Show();
                Assert.StartsWith("two.png (1/1)", single.Text);
                single.Close();
            });
        }

        [Fact]
        public void ZoomModeFromTheSettingsScreenScalesThePicture()
        {
            string dir = Ui.NewDir();
            string big = makeImage(dir, "big.png", 3000, 2000);
            string small = makeImage(dir, "small.png", 30, 20);
            Dictionary<string, Rectangle> rects = new Dictionary<string, Rectangle>();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                // Each mode value is also used as the combo index. The Expect handlers answer the
                // dialogs that btn_Setting opens: they turn on the default viewer, open viewer
                // settings and pick the mode.
                foreach (int mode in new[] { Def.IMG_VIEW_ZOOM_AUTO, Def.IMG_VIEW_ZOOM_FIT, Def.IMG_VIEW_ZOOM_REAL })
                {
                    Ui.Expect<Form_AppSetting>(f =>
                    {
                        Ui.Get<CheckBox>(f, "chk_DefViewerUse").Checked = true;
                        Ui.Click(f, "btn_ViewerSet");
                        Ui.Click(f, "btn_OK");
                    });
                    Ui.Expect<Form_ViewerSetting>(f =>
                    {
                        Ui.Get<ComboBox>(f, "cmb_Zoom").SelectedIndex = mode;
                        Ui.Click(f, "btn_OK");
                    });
                    Ui.Click(main, "btn_Setting");
                    Form_ImageViewer viewer = (Form_ImageViewer)Program.createStartForm(new[] { "-M", big, small });
                    viewer.Show();
                    // The size is set after Show so that getDrawRect measures against a 600x400
                    // area.
                    viewer.ClientSize = new Size(600, 400);
                    rects[mode + "big"] = viewer.getDrawRect();
                    Ui.Key(viewer, Keys.Down);
                    rects[mode + "small"] = viewer.getDrawRect();
                    viewer.Close();
                }
                main.Close();
            });
            // Auto shrinks 3000x2000, which has the same 1.5 ratio as the area, to fill 600x400.
            // It leaves 30x20 at its real size, centred at (600-30)/2=285 and (400-20)/2=190. Fit
            // enlarges the small picture to fill the area, and Real keeps both original sizes.
            Assert.Equal(new Rectangle(0, 0, 600, 400), rects[Def.IMG_VIEW_ZOOM_AUTO + "big"]);
            Assert.Equal(new Rectangle(285, 190, 30, 20), rects[Def.IMG_VIEW_ZOOM_AUTO + "small"]);
            Assert.Equal(new Rectangle(0, 0, 600, 400), rects[Def.IMG_VIEW_ZOOM_FIT + "small"]);
            Assert.Equal(new Size(3000, 2000), rects[Def.IMG_VIEW_ZOOM_REAL + "big"].Size);
            Assert.Equal(new Size(30, 20), rects[Def.IMG_VIEW_ZOOM_REAL + "small"].Size);
        }
    }
}
