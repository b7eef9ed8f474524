/*
 * Drives the add-in through its menu captions against a real RichTextBox, Panel and Form, then
 * checks the editor text or the dialog it opens. Each test gets a fresh form, editor, service and
 * add-in, and Dispose closes the form afterwards. Commands that open a modal dialog are run
 * through WithDialog, which waits on a timer for that dialog and hands it to the test. Parallel
 * runs are turned off because WithDialog scans the process-wide Application.OpenForms, so one test
 * could otherwise pick up another test's dialog.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Bradalia.Libone.Plugin;
using Bradalia.Libone.Plugin.CommonTools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bradalia.Libone.Plugin.Tests
{
    /// <summary>
    /// Each test loads the add-in as the editor does: a RichTextBox inside a Panel inside a Form,
    /// and the add-in handed a service for them.
    /// </summary>
    public class PlugInTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these controls and the add-in are never
        /// shared between tests.
        /// </summary>
        private readonly Form form = new Form();
        private readonly RichTextBox editor = new RichTextBox();
        private readonly LOPlugInService service;
        private readonly ILOEditorPlugIn plugin = new LOOfficialPlugIn();

        public PlugInTests()
        {
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            this.editor.Dock = DockStyle.Fill;
            panel.Controls.Add(this.editor);
            this.form.Controls.Add(panel);
            this.form.Show();
            this.service = new LOPlugInService(this.editor, this.form);
            this.plugin._SetPluginService(this.service);
        }

        public void Dispose()
        {
            this.form.Dispose();
        }

        private void Run(string caption)
        {
            // Matches the first command whose caption starts with the given text, so a test can
            // pass only the leading words of a caption; if nothing matches, null is passed to
            // ExecuteCommand.
            this.plugin.ExecuteCommand(Array.Find(this.plugin.GetCommands(), c => c.StartsWith(caption)));
        }

        private void Select(string text, string part)
        {
            this.editor.Text = text;
            // Selects the first occurrence of part: for "ab XX cd" and "XX" that is start 3,
            // length 2. part must occur in text, since IndexOf would otherwise give -1.
            this.editor.Select(text.IndexOf(part), part.Length);
        }

        /// <summary>Runs a command that opens a modal dialog and hands the dialog to onDialog.</summary>
        private void WithDialog(Action command, Action<Form> onDialog)
        {
            Form seen = null;
            // A WinForms timer ticks on the UI thread, and command() blocks inside the dialog's
            // modal message loop, so the ticks still arrive while the dialog is open.
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // Any visible form other than the main form counts as the dialog. The
                        // timer is stopped first so that onDialog runs only once.
                        if (f != this.form && f.Visible)
                        {
                            timer.Stop();
                            seen = f;
                            onDialog(f);
                            return;
                        }
                    }
                };
                timer.Start();
                command();
            }
            // If the command shows no dialog, command() returns without any tick finding one, seen
            // stays null and the test fails here.
            Assert.NotNull(seen);
        }

        /// <summary>Returns the caption and message of the message box that the command shows.</summary>
        private string[] Alert(string caption)
        {
            string[] alert = null;
            this.WithDialog(() => this.Run(caption), f =>
            {
                // The message text is read from a private field named msgbox_text, and the caption
                // from the form's Text. Closing the form lets the command return.
                FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                alert = new string[] { f.Text, (string)message.GetValue(f) };
                f.Close();
            });
            return alert;
        }

        private static Control Find(Form dialog, string name)
        {
            // Searches nested controls as well and throws if no control has that name.
            return dialog.Controls.Find(name, true)[0];
        }

        [Fact]
        public void PluginInfoGivesTheMenuAndInfo()
        {
            PluginInfo info = this.plugin.GetPluginInfo();
            Assert.Equal("常用工具集(&T)", info.Name);
            Assert.Equal("样例工作室(BradaLia), 1.1, 2008-11-24", info.Info);
            Assert.Equal(8, this.plugin.GetCommands().Length);
            // A null field comes out as empty text between the separators.
            Assert.Equal("A, , D", new PluginInfo("N", "A", null, "D").Info);
        }

        [Fact]
        public void ServiceSelectionEndIsStartPlusLength()
        {
            this.service.SetEditorText("0123456789");
            this.service.SetSelectionStart(4);
            this.service.SetSelectionLength(3);
            // The selection covers characters 4 to 6, so it ends at 4 + 3 = 7.
            Assert.Equal(7, this.service.GetSelectionEnd());
            Assert.Equal("456", this.service.GetSelectedText());
        }

        [Fact]
        public void CountWordsCountsTheSelection()
        {
            // The selection "a中 b，" has five characters: a, the space and b count as Western, 中
            // and ， as non-Western, and only 中 as a Chinese character.
            this.Select("xy a中 b，z", "a中 b，");
            string[] alert = this.Alert("字数统计");
            Assert.Equal("所选文本字数统计结果", alert[0]);
            // The leading "\r\n" lets this line match even when it opens the message.
            Assert.Contains("\r\n西欧字符               3\r\n", "\r\n" + alert[1]);
            Assert.Contains("\r\n非西欧字符             2\r\n", alert[1]);
            Assert.Contains("\r\n中文汉字               1\r\n", alert[1]);
            Assert.Contains("\r\n总的字符（计空格）     5\r\n", alert[1]);
        }

        [Fact]
        public void CountWordsCoversTheWholeNoteWithoutASelection()
        {
            this.editor.Text = new string('a', 1024);
            string[] alert = this.Alert("字数统计");
            Assert.Equal("全文字数统计结果", alert[0]);
            // 1024 bytes are still shown in bytes, while 2000 bytes are shown as 2000 / 1024 =
            // 1.953, which appears as 1.95 KB.
            Assert.Contains("纯文本.TXT          1024 字节\r\n", alert[1]);

            this.editor.Text = new string('a', 2000);
            Assert.Contains("纯文本.TXT          1.95 KB\r\n", this.Alert("字数统计")[1]);
        }

        [Fact]
        public void InsertDateTimeInsertsTheChosenFormat()
        {
            this.Select("ab XX cd", "XX");
            string chosen = null;
            int count = 0;
            this.WithDialog(() => this.Run("插入日期和时间"), dialog =>
            {
                ListBox list = (ListBox)Find(dialog, "lbx_dateTime");
                count = list.Items.Count;
                list.SelectedIndex = 4;
                chosen = list.Items[4].ToString();
                ((Button)Find(dialog, "btn_ok")).PerformClick();
            });
            Assert.Equal(11, count);
            // The chosen entry replaces the selected "XX".
            Assert.Equal("ab " + chosen + " cd", this.editor.Text);
        }

        [Fact]
        public void InsertDateTimeTakesTheFirstWhenNoneIsChosenAndCancelChangesNothing()
        {
            this.Select("ab XX cd", "XX");
            string first = null;
            this.WithDialog(() => this.Run("插入日期和时间"), dialog =>
            {
                ListBox list = (ListBox)Find(dialog, "lbx_dateTime");
                // No entry is selected, so the first entry is expected in the text.
                first = list.Items[0].ToString();
                // A double-click on the list acts as OK.
                typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            });
            Assert.Equal("ab " + first + " cd", this.editor.Text);

            // Cancel must leave the text from the first insertion unchanged.
            this.WithDialog(() => this.Run("插入日期和时间"), dialog => ((Button)Find(dialog, "btn_cancel")).PerformClick());
            Assert.Equal("ab " + first + " cd", this.editor.Text);
        }

        [Fact]
        public void ChineseConversionChangesOnlyTheSelection()
        {
            this.Select("简体中文汉字 ok", "简体中文汉字");
            this.Run("转换为繁体");
            Assert.Equal("簡體中文漢字 ok", this.editor.Text);

            // Selects the same six characters again, which now hold the traditional form.
            this.editor.Select(0, 6);
            this.Run("转换为简体");
            Assert.Equal("简体中文汉字 ok", this.editor.Text);
        }

        [Fact]
        public void CaseConversionChangesOnlyTheSelection()
        {
            this.Select("abc DEF ghi", "c DEF g");
            this.Run("转换为大写");
            // Only "c DEF g" changes, so the c and g next to the selection are the only letters
            // that become upper case.
            Assert.Equal("abC DEF Ghi", this.editor.Text);

            this.editor.Select(2, 7);
            this.Run("转换为小写");
            Assert.Equal("abc def ghi", this.editor.Text);
        }

        [Fact]
        public void ConversionOfAnEmptySelectionShowsThePrompt()
        {
            // Without a selection, each command must show the prompt and leave the text as it was.
            this.editor.Text = "abc 简体";
            foreach (string command in new string[] { "转换为大写", "转换为繁体" })
            {
                string[] alert = this.Alert(command);
                Assert.Equal("请首先在编辑器中选中需要转换的文本", alert[1]);
                Assert.Equal("abc 简体", this.editor.Text);
            }
        }

        [Fact]
        public void ToolbarButtonsRunTheirCommandsAndCloseTheStrip()
        {
            this.Run("显示快捷工具栏");
            // The strip is expected to be the last control added to the form.
            ToolStrip strip = (ToolStrip)this.form.Controls[this.form.Controls.Count - 1];
            string[] captions = new string[strip.Items.Count];
            for (int i = 0; i < captions.Length; i++)
            {
                captions[i] = strip.Items[i].Text;
            }
            Assert.Equal(new string[] { "×", "字数", "日期", "繁体", "简体", "大写", "小写", "工具", "帮助" }, captions);

            this.Select("abc", "b");
            ((ToolStripButton)strip.Items[5]).PerformClick();
            Assert.Equal("aBc", this.editor.Text);

            ((ToolStripButton)strip.Items[0]).PerformClick();
            Assert.True(strip.IsDisposed);
        }

        [Fact]
        public void HelpGoesOnWhereNoBrowserStarts()
        {
            // Passes as long as the help command returns without throwing.
            this.Run("插件在线帮助");
        }
    }
}
