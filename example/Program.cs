using System;
using System.Windows.Forms;
using Bradalia.Libone.Plugin;
using Bradalia.Libone.Plugin.CommonTools;

namespace LiboneEditorExample
{
    /// <summary>
    /// Does the editor's part and no more: a note editor two containers deep, the add-in given its
    /// service, and a top menu with one item per add-in command.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form form = new Form();
            form.Text = "Libone";
            form.Width = 640;
            form.Height = 480;
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            RichTextBox editor = new RichTextBox();
            editor.Dock = DockStyle.Fill;
            panel.Controls.Add(editor);
            form.Controls.Add(panel);

            ILOEditorPlugIn plugin = new LOOfficialPlugIn();
            plugin._SetPluginService(new LOPlugInService(editor, form));
            PluginInfo info = plugin.GetPluginInfo();
            ToolStripMenuItem top = new ToolStripMenuItem(info.Name);
            top.ToolTipText = info.Info;
            foreach (string command in plugin.GetCommands())
            {
                top.DropDownItems.Add(command, null, delegate { plugin.ExecuteCommand(command); });
            }
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(top);
            form.MainMenuStrip = menu;
            form.Controls.Add(menu);

            Application.Run(form);
        }
    }
}
