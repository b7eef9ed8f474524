/*
 * An editor plugin offering text tools: character and byte counts, date or time insertion,
 * simplified/traditional Chinese and upper/lower case conversion of the selection, a quick toolbar
 * and a help link. The host must hand over the plugin service through _SetPluginService before any
 * command runs, because every command reads or writes editor text through it. GetCommands supplies
 * the menu labels, and ExecuteCommand maps a chosen label back to its private handler. Toolbar
 * buttons reuse that same path by storing the label in their tooltip. The four conversion commands
 * act only on the selection and stop with a hint when it is blank.
 */
using System;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// 插件示例【常用工具集】
/// 
/// 插件命令列表：
/// -----------------------
/// string[] GetCommands()
/// 返回可用的命令，出现在插件菜单中
/// 
/// -----------------------
/// void ExecuteCommand(string name)
/// 处理插件命令，点击插件菜单项时调用
/// 
/// 菜单组织顺序定义如下：
/// 统计字数:完成对当前编辑的文章所占用的存储空间及字符的统计数量并显示；
/// 插入日期和时间:选择框选择要插入的日期和时间格式后插入到编辑框中；
/// 繁体转换:将所选中的文章的简体中文汉字转换为繁体中文汉字
/// 简体转换:将所选中的文章的繁体中文汉字转换为简体中文汉字
/// 大写转换:将所选中的文章的小写字母转换为大写字母；
/// 小写转换:将所选中的文章的大写字母转换为小写字母；
/// 显示工具栏:将插件的工具集按钮显示在笔记编辑窗口的工具栏上，方便快捷的使用。
/// 帮助:访问插件的帮助页面
/// </summary>
namespace Bradalia.Libone.Plugin.CommonTools
{
    public class LOOfficialPlugIn : ILOEditorPlugIn
    {
        /// <summary>
        /// Each constant is both the visible menu label and the key matched in ExecuteCommand and
        /// stored in toolbar tooltips, so editing its text changes all three together.
        /// </summary>
        private const string Command_CountWords = "字数统计(&W)";
        private const string Command_InsertDateTime = "插入日期和时间(&D)...";
        private const string Command_ConvertToTraditionalChinese = "转换为繁体(&T)";
        private const string Command_ConvertToSimplifiedChinese = "转换为简体(&S)";
        private const string Command_UpperCase = "转换为大写(&U)";
        private const string Command_LowerCase = "转换为小写(&L)";
        private const string Command_ShowAsToolBar = "显示快捷工具栏(&B)";
        private const string Command_Help = "插件在线帮助(&H)";

        /// <summary>
        /// 编辑器插件服务对象
        /// </summary>
        private LOPlugInService PluginService = null;

        /// <summary>
        /// The quick toolbar, kept so that it is shown only once
        /// </summary>
        private ToolStrip ToolBar = null;

        /// <summary>
        /// 设置编辑器插件服务对象
        /// 在插件管理器加载插件时调用，调用过程对插件开发者隐藏
        /// </summary>
        /// <param name="pluginService"></param>
        public void _SetPluginService(LOPlugInService pluginService)
        {
            this.PluginService = pluginService;
        }
        /// <summary>
        /// 返回插件的名称（top menu）、开发者、版本、发布日期和备注信息等
        /// </summary>
        /// <returns>插件名称、开发者、版本及发布日期</returns>
        public PluginInfo GetPluginInfo()
        {
            return new PluginInfo("常用工具集(&T)", "样例工作室(BradaLia)", "1.1", "2008-11-24");
        }

        /// <summary>
        /// 返回插件所支持的命令
        /// </summary>
        /// <returns>插件支持的命令</returns>
        public string[] GetCommands()
        {
            // This order sets the menu order and also the toolbar button order, where each
            // position is paired with the captions array in _ShowAsToolBar.
            string[] commands = { Command_CountWords, Command_InsertDateTime, 
                Command_ConvertToTraditionalChinese, Command_ConvertToSimplifiedChinese, 
                Command_UpperCase, Command_LowerCase, Command_ShowAsToolBar, Command_Help };
            return commands;
        }

        /// <summary>
        /// 执行插件的命令
        /// </summary>
        /// <param name="name">命令名称</param>
        public void ExecuteCommand(string name)
        {
            // A label matching no case is ignored without any message.
            switch (name)
            {
                case Command_CountWords:
                    this._CountWords();
                    break;
                case Command_InsertDateTime:
                    this._insertDateTime();
                    break;
                case Command_ConvertToTraditionalChinese:
                    this._ConvertToTraditionalChinese();
                    break;
                case Command_ConvertToSimplifiedChinese:
                    this._ConvertToSimplifiedChinese();
                    break;
                case Command_UpperCase:
                    this._UpperCase();
                    break;
                case Command_LowerCase:
                    this._LowerCase();
                    break;
                case Command_ShowAsToolBar:
                    this._ShowAsToolBar();
                    break;
                case Command_Help:
                    this._help();
                    break;
            }
        }

        /// <summary>
        /// 字数统计功能
        /// </summary>
        private void _CountWords()
        {
            // An empty selection, tested exactly rather than trimmed, switches the count to the
            // whole editor text and RTF and changes the title of the result box.
            string text = this.PluginService.GetSelectedText();
            string rtf = this.PluginService.GetSelectedRtf();
            string tips = "所选文本字数统计结果";
            if (text.Equals(String.Empty))
            {
                text = this.PluginService.GetEditorText();
                rtf = this.PluginService.GetEditorRtf();
                tips = "全文字数统计结果";
            }
            int SBC = 0, DBC = 0;
            foreach (char c in text)
            {
                // Characters above code 255 go into one total and all others into the other, so
                // the two totals always add up to text.Length.
                if (c > 255) { SBC++; } else { DBC++; }
            }

            StringBuilder sb = new StringBuilder();
            // The punctuation and Chinese character counts come from separate regex matches and
            // overlap the two totals above. The no-space count removes both the ASCII space and
            // the full-width space. Byte sizes use Encoding.Default, so they depend on the
            // system's default encoding.
            sb.Append("西欧字符               ").Append(DBC).Append("\r\n")
                .Append("非西欧字符             ").Append(SBC).Append("\r\n")
                .Append("西欧标点符号           ")
                .Append(System.Text.RegularExpressions.Regex.Matches(text,
                    @"[!""#$%&'()*+,-./:;<=>?~`@^|_\\]").Count).Append("\r\n")
                .Append("非西欧标点符号         ")
                .Append(System.Text.RegularExpressions.Regex.Matches(text,
                    @"[！“”＃￥%＆‘’（）＊＋－。、：；＜＝＞？￣｜＿]").Count).Append("\r\n")
                .Append("中文汉字               ")
                .Append(System.Text.RegularExpressions.Regex.Matches(text, @"[一-龥]").Count).Append("\r\n")
                .Append("总的字符（计空格）     ").Append(text.Length).Append("\r\n")
                .Append("总的字符（不计空格）   ")
                .Append(System.Text.RegularExpressions.Regex.Replace(text, @"[ 　]", "").Length)
                .Append("\r\n").Append("总字节数               ").Append("\r\n").Append("   纯文本.TXT          ")
                .Append(this._getBytes(Encoding.Default.GetBytes(text).Length)).Append("\r\n")
                .Append("   富文本.RTF          ")
                .Append(this._getBytes(Encoding.Default.GetBytes(rtf).Length));

            PluginService.Alert(sb.ToString(), tips);
        }

        /// <summary>
        /// 插入日期和时间
        /// </summary>
        private void _insertDateTime()
        {
            // The dialog is modal over the editor's parent form and is disposed only after
            // DateValue has been read. Cancel leaves the editor unchanged.
            DateTimeFormatDialog dialog = new DateTimeFormatDialog();
            DialogResult result = dialog.ShowDialog(PluginService.GetParentForm());
            if (result.Equals(DialogResult.OK))
            {
                PluginService.SetSelectedText(dialog.DateValue);
            }
            dialog.Dispose();
        }

        /// <summary>
        /// 将选中的文本框内的简体中文转换为繁体中文
        /// </summary>
        private void _ConvertToTraditionalChinese()
        {
            string toConvert = PluginService.GetSelectedText();
            if (!this._checkEmpty(toConvert, true)) { return; }
            // The converted string replaces the whole selection.
            toConvert = Microsoft.VisualBasic.Strings.StrConv(toConvert, Microsoft.VisualBasic.VbStrConv.TraditionalChinese, 0);
            PluginService.SetSelectedText(toConvert);
        }

        /// <summary>
        /// 将选中的文本框内的繁体中文转换为简体中文
        /// </summary>
        private void _ConvertToSimplifiedChinese()
        {
            string toConvert = PluginService.GetSelectedText();
            if (!this._checkEmpty(toConvert, true)) { return; }
            toConvert = Microsoft.VisualBasic.Strings.StrConv(toConvert, Microsoft.VisualBasic.VbStrConv.SimplifiedChinese, 0);
            PluginService.SetSelectedText(toConvert);
        }

        /// <summary>
        /// 将选中的文本全部变为大写
        /// </summary>
        private void _UpperCase()
        {
            string toConvert = PluginService.GetSelectedText();
            if (!this._checkEmpty(toConvert, true)) { return; }
            // ToUpper and ToLower follow the current culture's casing rules.
            toConvert = toConvert.ToUpper();
            PluginService.SetSelectedText(toConvert);
        }

        /// <summary>
        /// 将选中的文本全部转换为小写
        /// </summary>
        private void _LowerCase()
        {
            string toConvert = PluginService.GetSelectedText();
            if (!this._checkEmpty(toConvert, true)) { return; }
            toConvert = toConvert.ToLower();
            PluginService.SetSelectedText(toConvert);
        }

        /// <summary>
        /// 显示工具栏
        /// </summary>
        private void _ShowAsToolBar()
        {
            // While the toolbar is shown, choosing the command again, including from its own
            // button, does nothing; once closed it is built anew.
            if (this.ToolBar != null && !this.ToolBar.IsDisposed) { return; }
            ToolStrip toolStrip = new ToolStrip();
            // The strip is stored in ToolBar before it is shown, so the guard above detects it on
            // the next call.
            this.ToolBar = toolStrip;
            string[] commands = this.GetCommands();
            ToolStripButton tsb = new ToolStripButton("×");
            tsb.ToolTipText = "关闭";
            tsb.Click += new EventHandler(_exitClick);
            // The close button carries its strip in Tag so _exitClick can dispose it. Disposal
            // makes IsDisposed true, which is what lets the command build a new bar later.
            tsb.Tag = toolStrip;
            toolStrip.Items.Add(tsb);

            int counter = 1;
            // Captions are taken by position (counter - 1), so this array must have at least as
            // many entries as GetCommands returns, currently eight. A ninth command without a
            // caption would throw IndexOutOfRangeException.
            string[] words = { "字数", "日期", "繁体", "简体", "大写", "小写", "工具", "帮助" };
            foreach (string command in commands)
            {
                tsb = new ToolStripButton(counter.ToString());
                tsb.Text = words[counter - 1];
                // The tooltip holds the exact command label that _tsmiClick passes to
                // ExecuteCommand. As a result, the toolbar's own toolbar button calls
                // _ShowAsToolBar, which returns at once while this bar exists.
                tsb.ToolTipText = command;
                tsb.Click += new EventHandler(_tsmiClick);
                toolStrip.Items.Add(tsb);
                counter++;
            }

            PluginService.AddEditorToolbar(toolStrip);
            toolStrip.Dock = DockStyle.Top;
        }

        /// <summary>
        /// 关闭点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _exitClick(object sender, EventArgs e)
        {
            ((ToolStrip)((ToolStripButton)sender).Tag).Dispose();
        }

        /// <summary>
        /// 工具栏菜单Click事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tsmiClick(object sender, EventArgs e)
        {
            // Works only because the tooltip text was set to a command label in _ShowAsToolBar.
            this.ExecuteCommand(((ToolStripButton)sender).ToolTipText);
        }

        /// <summary>
        /// 打开帮助页面
        /// </summary>
        private void _help()
        {
            // Any exception from starting the process is swallowed, so a failed launch ends the
            // command without any message.
            try
            {
                System.Diagnostics.Process.Start("http://www.bradalia.example/products/libone/help/plugin/");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取字节数的友好显示文本
        /// </summary>
        /// <param name="bytesLen"></param>
        /// <returns></returns>
        private string _getBytes(int bytesLen)
        {
            // Sizes up to and including 1024 stay in bytes. Larger sizes are shown in KB rounded
            // to two decimals, so 2560 gives "2.5 KB".
            if (bytesLen > 1024)
            {
                Double bytesKB = bytesLen / 1024d;
                return Math.Round(bytesKB, 2) + " KB";
            }
            else
            {
                return bytesLen + " 字节";
            }
        }

        private bool _checkEmpty(string txt2Check, bool showTipWin)
        {
            // Trim makes a whitespace-only selection count as empty. Every caller passes true, so
            // the user always sees the hint before the command returns without changing anything.
            if (txt2Check.Trim().Equals(string.Empty))
            {
                if (showTipWin)
                {
                    this.PluginService.Alert("请首先在编辑器中选中需要转换的文本", "提示");
                }
                return false;
            }
            return true;
        }
    }
}
